/*
 * Generic base for actions that run an implementation supplied by a service: Service picks one of
 * the services the subclass exposes, and Implementation picks one of that service's
 * implementations. Changing the service raises notifications for the implementation list and the
 * display text, and changing the implementation raises them through the overridable
 * OnImplementationChanged. The two sealed subclasses take their client-side or server-side service
 * lists from the module.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TreeItemExtensions = SolveLix.Data.Contracts.TreeItemExtensions;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    public abstract class CustomActionProperties<T, TViewModel, TAction, TService> :
        ActionBaseProperties<T, TViewModel> where T :
        CustomAction<TAction, TService> where TViewModel:
        SolveLix.ViewModels.TreeView.ITreeItemViewModel where TAction : ActionImplementation where
        TService : ActionImplementationService<TAction>
    {
        [Browsable(false)]
        public abstract IEnumerable<IActionImplementationServiceViewModel> Services { get; }

        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(Services))]
        [Display(Name = "Service", Description = "ServiceDesc", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 1)]
        public TreeItemKey Service
        {
            get { return Model.Service.GetTreeKey(); }
            set
            {
                // Picking the same key again does nothing and raises no notifications.
                if (Service == value)
                    return;

                var serviceProperties = this.Services.FirstOrDefault(s => s.TreeKey == value);

                // A null or unknown key throws ValidationException, so unlike Implementation the
                // service cannot be cleared.
                if (serviceProperties == null)
                {
                    throw new ValidationException("Can't be empty");
                }

                // The selected view model's model must be a TService; anything else fails the
                // cast.
                Model.Service = (TService)serviceProperties.Properties.Model;
                OnPropertyChanged(nameof(Service));
                // Model.Implementation is left unchanged here; the notifications make the grid
                // re-read Implementations and Implementation against the new service.
                OnPropertiesChanged(new[] { nameof(Implementations), nameof(Implementation), nameof(DisplayName),nameof(Description) });
            }
        }

        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(Implementations))]
        [Display(Name = "Implementation",Description = "ImplementationDesc", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 2)]
        public TreeItemKey Implementation
        {
            get { return Model.Implementation.GetTreeKey(); }
            set
            {
                if (Implementation == value)
                    return;

                // A null key clears the implementation, which the Service setter does not allow
                // for its own value.
                if (value == null)
                {
                    Model.Implementation = default(TAction);
                }
                else
                {
                    // Looked up through the virtual Implementations, so a subclass's filtered list
                    // also limits what can be set.
                    var implementationProperties = this.Implementations.FirstOrDefault(s => s.TreeKey == value);

                    if (implementationProperties == null)
                        throw new ValidationException("Can't be empty");

                    Model.Implementation = (TAction) implementationProperties.Properties.Model;
                }

                OnPropertyChanged(nameof(Implementation));
                OnImplementationChanged();
            }
        }

        /// <summary>
        /// Subclasses can override this to raise more names; the base raises those that depend on
        /// the chosen implementation.
        /// </summary>
        protected virtual void OnImplementationChanged()
        {
            OnPropertiesChanged(new[]
            {
                nameof(DisplayName),nameof(Description),nameof(Image)
            });
        }

        [Browsable(false)]
        public virtual IEnumerable<IActionImplementationViewModel> Implementations
        {
            get
            {
                // Finds the current service by key and returns an empty array when none matches,
                // such as before a service is chosen.
                var service = this.Services.FirstOrDefault(m => m.TreeKey == this.Service);

                if (service == null)
                    return new IActionImplementationViewModel[] { };

                return service.GetImplementations();
            }
        }
    }

    public sealed class CustomClientActionProperties : CustomActionProperties<CustomClientAction, CustomClientActionViewModel, ClientActionImplementation,ClientActionImplementationService>
    {
        public override IEnumerable<IActionImplementationServiceViewModel> Services
        {
            // Client actions list only the module's client action services.
            get { return this.Module.GetClientActionServices(); }
        }
    }

    public sealed class CustomServerActionProperties : CustomActionProperties<CustomServerAction, CustomServerActionViewModel, ServerActionImplementation, ServerActionImplementationService>
    {
        public override IEnumerable<IActionImplementationServiceViewModel> Services
        {
            // Server actions list only the module's server action services.
            get { return this.Module.GetServerActionServices(); }
        }
    }
}
