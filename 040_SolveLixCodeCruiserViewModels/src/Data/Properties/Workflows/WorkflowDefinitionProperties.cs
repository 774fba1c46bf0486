/*
 * Property set for a workflow definition. The description, entity name, status and trigger type
 * each read from and write to the model and raise a change notification. The grid groups them
 * under Basic. The version number is read-only here and hidden from the grid.
 */
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Workflows
{
    public sealed class WorkflowDefinitionProperties : BaseProperties<WorkflowDefinition, WorkflowDefinitionViewModel>
    {
        #region UI Properties

        #region Basic

        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Description", Description = "WorkflowDescriptionDesc", GroupName = "Basic")]
        public string Description { get => Model.Description; set { Model.Description = value; OnPropertyChanged(); } }

        /// <summary>
        /// Free text passed straight to Model.EntityName. No check is made here that it names an
        /// existing entity.
        /// </summary>
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Entity", Description = "WorkflowEntityDesc", GroupName = "Basic")]
        public string EntityName { get => Model.EntityName; set { Model.EntityName = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Status", Description = "WorkflowStatusDesc", GroupName = "Basic")]
        public WorkflowDefinitionStatus Status { get => Model.Status; set { Model.Status = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Trigger", Description = "WorkflowTriggerDesc", GroupName = "Basic")]
        public WorkflowTriggerType Trigger { get => Model.Trigger; set { Model.Trigger = value; OnPropertyChanged(); } }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// Has no setter in this class, so the grid cannot change the version. It is also marked
        /// non-browsable.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Version => Model.Version;

        #endregion
    }
}
