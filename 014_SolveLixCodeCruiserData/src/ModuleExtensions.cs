/*
 * Extension methods on Module that gather artifacts kept in separate collections into flat
 * sequences: data sources, data objects, entities, relations, action implementations, screen
 * blocks, and the security objects attached to them. GetAllSecurityObjects is built on
 * GetAllDataObjects, GetAllActionImplementations and GetAllScreenBlocks, so its content follows
 * whatever those three include. The methods only read the module, except EnsureScreenItemNames,
 * which hands the module to ScreenItemNameNormalizer.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Data
{
    public static class ModuleExtensions
    {
        public static IEnumerable<IDataSource> GetDataSources(this Module module)
        {
            // Union drops items that are equal under default equality, so an object found in more
            // than one collection appears once. The result is sorted by Name and is re-evaluated
            // lazily each time it is enumerated.
            return module.DataObjects.OfType<IDataSource>()
                .Union(module.DataQueries)
                .Union(module.ExternalSourceDataObjects)
                .OrderBy(o => o.Name);
        }

        public static IEnumerable<IDataObject> GetAllDataObjects(this Module module)
        {
            return module.DataObjects
                .Cast<IDataObject>()
                .Union(module.ExternalSourceDataObjects);
        }

        public static IEnumerable<IEntity> GetAllEntities(this Module module)
        {
            return module.DataObjects
                .Cast<IEntity>()
                .Union(module.DataQueries)
                .Union(module.ExternalSourceDataObjects);
        }

        public static IEnumerable<Relation> GetAllRelations(this Module module)
        {
            // Only relations declared on module.DataObjects are included; data queries and
            // external-source objects contribute none here.
            return module.DataObjects.SelectMany(o => o.Relations);
        }

        public static IEnumerable<ISecurityObject> GetAllSecurityObjects(this Module module)
        {
            var securityObjects = new List<ISecurityObject>();

            // The list is built in order: data object security, then the security of each data
            // object's properties, then action implementation security, then screen block
            // security. Entries are not deduplicated, and external-source objects count as data
            // objects here.
            securityObjects.AddRange(module.GetAllDataObjects().Select(x => x.Security));
            securityObjects.AddRange(module.GetAllDataObjects().SelectMany(x => x.Properties).Select(p => p.Security));
            securityObjects.AddRange(module.GetAllActionImplementations().Select(x => x.Security));
            securityObjects.AddRange(module.GetAllScreenBlocks().Select(x => x.Security));

            return securityObjects.AsReadOnly();
        }

        public static IEnumerable<IActionImplementation> GetAllActionImplementations(this Module module)
        {
            // Server implementations are added before client ones, and the read-only wrapper stops
            // callers from changing the returned list.
            var implements = new List<IActionImplementation>();

            implements.AddRange(
                module.ServerActionServices.SelectMany(
                    x => x.Implementations));

            implements.AddRange(
                module.ClientActionServices.SelectMany(
                    x => x.Implementations));

            return implements.AsReadOnly();
        }

        public static IEnumerable<IScreenBlock> GetAllScreenBlocks(this Module module)
        {
            // Walks screen groups to screens to block regions and yields the ScreenBlock of each
            // region, one per region, with no filtering.
            return module.ScreenGroups.SelectMany(x => x.Screens).SelectMany(x => x.GetBlockRegions()).Select(b => b.ScreenBlock);
        }

        public static void EnsureScreenItemNames(this Module module)
        {
            ScreenItemNameNormalizer.EnsureScreenItemNames(module);
        }
    }
}
