using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations
{
    /// <summary>
    /// Panel of an action implementation: display name, description and the type it returns.
    /// </summary>
    public abstract class ActionImplementationProperties<T, TViewModel> : BaseProperties<T, TViewModel>
        where T : ActionImplementation
        where TViewModel : ITreeItemViewModel
    {
        /// <summary>
        /// Order 1 and 2 put the name and description ahead of the result type (Order 5) in the
        /// Basic group.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic", Order = 1)]
        public string DisplayName
        {
            get { return Model.DisplayName; }
            // The model is written before the change is raised, so handlers that read it back get
            // the new value.
            set { Model.DisplayName = value; OnPropertyChanged(nameof(DisplayName)); }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic", Order = 2)]
        public string Description
        {
            get { return Model.Description; }
            set { Model.Description = value; OnPropertyChanged(nameof(Description)); }
        }

        /// <summary>
        /// The combo takes its items from Types by name, so this binding and the Types property
        /// must keep matching names.
        /// </summary>
        [GUIComboBoxDataTypes(ItemsSourceBinding = nameof(Types))]
        [Display(ResourceType = typeof(DisplayResources), Name = "Type", Description = "TypeDesc", GroupName = "Basic", Order = 5)]
        public DataTypeHandle ResultDataType
        {
            get { return Model.ResultDataType; }
            set { Model.ResultDataType = value; OnPropertyChanged(nameof(ResultDataType)); }
        }

        /// <summary>
        /// The types an action may return (void included).
        /// </summary>
        [Browsable(false)]
        public IEnumerable<DataTypeDescriptor> Types => TypesCollectionManager.ActionImplementationResultDataTypes;
    }

    /// <summary>
    /// Fixes the generic panel to the client implementation and its view model.
    /// </summary>
    public sealed class ClientActionImplementationProperties : ActionImplementationProperties<ClientActionImplementation, ClientActionImplementationViewModel>
    {
    }

    /// <summary>
    /// Fixes the generic panel to the server implementation and its view model.
    /// </summary>
    public sealed class ServerActionImplementationProperties : ActionImplementationProperties<ServerActionImplementation, ServerActionImplementationViewModel>
    {
    }
}
