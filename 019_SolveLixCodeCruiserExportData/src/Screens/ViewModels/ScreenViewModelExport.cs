/*
 * Exports a screen's view model as a named text transform, named after the view-model data's
 * ViewModelName; as a dependency-injection object it reports the data's UsedServices and ignores
 * the supplied context.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

[SimpleManagedCodeExportImportFormat]
public sealed class ScreenViewModelExport : NamedTextTransformExportData, IDependencyInjectionObject
{
    public ScreenViewModelExport(CodeBehindScreenViewModelExport data)
        : base(data.ViewModelName)
    {
        Data = data;
    }

    public CodeBehindScreenViewModelExport Data { get; private set; }

    public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
    {
        return Data.UsedServices;
    }
}
