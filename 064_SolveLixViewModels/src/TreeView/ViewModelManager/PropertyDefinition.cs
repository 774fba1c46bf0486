/*
 * Describes one tracked property and paths of properties through nested objects. A
 * PropertyDefinition wraps a PropertyInfo with its optional dependency extractor and Display
 * attribute. It is equal to another only by PropertyInfo and exact runtime type. It also serves as
 * a one-segment path whose Parent is null and whose Property is itself. PropertyDefinitionPath
 * appends a property to a parent path, forming chains such as Size then Width.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using SolveLix.Common;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    public class PropertyDefinition : IEquatable<PropertyDefinition>, IPropertyDefinitionPath, IEquatable<IPropertyDefinitionPath>
    {
        /// <summary>
        /// Read once in the constructor. Without a Display attribute, the group is null and the
        /// name falls back to Name.
        /// </summary>
        private readonly DisplayAttribute _displayNameAttribute;

        public PropertyDefinition(
            PropertyInfo info,
            IDependencyExtractor extractor)
        {
            Info = info;
            Extractor = extractor;
            _displayNameAttribute = info.GetAttribute<DisplayAttribute>();
        }

        public string Name => Info.Name;
        public PropertyInfo Info { get; }

        public IDependencyExtractor Extractor { get; }
        /// <summary>
        /// A missing extractor marks a property as complex; the manager builds those for the GUI
        /// complex marker.
        /// </summary>
        public bool IsComplex => Extractor == null;
        public Type PropertyType => Info.PropertyType;

        public string GetLocalizedGroup()
        {
            return _displayNameAttribute?.GetGroupName();
        }

        public string GetLocalizedName()
        {
            return _displayNameAttribute?.GetName() ?? Name;
        }

        public object GetValue(object obj)
        {
            return Info.GetValue(obj);
        }

        public bool Equals(PropertyDefinition other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Info.Equals(other.Info);
        }

        public bool Equals(IPropertyDefinitionPath other)
        {
            // Routes through Equals(object), so a PropertyDefinitionPath compared with a
            // definition is unequal, since its runtime type differs.
            return Equals((object)other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a subclass instance never equals a base
            // instance, even for the same PropertyInfo.
            return obj.GetType() == GetType() && Equals((PropertyDefinition)obj);
        }

        public override int GetHashCode()
        {
            return Info.GetHashCode();
        }

        IPropertyDefinitionPath IPropertyDefinitionPath.Parent => default;

        PropertyDefinition IPropertyDefinitionPath.Property => this;

        public string GetLocalized() => GetLocalizedName();
        public object DefaultValue => PropertyType.GetDefault();

        public override string ToString()
        {
            return $"Name: {Name}{(IsComplex? "[Complex]": string.Empty)}";
        }
        
    }

    public sealed class PropertyDefinitionPath : IPropertyDefinitionPath
    {
        public PropertyDefinitionPath(IPropertyDefinitionPath parent, PropertyDefinition property)
        {
            Parent = parent;
            Property = property;
        }

        public IPropertyDefinitionPath Parent { get; private set; }
        public PropertyDefinition Property { get; private set; }

        public string GetLocalized()
        {
            // Example: parent "Size" and property "Width" give "Size.Width", using Display names
            // where present. Parent must not be null here, nor in Equals and GetHashCode.
            return $"{Parent.GetLocalized()}.{Property.GetLocalizedName()}";
        }

        public bool Equals(IPropertyDefinitionPath other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Parent.Equals(other.Parent) && Property.Equals(other.Property);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is IPropertyDefinitionPath path && Equals(path);
        }

        public override int GetHashCode()
        {
            // Combines the same two parts that Equals compares, so equal paths hash alike.
            return (Parent.GetHashCode() * 397) ^ Property.GetHashCode();
        }

        public override string ToString()
        {
            // Example: "Name: Size[Complex].Name: Width".
            return $"{Parent}.{Property}";
        }
    }
}
