using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Agents
{
    /// <summary>
    /// Agent panel; each setter writes to the model first and only then raises change notification.
    /// </summary>
    public sealed class AgentDefinitionProperties : BaseProperties<AgentDefinition, AgentDefinitionViewModel>
    {
        /// <summary>
        /// None of these attributes sets an Order, so they keep the editor's default order within
        /// Basic.
        /// </summary>
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
        public string DisplayName { get => Model.DisplayName; set { Model.DisplayName = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
        public string Description { get => Model.Description; set { Model.Description = value; OnPropertyChanged(); } }

        /// <summary>
        /// Status has no Description entry, so no help text is shown for it.
        /// </summary>
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Status", GroupName = "Basic")]
        public AgentDefinitionStatus Status { get => Model.Status; set { Model.Status = value; OnPropertyChanged(); } }
    }
}
