/*
 * Property-grid model for a change-status action, where the user picks a data object, one of its
 * fields, an enum type and one member of that enum, and each setter writes to Model and then
 * resynchronises. Setting Entity or StatusField first fills in the enum from the field when none
 * has been chosen. It then retypes the field to that enum and switches the matching wizard
 * controls to a status control template. Last, it raises change notifications for every dependent
 * binding. The nested editor forwards the member picker to this class, and StatusMemberOption
 * turns enum members into labelled, coloured combo items.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.Data.Common;
    using SolveLix.CodeCruiser.Data.Contracts;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Types;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Data.Legacy.Controls;
    using SolveLix.CodeCruiser.Data.Types;
    using SolveLix.CodeCruiser.Data.Wizards;
    using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
    using SolveLix.CodeCruiser.ViewModels.Properties;
    using SolveLix.Data.Contracts;
    using SolveLix.DatatypeSystem.Contracts;
    using SolveLix.ViewModels.EditorAttributes;
    using SolveLix.ViewModels.TreeView.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Windows.Media;
    using TreeItemExtensions = SolveLix.Data.Contracts.TreeItemExtensions;

    /// <summary>
    /// Properties for the GUI Change Status Action:
    ///   * Entity picks the target DataObject.
    ///   * StatusField picks a field of that DataObject.
    ///   * StatusEnum picks the Enum type used for the status field and the
    ///     StatusControl editor.
    ///   * StatusMember (displayed via StatusMemberEditor) binds to an Enum item.
    /// </summary>
    public sealed class ChangeStatusActionProperties : ActionBaseProperties<ChangeStatusAction, ChangeStatusActionViewModel>
    {
        /// <summary>
        /// Builds the control-properties template that SyncWizardControlsForStatusField clones onto
        /// each matching wizard control; each properties object has its own instance.
        /// </summary>
        private readonly IControlPropertiesService _controlPropertiesService =
            new ControlPropertiesService();

        [GUITreeViewModelComboBox(
            ItemsSourceBinding = nameof(DataObjects),
            IsEnabledBinding = "IsUserDefined")]
        [Display(Name = "ActionEntity", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 1)]
        public TreeItemKey Entity
        {
            // Returns null when no entity is set, so the combo shows no selection.
            get { return Model.Entity?.GetTreeKey(); }
            set
            {
                Model.Entity = ResolveDataObject(value);
                // The order matters: ApplyStatusEnumToFieldAndWizard returns early while
                // Model.StatusEnum is null, so the enum must be auto-assigned first, and the
                // notifications come last so the lists they refresh read the updated model.
                TryAutoAssignStatusEnumFromField();
                ApplyStatusEnumToFieldAndWizard();
                NotifyStatusBindings();
            }
        }

        [Browsable(false)]
        public bool HasEntity => Model.Entity != null;

        /// <summary>
        /// Field names sorted with the default string comparer; empty when there is no entity or it
        /// has no fields, and duplicate names are kept.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> StatusFieldNames =>
            Model.Entity?.Fields?.Select(f => f.Name).OrderBy(n => n)
            ?? Enumerable.Empty<string>();

        [GUIComboBox(ItemsSourceBinding = nameof(StatusFieldNames), IsEnabledBinding = nameof(HasEntity))]
        [Display(Name = "ActionStatusField", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 2)]
        public string StatusField
        {
            // Only the name is stored; the helpers below read the resolved Model.StatusField
            // instead.
            get { return Model.StatusFieldName; }
            set
            {
                Model.StatusFieldName = value;
                // Same sequence as the Entity setter, so a newly picked field can supply the enum
                // before the field is retyped.
                TryAutoAssignStatusEnumFromField();
                ApplyStatusEnumToFieldAndWizard();
                NotifyStatusBindings();
            }
        }

        [GUITreeViewModelComboBox(ItemsSourceBinding = "Enums", ClearSelectionButtonVisible = true)]
        [Display(Name = "ActionStatusEnum", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 3)]
        public TreeItemKey StatusEnum
        {
            get { return Model.StatusEnum?.GetTreeKey(); }
            set
            {
                // Unlike the other setters this skips TryAutoAssignStatusEnumFromField, so an
                // explicit choice, including a cleared one, is not replaced here; if the resolved
                // enum is null, the field and wizards are left as they are.
                Model.StatusEnum = ResolveEnumType(value);
                ApplyStatusEnumToFieldAndWizard();
                NotifyStatusBindings();
            }
        }

        [GUICustomEdit(templateName: "StatusMemberValueTemplate")]
        [Display(Name = "ActionStatusValue", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 4)]
        public StatusMemberPickerEditor StatusMemberEditor
        {
            // Created lazily on first read; AfterViewModelInitialization later swaps in a fresh
            // instance through the private setter, which raises PropertyChanged so the custom
            // template rebinds.
            get { return _statusMemberEditor ?? (_statusMemberEditor = new StatusMemberPickerEditor(this)); }
            private set
            {
                _statusMemberEditor = value;
                this.OnPropertyChanged(nameof(StatusMemberEditor));
            }
        }

        private StatusMemberPickerEditor _statusMemberEditor;

        /// <summary>
        /// Based on ResolvedStatusEnum rather than Model.StatusEnum, so it matches what
        /// StatusMembers and StatusMember actually use.
        /// </summary>
        [Browsable(false)]
        public bool HasStatusEnum => ResolvedStatusEnum != null;

        /// <summary>
        /// Builds a new array of options on every read; it is empty when no enum resolves.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<StatusMemberOption> StatusMembers =>
            ResolvedStatusEnum?.Values
                .Select(StatusMemberOption.From)
                .ToArray() ?? Array.Empty<StatusMemberOption>();

        [Browsable(false)]
        public StatusMemberOption StatusMember
        {
            get
            {
                // Returns null when no enum resolves or no value is stored; otherwise it looks up
                // the member by the stored value and returns null if nothing matches.
                var ownerEnum = ResolvedStatusEnum;
                if (ownerEnum == null || Model.StatusValue == null)
                    return null;

                var member = ChangeStatusAction.ResolveMember(ownerEnum, Model.StatusValue);
                return member == null ? null : StatusMemberOption.From(member);
            }
            set
            {
                // Only the member name is persisted, and a null option clears the value; both the
                // grid property and the custom editor are then notified so the two views stay in
                // step.
                Model.StatusValue = value?.Name;
                OnPropertyChanged(nameof(StatusMember));
                StatusMemberEditor?.RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Recomputed from the model and TypesManager on every read, so it is never stale but also
        /// not cached.
        /// </summary>
        [Browsable(false)]
        private IEnumType ResolvedStatusEnum => Model.ResolveStatusEnum(TypesManager);

        protected override void AfterViewModelInitialization()
        {
            base.AfterViewModelInitialization();
            // Replaces the lazily created editor once the base initialisation has run.
            StatusMemberEditor = new StatusMemberPickerEditor(this);
        }

        /// <summary>
        /// If we have a status field but no explicitly chosen StatusEnum, use the
        /// enum resolved for the status field.
        /// </summary>
        private void TryAutoAssignStatusEnumFromField()
        {
            // An explicitly chosen enum always wins, and without a resolved field there is nothing
            // to derive from.
            if (Model.StatusEnum != null || Model.StatusField == null)
                return;

            // Only a concrete EnumType is assigned; any other IEnumType result leaves StatusEnum
            // empty.
            var enumFromField = this.Model.ResolveStatusEnum(TypesManager) as EnumType;

            if (enumFromField != null)
                Model.StatusEnum = enumFromField;
        }

        /// <summary>
        /// Sync the underlying field + any wizard control bound to it so the UI and
        /// runtime behaviour reflect the chosen status enum.
        /// 
        /// The status *field* (e.g. SHIP_METHOD) is what the action writes the value to.
        /// The status *enum* (e.g. ShipMethodStatus) is the set of legal values. So when
        /// the user picks a new enum we retype the field to match, keeping the pair consistent.
        /// </summary>
        private void ApplyStatusEnumToFieldAndWizard()
        {
            // Only PlainDataObjectProperty fields are retyped, and only they have their wizard
            // controls synced; any other field kind skips both.
            if (Model.StatusEnum == null || !(Model.StatusField is PlainDataObjectProperty field))
                return;

            var owner = Model.Entity as DataObject;
            var targetType = field.GetDataType(TypesManager);
            // The handle keeps the field's collection and nullability flags, so a nullable
            // single-value field becomes a nullable single value of the chosen enum.
            var matchingEnumType = TypesManager.GetHandle(Model.StatusEnum.Guid, targetType.IsCollection, targetType.IsNullable);

            // An empty handle means no retype and no SpecialDataType, but the wizard sync below
            // still runs.
            if (!matchingEnumType.IsEmpty)
            {
                // Retype the underlying field to the enum type.
                if (owner != null)
                {
                    try
                    {
                        // Retyping needs the owning DataObject; when Entity is some other kind of
                        // object, only SpecialDataType is set.
                        MaintenanceService.ChangeTypeDataObjectProperty(owner, field, matchingEnumType);
                    }
                    catch
                    {
                        // Retyping may fail; the SpecialDataType is still set below.
                    }
                }

                // Records the enum's Guid on the field whether or not the retype above succeeded.
                field.SpecialDataType = Model.StatusEnum.Guid;
            }

            SyncWizardControlsForStatusField(field);
        }

        private void SyncWizardControlsForStatusField(PlainDataObjectProperty field)
        {
            // Nothing to sync without a module or when the module has no wizard list.
            var module = Module?.Model;
            if (module?.Wizards == null)
                return;

            IControlSetHolder controlSetHolder = ResourceControlSetHolder.Instance;
            // The shared control set's StatusControl is preferred, with a fallback to the template
            // the set picks for the field's type; if neither exists no control is touched.
            var controlTemplate = controlSetHolder.ControlSet.StatusControl
                ?? controlSetHolder.ControlSet.GetControlTemplate(field, TypesManager);

            if (controlTemplate == null)
                return;

            // One properties template is built per sync; for a status control it carries this
            // action's name.
            var controlPropertiesTemplate = _controlPropertiesService.CreateControlProperties(controlTemplate);
            if (controlPropertiesTemplate is StatusProperties statusProps)
                statusProps.StatusActionName = Model.Name;

            foreach (var wizard in module.Wizards)
            {
                if (wizard?.Model == null)
                    continue;

                // A wizard counts as the entity's if its model is the same object, or is an
                // IEntity whose Name or CodeName matches ignoring case; for example "Order" and
                // "ORDER" match.
                var belongsToEntity =
                    ReferenceEquals(wizard.Model, Model.Entity)
                    || (wizard.Model is IEntity entity
                        && Model.Entity != null
                        && (string.Equals(entity.Name, Model.Entity.Name, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(entity.CodeName, Model.Entity.CodeName, StringComparison.OrdinalIgnoreCase)));

                if (!belongsToEntity)
                    continue;

                foreach (var control in EnumerateWizardControls(wizard))
                {
                    // Each bound control gets its own clone of the template; if Clone returns
                    // null, the template instance itself is passed.
                    if (IsBoundToField(control, field))
                        control.SetGUIControl(controlTemplate.ControlTemplateId, controlPropertiesTemplate?.Clone() ?? controlPropertiesTemplate);
                }
            }
        }

        /// <summary>
        /// Lazily yields controls from the wizard's own step pages first, then from the step pages
        /// inside each group; pages of other types are skipped.
        /// </summary>
        private static IEnumerable<PropertyControl> EnumerateWizardControls(Wizard wizard)
        {
            foreach (var page in wizard.Pages.OfType<StepWizardPage>())
            {
                foreach (var control in page.Controls)
                    yield return control;
            }

            foreach (var group in wizard.Groups)
            {
                foreach (var page in group.Pages.OfType<StepWizardPage>())
                {
                    foreach (var control in page.Controls)
                        yield return control;
                }
            }
        }

        private static bool IsBoundToField(PropertyControl control, PlainDataObjectProperty field)
        {
            // A control with no member, or a null field, never counts as bound.
            if (control?.Member == null || field == null)
                return false;

            // Matches on the same property object or, failing that, on the name ignoring case.
            return ReferenceEquals(control.Member.Member, field)
                || string.Equals(control.Member.Name, field.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every setter can change the entity, field, enum and member lists together, so all of
        /// these dependent names are raised each time, and then the custom editor's own bindings
        /// are refreshed.
        /// </summary>
        private void NotifyStatusBindings()
        {
            OnPropertyChanged(nameof(Entity));
            OnPropertyChanged(nameof(StatusField));
            OnPropertyChanged(nameof(StatusFieldNames));
            OnPropertyChanged(nameof(HasEntity));
            OnPropertyChanged(nameof(StatusEnum));
            OnPropertyChanged(nameof(HasStatusEnum));
            OnPropertyChanged(nameof(StatusMembers));
            OnPropertyChanged(nameof(StatusMember));

            StatusMemberEditor?.RaiseAllChanged();
        }

        /// <summary>
        /// Editor helper used with GUICustomEdit to present the status enum value
        /// picker in the property grid.
        /// </summary>
        public sealed class StatusMemberPickerEditor : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds no state of its own; every value is read from and written through this owner.
            /// </summary>
            private readonly ChangeStatusActionProperties _owner;

            public StatusMemberPickerEditor(ChangeStatusActionProperties owner)
            {
                _owner = owner;
            }

            public bool HasStatusEnum => _owner.HasStatusEnum;

            public IEnumerable<StatusMemberOption> StatusMembers => _owner.StatusMembers;

            public StatusMemberOption StatusMember
            {
                get { return _owner.StatusMember; }
                set { _owner.StatusMember = value; }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised after a member is picked, when only the selection has changed.
            /// </summary>
            public void RaiseSelectionChanged()
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusMember)));
            }

            /// <summary>
            /// Raised after an entity, field or enum change, when the member list and availability
            /// may have changed too.
            /// </summary>
            public void RaiseAllChanged()
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasStatusEnum)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusMembers)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusMember)));
            }
        }

        /// <summary>
        /// Simple UI-projection of an enum member so the combo can show a color swatch
        /// and a friendlier display name.
        /// </summary>
        public sealed class StatusMemberOption
        {
            public string Name { get; set; }

            public string DisplayName { get; set; }

            public Brush ColorBrush { get; set; }

            public static StatusMemberOption From(IEnumTypeValue member)
            {
                // The colour is used only when it has exactly three bytes, read as red, green and
                // blue; otherwise the swatch is transparent.
                Brush brush = Brushes.Transparent;
                if (member.Color != null && member.Color.Length == 3)
                {
                    brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(
                        member.Color[0],
                        member.Color[1],
                        member.Color[2]));
                    // Freezing makes the WPF brush immutable, so it can be shared across bindings
                    // and threads.
                    brush.Freeze();
                }

                // With no description the label is just the name; with the name Open and
                // description Awaiting review it reads "Open — Awaiting review".
                var label = string.IsNullOrWhiteSpace(member.Description)
                    ? member.Name
                    : member.Name + " — " + member.Description;

                return new StatusMemberOption
                {
                    Name        = member.Name,
                    DisplayName = label,
                    ColorBrush  = brush
                };
            }

            public override string ToString()
            {
                // Falls back to Name when no display name is set.
                return DisplayName ?? Name;
            }
        }
    }
}
