/*
 * Builds the lists of data type descriptors offered for each kind of slot (action parameters and
 * results, wizard and screen parameters, enum bases, context, custom type and data object
 * properties) by querying the injected IDataTypeManager. Most lists join the GetAll, GetSingle and
 * GetCollection helpers with Union and sort the result by DisplayName.
 * GetPlainDataObjectPropertyDataTypes instead walks a database field's data types lazily and skips
 * repeated type Guids. Apart from the manager, no state is kept, so each property queries the
 * manager again every time it is enumerated.
 */
using DataTypeDescriptors = System.Collections.Generic.IEnumerable<SolveLix.DatatypeSystem.Contracts.DataTypeDescriptor>;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using static SolveLix.DatatypeSystem.Contracts.DataTypeExtensions;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public class DataTypeCollectionsManager : IDataTypeCollectionsManager
    {
        /// <summary>
        /// The only source of descriptors; the constructor does not check it for null, so a null
        /// manager only fails when a list is first enumerated.
        /// </summary>
        private readonly IDataTypeManager _manager;

        public DataTypeCollectionsManager(IDataTypeManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Union keeps the order of its inputs and drops repeats, so the final OrderBy is needed to
        /// sort across all groups.
        /// </summary>
        public DataTypeDescriptors ActionImplementationParameterDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetAll(DataTypeClasses.Report)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).Union(GetAll(DataTypeClasses.Custom|DataTypeClasses.ExternalSourceDataObject)).Union(GetAll(DataTypeClasses.FileData|DataTypeClasses.FileLink)).Union(GetAll(DataTypeClasses.Object)).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Same groups as the parameter list, except that Report is replaced by the single Void
        /// descriptor.
        /// </summary>
        public DataTypeDescriptors ActionImplementationResultDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetSingle(DataTypeClasses.Void)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).Union(GetAll(DataTypeClasses.Custom|DataTypeClasses.ExternalSourceDataObject)).Union(GetAll(DataTypeClasses.FileData|DataTypeClasses.FileLink)).Union(GetAll(DataTypeClasses.Object)).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Only non-collection primitives and entities.
        /// </summary>
        public DataTypeDescriptors ComputedDataQueryPropertyDataTypes => GetSingle(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetSingle(DataTypeClasses.Entity)).OrderBy(t => t.DisplayName);

        public DataTypeDescriptors WizardParameterDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetAll(DataTypeClasses.Entity)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).Union(GetAll(DataTypeClasses.FileData|DataTypeClasses.FileLink)).Union(GetAll(DataTypeClasses.Object)).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Only single nullable primitives and enums, with the ByteArray key removed.
        /// </summary>
        public DataTypeDescriptors ScreenParameterDataTypes => GetSingle(DataTypeClasses.PrimitiveNullable).Union(GetSingle(DataTypeClasses.EnumNullable)).Where(t => t.Key != DataTypeGuids.ByteArray).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Starts from the statically imported GetPrimitiveTypes, keeps the enum base types and
        /// turns each into a descriptor with both flags false.
        /// </summary>
        public DataTypeDescriptors EnumTypeBaseDataTypes => GetPrimitiveTypes(true, true).Where(t => t.IsEnumTypeBase()).Select(t => t.GetDataTypeDescriptor(false, false)).OrderBy(d => d.DisplayName);

        /// <summary>
        /// Same groups as the action parameter list, with Entity in place of Report.
        /// </summary>
        public DataTypeDescriptors GlobalContextPropertyDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetAll(DataTypeClasses.Entity)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).Union(GetAll(DataTypeClasses.Custom|DataTypeClasses.ExternalSourceDataObject)).Union(GetAll(DataTypeClasses.FileData|DataTypeClasses.FileLink)).Union(GetAll(DataTypeClasses.Object)).OrderBy(t => t.DisplayName);

        public DataTypeDescriptors CustomTypePropertyDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetAll(DataTypeClasses.Entity)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).Union(GetAll(DataTypeClasses.Custom|DataTypeClasses.ExternalSourceDataObject)).Union(GetAll(DataTypeClasses.FileData|DataTypeClasses.FileLink)).Union(GetAll(DataTypeClasses.Object)).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Only primitives, entities and enums; custom, file and object types are left out.
        /// </summary>
        public DataTypeDescriptors PlainExternalSourceDataObjectPropertyDataTypes => GetAll(DataTypeClasses.Primitive|DataTypeClasses.PrimitiveNullable).Union(GetAll(DataTypeClasses.Entity)).Union(GetAll(DataTypeClasses.Enum|DataTypeClasses.EnumNullable)).OrderBy(t => t.DisplayName);

        /// <summary>
        /// A lazy iterator that yields the field's own types, then a FileLink type, then matching
        /// enums, then the ensured domain type. It calls GetDataTypes again on each pass, and First
        /// throws if the field has no data types.
        /// </summary>
        public DataTypeDescriptors GetPlainDataObjectPropertyDataTypes(IDatabaseFieldSettings databaseFieldSettings, Guid? ensureDomainType = null)
        {
            // The collection and nullable flags of this first type shape the FileLink, enum and
            // domain descriptors added later.
            var databaseFieldDataType = databaseFieldSettings.GetDataTypes().First();
            // Shared by all four stages, so a type Guid is yielded at most once.
            var seen = new HashSet<Guid>();

            foreach(var dataType in databaseFieldSettings.GetDataTypes())
            {
                var dataTypeDescriptor = _manager.GetDataTypeDescriptor(dataType);

                if(seen.Add(dataTypeDescriptor.Type.Guid))
                {
                    yield return dataTypeDescriptor;
                }
            }

            // For example, if any field type has FileLinkType's base key, a FileLink descriptor is
            // added with the first type's collection and nullable flags.
            if(databaseFieldSettings.GetDataTypes().Any(s => s.Guid == FileLinkType.BaseDataTypeKey))
            {
                var fileDataTypeDescriptor = _manager.GetDataTypeDescriptor(FileLinkType, databaseFieldDataType.IsCollection, databaseFieldDataType.IsNullable);

                if (seen.Add(fileDataTypeDescriptor.Type.Guid))
                {
                    yield return fileDataTypeDescriptor;
                }
            }

            var enumClasses = databaseFieldDataType.IsNullable ? DataTypeClasses.EnumNullable : DataTypeClasses.Enum;
            // For example, a nullable collection field gives GetCollection(EnumNullable).
            var enumTypes = databaseFieldDataType.IsCollection ? GetCollection(enumClasses) : GetSingle(enumClasses);

            // An enum qualifies when its BaseDataTypeKey equals the Guid of any of the field's
            // data types.
            foreach(var enm in enumTypes.Where(enm => databaseFieldSettings.GetDataTypes().Any(dt => enm.Type.BaseDataTypeKey == dt.Guid)))
            {
                if(seen.Add(enm.Type.Guid))
                {
                    yield return enm;
                }
            }

            // The requested domain type is added even if nothing above matched it, unless it was
            // already yielded.
            if (ensureDomainType != null && !seen.Contains(ensureDomainType.Value))
            {
                yield return _manager.GetDataTypeDescriptor(_manager.GetHandle(ensureDomainType.Value, databaseFieldDataType.IsCollection, databaseFieldDataType.IsNullable));
            }
        }

        /// <summary>
        /// Leaves out the current type, so a custom type is not offered as its own base.
        /// </summary>
        public DataTypeDescriptors GetCustomTypeBaseDataTypes(Guid currentCustomType)
            => GetSingle(DataTypeClasses.Custom).Where(t => t.Key != currentCustomType).OrderBy(t => t.DisplayName);

        /// <summary>
        /// Asks for both single and collection forms in one query.
        /// </summary>
        public DataTypeDescriptors GetAll(DataTypeClasses classes)
            => _manager.GetDataTypes(classes,DataTypeModifierFilter.Collection|DataTypeModifierFilter.Single).OrderBy(d => d.DisplayName);

        public DataTypeDescriptors GetSingle(DataTypeClasses classes)
            => _manager.GetDataTypes(classes, DataTypeModifierFilter.Single).OrderBy(d => d.DisplayName);

        public DataTypeDescriptors GetCollection(DataTypeClasses classes)
            => _manager.GetDataTypes(classes, DataTypeModifierFilter.Collection).OrderBy(d => d.DisplayName);
    }
}
