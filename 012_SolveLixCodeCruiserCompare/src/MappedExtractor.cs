/*
 * Converts a solution's data-object container into a MappedDatabaseSchema. Each database-mapped
 * data object becomes a MappedEntity that pairs the platform's database object with its solution
 * object, together with its converted properties and indexes. Each relation becomes a Mapped pair.
 * Entities are converted first and handed to a context, so relation conversion can look up tables
 * and fields that were already converted. The platform converter is chosen once, in the
 * constructor, from the manager's platform.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Compare
{
    /// <summary>
    /// MappedExtractorFactory matches this split: it takes the manager from its caller and resolves
    /// the switcher from the container.
    /// </summary>
    [VelveLia.Extensions.DependencyInjection.ResolveFactory]
    public sealed class MappedExtractor : IMappedExtractor
    {
        public MappedExtractor([VelveLia.Extensions.DependencyInjection.ResolveFactoryParameter] IDatabasePlatformManager manager, IDatabaseSwitcher<ITreeModelToDatabaseItemConverter> switcher)
        {
            Converter = switcher.Get(manager.Platform);
        }

        private ITreeModelToDatabaseItemConverter Converter { get; }

        public MappedDatabaseSchema ExtractMappedDatabase(IDataObjectContainer container, bool includeSystem)
        {
            // The query stays deferred and is enumerated twice below, once for the entities and
            // once for the relations.
            var dataObjects = container.DataObjects
                .OfType<IDataObjectDatabaseMapped>()
                .AsEnumerable();

            if (!includeSystem)
            {
                dataObjects = dataObjects.Where(o => !o.IsSystem);
            }

            // ToList materialises the entities before the context captures them, so relation
            // conversion works against a fixed list.
            var mappedEntities = dataObjects.Select(CreateMappedEntity).ToList();

            var context = new TreeModelToDatabaseItemConverterContext(mappedEntities);

            // Relations are taken from the data objects kept above, leaving out those whose parent
            // was filtered out; the converter may return null, and those relations are dropped.
            var mapped = dataObjects
                .SelectMany(o => o.Relations)
                .Where(r => includeSystem || !r.ParentEntity.IsSystem)
                .Select(r =>
                {
                    // If the converter asks the context for an entity that was filtered out, such
                    // as a system table when includeSystem is false, First throws
                    // InvalidOperationException.
                    var innerResult = Converter.Convert(r, context);

                    if (innerResult is null)
                    {
                        return null;
                    }

                    return new Mapped(innerResult, r);
                })
                .Where(m => m is not null)
                .ToArray();

            return new MappedDatabaseSchema(mappedEntities, mapped);
        }

        private MappedEntity CreateMappedEntity(IDataObjectDatabaseMapped dataObject)
        {
            // The database object returned here is the parent for every property and index
            // conversion below.
            var dataObjectMapped = Converter.Convert(dataObject, false);

            var mappedProperties = new List<Mapped>();
            var mappedIndexes = new List<Mapped>();

            // Only plain properties are converted; any other property kind gets no Mapped entry,
            // so lookups for it yield null.
            foreach (var property in dataObject.Properties.OfType<IPlainDataObjectProperty>())
            {
                // This is a hard cast, so a plain property that does not implement
                // IDatabaseMapped<IDatabaseFieldSettings> throws InvalidCastException.
                var dbProperty = Converter.Convert((IDatabaseMapped<IDatabaseFieldSettings>) property, dataObjectMapped);
                mappedProperties.Add(new Mapped(dbProperty, property));
            }

            // This lookup lets the index converter map a solution property to its converted field,
            // returning null when none was made; it depends on the property loop above having run
            // first.
            IDatabaseField GetDatabaseField(IDatabaseMapped<IDatabaseFieldSettings> p) =>
                (IDatabaseField) mappedProperties
                        .FirstOrDefault(mp => mp.SolutionObject == p)
                        ?.DatabaseObject;

            foreach (var index in dataObject.Indexes)
            {
                var dbIndex = Converter.Convert(index, dataObjectMapped, GetDatabaseField);

                // Indexes the converter cannot map are skipped rather than stored with a null
                // database object.
                if (dbIndex is null)
                {
                    continue;
                }

                mappedIndexes.Add(new Mapped(dbIndex, (SolveLix.Data.Contracts.ITreeItemModel) index));
            }

            return new MappedEntity(dataObjectMapped, dataObject, mappedProperties, mappedIndexes);
        }

        private sealed class TreeModelToDatabaseItemConverterContext : ITreeModelToDatabaseItemConverterContext
        {
            private readonly IReadOnlyCollection<MappedEntity> _mappedEntities;

            public TreeModelToDatabaseItemConverterContext(IReadOnlyCollection<MappedEntity> mappedEntities)
            {
                _mappedEntities = mappedEntities;
            }

            /// <summary>
            /// First throws when the data object is not among the converted entities.
            /// </summary>
            public IDatabaseDataObject Resolve(IDataObjectDatabaseMapped dataObject) =>
                (IDatabaseDataObject) _mappedEntities
                    .First(m => m.SolutionObject == dataObject)
                    .DatabaseObject;

            /// <summary>
            /// A missing entity still throws, but a missing property yields null rather than
            /// throwing.
            /// </summary>
            public IDatabaseField Resolve(
                IDataObjectDatabaseMapped dataObject,
                IPlainDataObjectPropertyDatabaseMapped property) => (IDatabaseField) _mappedEntities
                    .First(m => m.SolutionObject == dataObject)
                    .Fields.FirstOrDefault(p => p.SolutionObject == property)
                    ?.DatabaseObject;
        }
    }
}
