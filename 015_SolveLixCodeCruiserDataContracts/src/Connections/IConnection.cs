using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Connections
{
    /// <summary>
    /// A named connection of the module, kept as an item of the solution tree.
    /// </summary>
    public interface IConnection : ITreeItemModel
    {
    }
}
