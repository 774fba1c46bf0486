/*
 * Holds a data object name and one of its property names, both set once through the constructor
 * and exposed read-only.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class DataObjectPropertyDescriptor : IDataObjectPropertyDescriptor
    {
        public DataObjectPropertyDescriptor(string dataObject, string name)
        {
            DataObject = dataObject;
            Name = name;
        }


        public string DataObject { get; }

        public string Name { get; }
    }
}
