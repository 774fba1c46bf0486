using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain
{
    /// <summary>
    /// <para>Contains an <see cref="IDomainGroupViewModel"/> that represents a <see cref="DomainFieldGroup"/>.</para>
    /// </summary>
    public sealed class DomainFieldGroupViewModel
        : DomainGroupViewModel<DomainFieldGroup, DomainFieldGroupViewModel, DomainFieldGroupProperties>
    {
        ///<inheritdoc />
        public DomainFieldGroupViewModel(DomainFieldGroup model) : base(model)
        {
        }

        ///<inheritdoc />
        public override string DefaultIconName => /* icon key */"domain-group";

        ///<inheritdoc />
        public override string TypeName => Resources.DomainEntityGroupTypeName;

        ///<inheritdoc />
        public override string TypePluralName => Resources.DomainEntityGroupTypePluralName;
    }
}
