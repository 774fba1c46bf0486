using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    /// <summary>
    /// Named group of the domain model that domain fields are placed in.
    /// </summary>
    public interface IDomainFieldGroup : ITreeItemModel, IDisplayedObject
    {
    }
}
