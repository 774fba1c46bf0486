namespace SolveLix.CodeCruiser.Data.Security
{
    /// <summary>
    /// Tree item whose permissions are edited through its security object.
    /// </summary>
    public interface ISecuredTreeItem
    {
        SecurityObject Security { get; }
    }
}
