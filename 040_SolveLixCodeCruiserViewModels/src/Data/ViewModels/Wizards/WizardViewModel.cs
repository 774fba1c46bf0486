/*
 * Tree view model for a wizard. It shows only wizard pages and groups as visible children, while
 * its parameters are handled as extra model children stored in Model.Parameters. It builds three
 * tabs lazily: pages, parameters and default values. It also lists the members that step-page
 * controls can bind to, and clears controls that are bound to a parameter when that parameter is
 * removed. Copying returns a clone of the wizard model.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Common.Resources;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Tabs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards
{
    [AddNew(typeof(Resources), "Wizard", NameSuffix = "NewWizard", IconFileName = "wizard")]
    public sealed class WizardViewModel : WizardItemOwnerGroupViewModel<Wizard, WizardProperties>
    {
        /// <summary>
        /// Replaced by RefreshContent, so the tabs are rebuilt on the first read of Tabs after each
        /// refresh.
        /// </summary>
        private Lazy<TabsContentViewModel> _tabs;

        /// <summary>
        /// TabsFactory is set before RefreshContent, and the lazy builder reads it only on the
        /// first read of Tabs.
        /// </summary>
        public WizardViewModel(Wizard model, Tabs.IWizardTabViewModelFactory tabsFactory)
            : base(model, VisibleChildrenFilter)
        {
            TabsFactory = tabsFactory;

            RefreshContent();
        }

        private Tabs.IWizardTabViewModelFactory TabsFactory
        {
            get;
            set;
        }

        public TabsContentViewModel Tabs
        {
            get
            {
                return _tabs.Value;
            }
        }

        /// <summary>
        /// This tab and the next two stay null until Tabs is first read, because the lazy builder
        /// assigns them.
        /// </summary>
        private TabContentViewModel<Tabs.PagesWizardTabViewModel> PagesTab
        {
            get;
            set;
        }

        private TabContentViewModel<Tabs.ParametersWizardTabViewModel> ParametersTab
        {
            get;
            set;
        }

        private TabContentViewModel<Tabs.DefaultValuesWizardTabViewModel> DefaultValuesTab
        {
            get;
            set;
        }

        public override string DefaultIconName
        {
            get
            {
                return "wizard";
            }
        }

        /// <summary>
        /// Builds a new array on every call: the base class's supported types plus
        /// WizardParameterViewModel.
        /// </summary>
        public override Type[] SupportedChildren
        {
            get
            {
                return new List<Type>(
                    base.SupportedChildren)
                {
                    typeof(WizardParameterViewModel)
                }.ToArray();
            }
        }

        public override bool CanCopy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Ignores the parent argument and returns a clone of this wizard's model.
        /// </summary>
        public override SolveLix.Data.Contracts.ITreeItemModel CopyModel(ITreeItemViewModel parent)
        {
            return base.Model.Clone();
        }

        /// <summary>
        /// Children that are not IWizardItemViewModel, such as parameters, stay children but are
        /// filtered out of the visible tree.
        /// </summary>
        private static bool VisibleChildrenFilter(ITreeItemViewModel child)
        {
            Type childType = child.GetType();

            return typeof(IWizardItemViewModel).IsAssignableFrom(childType);
        }

        internal void RefreshContent()
        {
            _tabs = new Lazy<TabsContentViewModel>(
                () =>
                {
                    TabsContentViewModel tabs = new TabsContentViewModel(Area, this);

                    // The third argument of each tab is the child view-model type that the tab is
                    // tied to. The default-values tab has none.
                    PagesTab = tabs.AddTab<Tabs.PagesWizardTabViewModel>(TabCaptions.Pages.GetLocalization(), TabsFactory.CreatePages(this), typeof(IWizardItemViewModel));
                    ParametersTab = tabs.AddTab<Tabs.ParametersWizardTabViewModel>(TabCaptions.Parameters.GetLocalization(), TabsFactory.CreateParameters(this), typeof(WizardParameterViewModel));
                    DefaultValuesTab = tabs.AddTab<Tabs.DefaultValuesWizardTabViewModel>(TabCaptions.DefaultValues.GetLocalization(), TabsFactory.CreateDefaultValues(this));

                    // Called only after all three tabs have been added.
                    tabs.InitTabs();

                    return tabs;
                });
        }

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // Parameter models go into the wizard's Parameters list. Every other model type uses
            // the base container.
            if (itemModelType == typeof(WizardParameter))
            {
                return Model.Parameters.ToAdvList();
            }
            else
            {
                return base.GetChildrenContainer(itemModelType);
            }
        }

        protected override IEnumerable<SolveLix.Data.Contracts.ITreeItemModel> GetModelChildren()
        {
            // Union drops a parameter that the base class already returned, so no model child
            // appears twice.
            return base.GetModelChildren().Union(Model.Parameters);
        }

        protected override bool BeforeAddModelChild(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Parameters are accepted at once, without the base class's checks.
            if (model is WizardParameter)
            {
                return true;
            }

            return base.BeforeAddModelChild(model);
        }

        protected override bool BeforeRemoveChildModel(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            if (model is WizardParameter)
            {
                // Controls bound to the parameter are unbound before the model child is removed.
                RemoveBindingMember(model);

                return true;
            }

            return base.BeforeRemoveChildModel(model);
        }

        public override void RefreshBottomGlyph()
        {
            if (Model.ExcludeFromExport)
            {
                BottomGlyphIconName = "excluded";
            }
            else
            {
                ClearBottomGlyph();
            }
        }

        internal IReadOnlyCollection<CodeCruiser.Data.Contracts.Expressions.ExpressionLink> GetLeftMembers()
        {
            return Model.GetLeftMembers();
        }

        internal IReadOnlyCollection<CodeCruiser.Data.Contracts.Expressions.TypedExpressionLink> GetRightLinks()
        {
            return Model.GetRightLinks().ToList();
        }

        public IEnumerable<ITypedMemberViewModel> GetBindingMembers(bool hideAdded)
        {
            // Starts from the binding members of the first wizard model in Properties whose Model
            // matches this wizard's Model. If none matches, it starts from an empty set.
            IEnumerable<ITypedMemberViewModel> members = Properties.WizardModels.FirstOrDefault(vm => vm.Model == Model.Model)?.GetBindingMembers() ?? Array.Empty<ITypedMemberViewModel>();
            // Union keeps first-seen order: the wizard-model members come first, then every
            // parameter in the subtree, sorted by name, with duplicates dropped.
            members = members.Union(Children.Recursive().OfType<IWizardParameterViewModel>().OrderBy(m => m.Properties.Name));

            if (!hideAdded)
            {
                return members;
            }

            // Collects the members already bound by controls on step pages. Controls with no
            // member binding are skipped.
            List<DatatypeSystem.Contracts.ITypedMember> usedMembers = Model
                .GetAllPages()
                .OfType<StepWizardPage>()
                .SelectMany(pg => pg.Controls, (StepWizardPage _, PropertyControl pair) => pair.Member)
                .Where(m => m != null)
                .Select(m => m.Member)
                .ToList();

            // Example: if the members are A, B and P, and one control binds B, the result is A and
            // P.
            return members.Where(m => !usedMembers.Contains(m.Model));
        }

        public void RemapControls()
        {
            foreach (StepWizardPageViewModel page in Children.Recursive().OfType<StepWizardPageViewModel>())
            {
                page.RemapControls();
            }
        }

        public void RemoveBindingMember(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Compares by reference with ==. Matching controls keep their place in the list, and
            // only their Member is set to null.
            foreach (AdvList<PropertyControl> controls in Children.Recursive()
                .OfType<StepWizardPageViewModel>().Select(page => page.Model.Controls))
            {
                for (int i = controls.Count - 1; i >= 0; i--)
                {
                    PropertyControl control = controls[i];

                    if (control.Member != null && control.Member.Member == model)
                    {
                        control.Member = null;
                    }
                }
            }
        }

        public override string TypeName
        {
            get
            {
                return Resources.WizardTypeName;
            }
        }

        public override string TypePluralName
        {
            get
            {
                return Resources.WizardTypePluralName;
            }
        }

        public override IEnumerable<string> GetAllScopeChildrenNames<TScopeRoot>()
        {
            // The type argument TScopeRoot is ignored. WizardViewModel is always passed as the
            // scope root.
            return base.GetAllScopeChildrenNames<WizardViewModel>();
        }

        /// <summary>
        /// Each caption's resource key is its own field name, taken through nameof.
        /// </summary>
        private static class TabCaptions
        {
            public static readonly StringResource Pages = new StringResource(typeof(Resources), nameof(Pages));

            public static readonly StringResource Parameters = new StringResource(typeof(Resources), nameof(Parameters));

            public static readonly StringResource DefaultValues = new StringResource(typeof(Resources), nameof(DefaultValues));
        }
    }
}
