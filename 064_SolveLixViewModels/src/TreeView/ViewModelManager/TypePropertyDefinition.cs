using System.Collections.Generic;
using System.Linq;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    /// <summary>
    /// The tracked properties of one type.
    /// </summary>
    public sealed class TypePropertyDefinition
    {
        public List<PropertyDefinition> Properties { get; } = new List<PropertyDefinition>();

        public bool HasComplexProperties => Properties.Any(property => property.IsComplex);

        /// <summary>
        /// The tracked property of that name, or null.
        /// </summary>
        public PropertyDefinition GetProperty(string name)
        {
            return Properties.FirstOrDefault(property => property.Name == name);
        }
    }
}
