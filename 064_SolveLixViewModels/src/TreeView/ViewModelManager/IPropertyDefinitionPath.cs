using System;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace  SolveLix.ViewModels.TreeView.ViewModelManager
{
    /// <summary>
    /// A property path as a chain linked through Parent, ending where Parent is null;
    /// implementations provide equality between paths.
    /// </summary>
    public interface IPropertyDefinitionPath : IEquatable<IPropertyDefinitionPath>
    {
        /// <summary>
        /// Gets the parent path, if exists, otherwise null.
        /// </summary>
        IPropertyDefinitionPath? Parent { get; }

        /// <summary>
        /// Gets the property item, if exists, otherwise null.
        /// </summary>
        PropertyDefinition? Property { get; }

        /// <summary>
        /// Gets the localized value for the property.
        /// </summary>
        string GetLocalized();
    }
}
