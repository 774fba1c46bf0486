using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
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
    /// <para>Contains an <see cref="IDomainGroupViewModel"/> that represents a <see cref="DomainEntityGroup"/>.</para>
    /// </summary>
    public sealed class DomainEntityGroupViewModel
        : DomainGroupViewModel<DomainEntityGroup, DomainEntityGroupViewModel, DomainEntityGroupProperties>
    {
        ///<inheritdoc />
        public DomainEntityGroupViewModel(DomainEntityGroup model) : base(model)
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
