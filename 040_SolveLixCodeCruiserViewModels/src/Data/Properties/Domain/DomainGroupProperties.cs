/*
 * Base for the property-grid wrappers of domain groups, exposing Description and DisplayName,
 * which read and write the Model directly. These setters raise no change notification of their
 * own, so bound views don't see updates made through other paths. The resource keys are given as
 * string literals, so renaming a resource entry won't flag them at compile time.
 */
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Domain;

public abstract class DomainGroupProperties<T, TViewModel> : BaseProperties<T, TViewModel>
    where T : DomainGroup
    where TViewModel : ITreeItemViewModel
{
    [Display(ResourceType = typeof(DisplayResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
    public string? Description
    {
        get => Model.Description;
        set => Model.Description = value;
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
    public string? DisplayName
    {
        get => Model.DisplayName;
        set => Model.DisplayName = value;
    }
}
