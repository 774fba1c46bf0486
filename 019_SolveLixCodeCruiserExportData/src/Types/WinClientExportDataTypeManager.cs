/*
 * C# type manager for the WinClient target that substitutes two types: file data is named
 * FileInfo, and DateTime is replaced by DateTimeOffset. The DateTime substitution lives in the
 * nested WinClientDataTypeManager. The constructor wraps that manager around the supplied one and
 * hands it to the base class as its manager, so descriptor and type lookups, including those made
 * while collecting usings, see DateTimeOffset.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    public sealed class WinClientExportDataTypeManager : ClrExportDataTypeManager
    {
        public WinClientExportDataTypeManager(IDataTypeManager manager, ICommonUsings usings) : base(new WinClientDataTypeManager(manager), usings)
        {
        }

        public override string GetTypeCodeName(DataTypeHandle handle)
        {
            //Most .NET languages don't handle file uploads and downloads well, so use FileInfo
            if (handle.Guid == DataTypeGuids.FileData)
                return "FileInfo";

            return base.GetTypeCodeName(handle);
        }

        public class WinClientDataTypeManager : BaseDataTypeManager
        {
            private readonly IDataTypeManager _manager;
            public WinClientDataTypeManager(IDataTypeManager manager)
            {
                _manager = manager;
            }

            protected override IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection = false)
            {
                // The boolean selects between the collection and single modifier filters.
                return _manager.GetDataTypes(classes, collection ? DataTypeModifierFilter.Collection : DataTypeModifierFilter.Single);
            }

            public override IDataType GetDataType(Guid dataTypeKey)
            {
                if (dataTypeKey == DataTypeGuids.DateTime)
                    dataTypeKey = DataTypeGuids.DateTimeOffset;

                return _manager.GetDataType(dataTypeKey);
            }

            public override DataTypeDescriptor GetDataTypeDescriptor(DataTypeHandle handle)
            {
                // The replacement handle keeps the original collection and nullable flags, so a
                // nullable DateTime collection becomes a nullable DateTimeOffset collection.
                if (handle.Guid == DataTypeGuids.DateTime)
                    handle = DataTypeExtensions.GetRawHandle(DataTypeGuids.DateTimeOffset, handle.IsCollection, handle.IsNullable);

                return _manager.GetDataTypeDescriptor(handle);
            }
        }
    }
}
