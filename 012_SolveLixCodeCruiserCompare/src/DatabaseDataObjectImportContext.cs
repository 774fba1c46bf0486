/*
 * Builds the child compare contexts for one data object during import, and exposes the field and
 * index pair controllers taken from the compare manager. For a pair with a target, the field
 * context works over the mapped target's Fields and the index context over its Indexes. A pair
 * without a target gets an empty collection instead. Every child context gets this context's
 * EditSystemObjects flag and connection settings.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public sealed class DatabaseDataObjectImportContext :
        ImportPairDatabaseImportContext,
        IDatabaseDataObjectCompareContext<ImportPair>
    {
        /// <summary>
        /// Kept here as well so that each child context created below can be given the same
        /// connection settings.
        /// </summary>
        private readonly IDatabaseConnectionSettings _databaseConnectionSettings;

        public DatabaseDataObjectImportContext(
            IReadOnlyCollection<Mapped> target,
            IDatabaseCompareManager<ImportPair> compareManager,
            bool editSystemObjects,
            IDatabaseConnectionSettings databaseConnectionSettings) 
            : base(target, editSystemObjects, databaseConnectionSettings)
        {
            _databaseConnectionSettings = databaseConnectionSettings;
            CompareManager = compareManager;
        }

        private IDatabaseCompareManager<ImportPair> CompareManager { get; }

        /// <summary>
        /// Delegates to the compare manager, so fields of every data object in this context are
        /// paired by the one shared controller.
        /// </summary>
        public IPairController<IDatabaseField, ImportPair,
            ICompareContext<IDatabaseObject, ImportPair>> FieldPairController =>
            CompareManager.DatabaseFieldController;

        public IPairController<IDatabaseDataObjectIndex, ImportPair, IDatabaseDataObjectIndexCompareContext<ImportPair
        >>
            IndexPairController =>
            CompareManager.DataObjectIndexController;

        public ICompareContext<IDatabaseObject, ImportPair> CreateDatabaseFieldsContext(ImportPair pair)
        {
            // With no target there is nothing to match against, so the field context is built over
            // an empty array rather than dereferencing a null target.
            if (pair.Target == null)
            {
                return new ImportPairDatabaseImportContext(Array.Empty<Mapped>(), EditSystemObjects, _databaseConnectionSettings);
            }
            
            // The cast requires the mapped target of a data-object pair to be a MappedEntity; any
            // other mapped type throws InvalidCastException here.
            var target = (MappedEntity)GetMappedTarget(pair.Target);
            return new ImportPairDatabaseImportContext(target.Fields, EditSystemObjects, _databaseConnectionSettings);
        }

        public IDatabaseDataObjectIndexCompareContext<ImportPair> CreateDatabaseIndexesContext(ImportPair pair)
        {
            if (pair.Target == null)
            {
                // The pair itself is passed in so that the index context can check field pairing
                // through this pair's children.
                return new DatabaseDataObjectIndexImportContext(pair, Array.Empty<Mapped>(), EditSystemObjects,
                    _databaseConnectionSettings);
            }
            
            var target = (MappedEntity)GetMappedTarget(pair.Target);
            return new DatabaseDataObjectIndexImportContext(pair, target.Indexes, EditSystemObjects,
                _databaseConnectionSettings);
        }
    }
}
