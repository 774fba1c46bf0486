using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    /// <summary>
    /// Named group of the domain model that domain entitys are placed in.
    /// </summary>
    public interface IDomainEntityGroup : ITreeItemModel, IDisplayedObject
    {
    }
}
