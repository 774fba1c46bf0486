/*
 * Gets clones of items during cloning and registers a given origin-clone pair.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    public interface ICloneContext
    {
        T GetCloneItem<T>(T item, bool isLink);

        void ForceAddItem<T>(T origin, T clone) where T : IScreenItem;
    }
}
