/*
 * Layers advanced types over another manager. Every lookup tries the base manager first and falls
 * back to the advanced types cached here only when the base finds nothing. Those types are created
 * on demand by GetOrAdd, keyed by name and generic arguments, and descriptors built for them point
 * back to this manager.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class AdvDataTypeManager : BaseDataTypeManager
    {
        private readonly ConcurrentDictionary<AdvDataTypeKey, AdvDataType> _dict = new ConcurrentDictionary<AdvDataTypeKey, AdvDataType>();

        public AdvDataTypeManager(IDataTypeManager baseManager)
        {
            BaseManager = baseManager;
        }

        public IDataTypeManager BaseManager { get; }

        public AdvDataType GetOrAdd(string name, params DataTypeHandle[] genericArgs)
        {
            var key = new AdvDataTypeKey(name, genericArgs);
            // Equal keys map to one stored instance, so repeated calls with the same name and
            // arguments return the same Guid; under concurrent calls the factory may run more than
            // once, but only one result is kept.
            return _dict.GetOrAdd(key, k => new AdvDataType(k));
        }

        protected override IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection = false)
        {
            var enumerable = BaseManager.GetDataTypes(classes, collection ? DataTypeModifierFilter.Collection : DataTypeModifierFilter.Single);
            // Union drops descriptors that compare equal by handle, so an advanced type the base
            // already lists is not repeated.
            if (classes.HasFlag(DataTypeClasses.Advanced))
                enumerable = enumerable.Union(_dict.Values.Select(t => DataTypeExtensions.GetDataTypeDescriptor(this, t, collection, false)));

            return enumerable;
        }

        public override IDataType GetDataType(Guid dataTypeKey)
        {
            return BaseManager.GetDataType(dataTypeKey) ?? _dict.Values.FirstOrDefault(t => t.Guid == dataTypeKey);
        }

        public override DataTypeDescriptor GetDataTypeDescriptor(DataTypeHandle handle)
        {
            var baseDescriptor = BaseManager.GetDataTypeDescriptor(handle);
            if (baseDescriptor != null) return baseDescriptor;

            var type = GetDataType(handle.Guid);
            return type == null ? null : new DataTypeDescriptor(handle, (DataType)type, this);
        }
    }
}
