/*
 * Base for properties that navigate across a relation to another data object instead of storing a
 * value. It holds the relation, and each subclass picks which end of that relation its DataObject
 * returns. DataTypeKey and the explicit interface member both read through that abstract
 * DataObject. Navigation properties are not cloned, report no system object type, and mark List
 * permission as private.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    [Serializable]
    public abstract class NavigationDataObjectProperty : DataObjectProperty, INavigationDataObjectProperty
    {
        private IRelation _relation;

        [JsonIgnore]
        public IRelation Relation
        {
            get { return _relation; }
            // The relation is set at most once. Assigning the current value does nothing and null
            // clears it. Assigning relation B while A is held throws until the property is first
            // set to null.
            internal set
            {
                if (_relation == value)
                    return;
                if (value == null)
                    _relation = null;
                else
                {
                    if (_relation != null)
                        throw new InvalidOperationException("Cleanup Relation property before initialization");
                    _relation = value;
                }
            }
        }

        [JsonIgnore]
        public override SysObjectType SysObjectType { get { return SysObjectType.None; } }

        public sealed override EntityField Clone()
        {
            // Navigation properties yield no copy, and the override is sealed so subclasses keep
            // that.
            return null;
        }

        protected NavigationDataObjectProperty(IRelation relation) : base() { _relation = relation; }

        [JsonIgnore]
        public override Guid DataTypeKey
        {
            get
            {
                // Yields Guid.Empty when the target object or its data type is null, or when
                // reading them throws.
                try { return DataObject?.DataType?.Guid ?? Guid.Empty; }
                catch { return Guid.Empty; }
            }
        }

        IDataObject INavigationDataObjectProperty.DataObject { get { return this.DataObject; } }
        [JsonIgnore]
        public abstract IDataObject DataObject { get; }

        protected internal override SecurityObject CreateSecurityObject()
        {
            return new SecurityObject(SecurityPermission.List).SetPrivate(SecurityPermission.List, true);
        }
    }
}
