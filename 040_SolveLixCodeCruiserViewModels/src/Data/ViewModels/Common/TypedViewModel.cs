/*
 * Base tree view model for typed members: the model is a TypedBase and the properties are both
 * ModelProperties of it and ITypedMemberModelProperties, so one object also serves as an
 * IWizardParameterViewModel and an ITypedMemberViewModel.
 */
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common
{
    public abstract class TypedViewModel<T, TProperties> :
        BaseTreeViewModel<T, TProperties>,
        IWizardParameterViewModel,
        ITypedMemberViewModel
        where T : TypedBase 
        where TProperties : ModelProperties<T>, ITypedMemberModelProperties, new()
    {
        protected TypedViewModel(T model) : base(model) {}

        /// <summary>
        /// These explicit members return the typed Model and Properties as the interface types; the
        /// where clauses make those conversions hold for every T and TProperties.
        /// </summary>
        ITypedMember ITypedMemberViewModel.Model => Model;
        ITypedMemberModelProperties ITypedMemberViewModel.Properties => Properties;

        protected override void OnPropertiesChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertiesChanged(e);
        }

        /// <summary>
        /// Subclasses that do not override these report the parameter type names.
        /// </summary>
        public override string TypeName => CodeCruiser.ViewModels.Properties.Resources.ParameterTypeName;
        public override string TypePluralName => CodeCruiser.ViewModels.Properties.Resources.ParameterTypePluralName;
    }
}
