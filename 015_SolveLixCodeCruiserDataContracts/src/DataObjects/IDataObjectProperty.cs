using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// A property of a data object: a plain value or a navigation to a related data object.
    /// </summary>
    public interface IDataObjectProperty : IEntityField
    {
    }
}
