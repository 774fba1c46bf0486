/*
 * Gives domain entity groups the shared Description and DisplayName grid editing, typed to their
 * tree view model.
 */
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Domain
{
    public class DomainEntityGroupProperties : DomainGroupProperties<DomainEntityGroup, DomainEntityGroupViewModel>;
}
