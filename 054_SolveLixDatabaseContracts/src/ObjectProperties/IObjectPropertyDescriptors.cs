/*
 * Looks up the descriptor for a property, given either as an object property or as a compared
 * property.
 */
using SolveLix.Compare.Contracts;

namespace SolveLix.Database.Contracts.ObjectProperties
{
    public interface IObjectPropertyDescriptors
    {
        IObjectPropertyDescriptor GetDescriptor(IObjectProperty property);
        IObjectPropertyDescriptor GetDescriptor(IComparedProperty property);
    }
}
