/*
 * Gives an object a settable link to its owning data object.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

public interface IDataObjectChild
{
    IDatabaseDataObject ParentDataObject { get; set; }
}
