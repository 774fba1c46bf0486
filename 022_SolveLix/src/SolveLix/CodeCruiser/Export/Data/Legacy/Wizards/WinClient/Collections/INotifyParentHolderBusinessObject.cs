/*
 * Contract for items that may hold a parent of type T.
 */
namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Collections {
    public interface INotifyParentHolderBusinessObject<T> {
        bool HasParent { get; }
        T Parent { get; set; }
    }
}
