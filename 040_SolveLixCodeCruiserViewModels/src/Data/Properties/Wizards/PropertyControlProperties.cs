/*
 * Edits one control placed on a wizard page, writing each value straight into the PropertyControl
 * model. The bound member and the control template are chosen from lists that the parent
 * WizardViewModel and the control set supply. After view model initialization, the nested control
 * properties and two condition editors are built. Choosing a different control template replaces
 * the control's properties and rebuilds the nested editor.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;
using SolveLix.CodeCruiser.ViewModels.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed class PropertyControlProperties : BaseProperties<PropertyControl, PropertyControlViewModel>
    {
        #region UI Properties

        #region Basic

        /// <summary>
        /// The name comes from the bound member, or is "&lt;unknown&gt;" when no member is bound.
        /// The setter ignores input, matching CanEditName being false.
        /// </summary>
        [Browsable(false)]
        public override string Name { get => Model.Member == null ? "<unknown>" : Model.Member.Name; set { } }

        public override bool CanEditName => false;


        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(BindingMembers))]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ControlMember", Description = "ControlMemberDesc", GroupName = "Basic", Order = 1)]
        public TreeItemKey Member
        {
            // Null when no member is bound or when the bound object is not a tree item, so the
            // combo box then shows no selection.
            get => (Model.Member?.Member as ITreeItemModel)?.TreeKey;
            set
            {
                // The key is matched against the wizard's current binding members. A null or
                // unknown key finds nothing, and the model's member is then cleared to null.
                var model = BindingMembers.FirstOrDefault(m => m.TreeKey == value);
                Model.Member = model == null ? null : new BindingMember(model.Model);
                OnPropertyChanged();
                // Name and ControlMember are both derived from Model.Member, so their listeners
                // are told about the change too.
                OnPropertiesChanged(nameof(Name), nameof(ControlMember));
            }
        }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "LabelPosition", Description = "LabelPositionDesc", GroupName = "Basic", Order = 2)]
        public LabelPosition LabelPosition { get => Model.LabelPosition; set { Model.LabelPosition = value; OnPropertyChanged(); } }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "LabelText", Description = "LabelTextDesc", GroupName = "Basic", Order = 3)]
        public string DisplayName { get => Model.DisplayName; set { Model.DisplayName = value; OnPropertyChanged(); } }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Hint", Description = "HintDesc", GroupName = "Basic", Order = 4)]
        public string Hint { get => Model.Description; set { Model.Description = value; OnPropertyChanged(); } }


        [GUICheckBox()]
        [DefaultValue(true)]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "IsEndLine", Description = "IsEndLineDesc", GroupName = "Basic", Order = 5)]
        public bool IsEndLine { get => Model.IsEndLine; set { Model.IsEndLine = value; OnPropertyChanged(); } }


        /// <summary>
        /// Built in AfterViewModelInitialization and null until then.
        /// </summary>
        [GUIDataFilter()]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "VisibilityCondition", Description = "VisibilityConditionDesc", GroupName = "Basic", Order = 6)]
        public IDropDownFilterModel VisibilityCondition { get; private set; }


        [GUICheckBox()]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ReadOnly", Description = "ReadOnlyDesc", GroupName = "Basic", Order = 7)]
        public bool IsReadOnly { get => Model.IsReadOnly; set { Model.IsReadOnly = value; OnPropertyChanged(); } }


        /// <summary>
        /// InvertIsEnabled flips the binding, so this editor is enabled only while IsReadOnly is
        /// false.
        /// </summary>
        [GUIDataFilter(IsEnabledBinding = nameof(IsReadOnly), InvertIsEnabled = true)]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "AccessibilityCondition", Description = "AccessibilityConditionDesc", GroupName = "Basic", Order = 8)]
        public IDropDownFilterModel AccessibilityCondition { get; private set; }


        [GUIComboBoxAttribute(ItemsSourceBinding = nameof(Controls), SelectedValuePath = nameof(IControlTemplate.ControlTemplateIdString), DisplayMemberPath = nameof(IControlTemplate.DisplayName))]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Control", Description = "ControlDesc", GroupName = "Basic", Order = 9)]
        public string Control
        {
            // Formatted as 32 hex digits with no hyphens or braces.
            get => Model.ControlGuid.ToString("N");
            set
            {
                // The Guid constructor throws on null or malformed text before the model is
                // touched.
                var guid = new Guid(value);
                // Re-selecting the current template returns early, so the existing control
                // properties are kept rather than replaced with fresh ones.
                if (Model.ControlGuid == guid)
                    return;

                // A new properties object is created for the template looked up by id in the
                // control set, then stored together with the id by SetGUIControl.
                var properties = ViewModel.ControlPropertiesService.CreateControlProperties(ViewModel.ControlSetHolder.ControlSet[guid]);

                Model.SetGUIControl(guid, properties);
                OnPropertyChanged();
                // Must follow SetGUIControl so that the nested editor is built for the new
                // control.
                InitControlProperties();
            }
        }

        #endregion


        #region ControlPropertiesGroup

        [GUIComplexProperty(IsExpanded = true)]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ControlProperties", Description = "ControlPropertiesDesc", GroupName = "ControlPropertiesGroup", Order = 15)]
        public IControlPropertiesViewModel ControlProperties { get => _controlProperties; private set { _controlProperties = value; OnPropertyChanged(); } }

        #endregion

        #endregion

        #region Private

        private IControlPropertiesViewModel _controlProperties;

        /// <summary>
        /// The tree item whose model equals the bound member's object. Null when nothing is bound
        /// or no binding member matches.
        /// </summary>
        [Browsable(false)]
        public ITreeItemViewModel ControlMember => Model.Member == null ? null :
            BindingMembers.FirstOrDefault(model => Equals(model.Model, Model.Member.Member));


        /// <summary>
        /// Evaluated again on each read, so the Member setter and ControlMember always search the
        /// wizard's current list.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ITypedMemberViewModel> BindingMembers => ViewModel.GetParent<WizardViewModel>(false).GetBindingMembers(false);

        [Browsable(false)]
        public IEnumerable<IControlTemplate> Controls => ViewModel.ControlSetHolder.ControlSet.ControlTemplates;


        /// <summary>
        /// The ControlProperties setter raises a change notification, so the grid picks up the new
        /// nested editor.
        /// </summary>
        private void InitControlProperties()
            => ControlProperties = ViewModel.ControlPropertiesViewModelService.GetViewModel(ViewModel.GetParent<WizardViewModel>(false), ViewModel);


        protected override void AfterViewModelInitialization()
        {
            base.AfterViewModelInitialization();

            // Builds the nested control editor once the view model exists, because it needs both
            // this view model and its parent wizard.
            InitControlProperties();


            // The wizard is captured once. Both condition editors call their member and link
            // lambdas on it only when they need the lists.
            var wizard = ViewModel.GetParent<WizardViewModel>(false);

            // The getter and setter read and write Model.VisibilityCondition. The setter also
            // raises a change for the property itself, because VisibilityCondition keeps the same
            // filter model object.
            VisibilityCondition = new DropDownFilterModel(TypesManager, () => Model.VisibilityCondition, s => { Model.VisibilityCondition = s; OnPropertyChanged(nameof(VisibilityCondition)); }, 
                () => wizard.GetLeftMembers(),
                () => wizard.GetRightLinks());

            // Same pattern as VisibilityCondition, but stored in Model.AccessibilityCondition.
            AccessibilityCondition = new DropDownFilterModel(TypesManager, () => Model.AccessibilityCondition, s => { Model.AccessibilityCondition = s; OnPropertyChanged(nameof(AccessibilityCondition)); },
                () => wizard.GetLeftMembers(),
                () => wizard.GetRightLinks());
        }

        #endregion
    }
}
