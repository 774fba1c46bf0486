/*
 * Export data for a repository built from a data query. GetUsedServices collects the global
 * contexts marked for query repositories and those referenced by property initialize expressions,
 * turns them into services through the context container, and adds filter services and DbContext.
 * GetInitializeExpressionContext flags whether any query property is SelectMany, and
 * GenerateSelectMany emits SelectMany call text for each new parent navigation step of such
 * properties.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Export.Data.Common.Expressions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.Common;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public class DataQueryRepositoryExport : RepositoryExport<DataQueryExport>, IDependencyInjectionObject
    {
        public DataQueryRepositoryExport(DataQueryExport data)
            : base(data)
        {
        }

        public string CodeName => Data?.CodeName ?? string.Empty;

        /// <summary>
        /// With no primary entity the result is "object"; the names Object and TimeZone become
        /// ObjectValue and TimeZoneValue.
        /// </summary>
        public string PrimaryEntityCodeName => ResolveEntityClassName(Data?.Data?.PrimaryEntity?.CodeName) ?? "object";

        public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            var globalContexts = context?.GlobalContexts;
            // This is a deferred query over the contexts whose CommonUsage includes
            // QueryRepository, and a missing container gives an empty start.
            var globalContextsList = (globalContexts?.Contexts ?? [])
                .Where(c => c != null && c.CommonUsage.HasFlag(CommonUsageAreas.QueryRepository));

            if (context is ITransformationContext transformationContext)
            {
                var initializeExpressionContext = GetInitializeExpressionContext(transformationContext);

                var properties = Data?.GetAllProperties();
                if (properties != null)
                {
                    foreach (var property in properties.Where(property => property != null))
                    {
                        // The expression text is discarded; the call is made only for the global
                        // contexts it returns through the out parameter, and Union merges them
                        // without duplicates.
                        property.GetInitializeExpression(initializeExpressionContext, context.TypesManager, out var propertyGlobalContexts);
                        if (propertyGlobalContexts != null)
                        {
                            globalContextsList = globalContextsList.Union(propertyGlobalContexts.Where(c => c != null).ToList());
                        }
                    }
                }
            }
        
            // Without a container no context can become a service, so only the filter services and
            // DbContext remain.
            var usedServices = globalContexts != null 
                ? globalContextsList.Select(c => globalContexts?.GetGlobalContextService(c)).Where(service => service != null) 
                : Enumerable.Empty<UsedService?>();

            if (context != null)
            {
                usedServices = usedServices.Union(context.GetDataFilterUsedServices(Data?.Data?.Filter));
            }
        
            // Null entries are removed, and Distinct drops services that several sources reported.
            return usedServices
                .Union(DataObjectRepositoryExport.DbContext.Yield(true))
                .Where(service => service != null)
                .Distinct();
        }

        public bool HasFilter => Data?.Data?.HasFilter ?? false;

        public bool HasCustomFilter => Data?.Data?.HasCustomFilter ?? false;

        public bool HasSorting => Data?.HasSorting ?? false;

        public InitializeExpressionContext GetInitializeExpressionContext(ITransformationContext context)
        {
            var expressionService = context.ExpressionProcessor;
            var dataTypesManager = context.TypesManager.Manager;
            var globalContexts = context.GlobalContexts?.Contexts ?? [];
            var properties = Data?.GetAllProperties();

            return new InitializeExpressionContext(
                expressionService,
                dataTypesManager,
                globalContexts,
                (properties?.Where(property => property != null) ?? []).Any(property => property.IsSelectMany),
                "Origin",
                "o");
        }

        public IEnumerable<string> GenerateSelectMany(InitializeExpressionContext context)
        {
            var result = new List<string>();
            // Holds the names emitted so far, seeded with the origin; each new call copies every
            // name here into its anonymous type so that later steps can still reach earlier ones.
            var selectManyProperties = new List<string>
            {
                context.SelectManyOrigin
            };

            var properties = Data?.GetAllProperties();
            // Cast throws InvalidCastException if the raw object of a SelectMany property is not a
            // PathDataQueryProperty.
            var queryProperties = (properties?.Where(p => p != null && p.IsSelectMany) ?? [])
                .Select(p => p.GetRaw()).Cast<PathDataQueryProperty>();

            foreach (var property in queryProperties)
            {
                // start is the name the next clause navigates from, and lastSelect is the index of
                // the last handled parent step, so each clause covers only the path after that
                // step.
                var start = context.SelectManyOrigin;
                var lastSelect = -1;
                var i = -1;

                foreach (var nav in property.Path.NavigationPath)
                {
                    i++;
                    if (nav.FieldType == EntityFieldType.NavigationParent)
                    {
                        // A name already emitted by an earlier property is reused as the new start
                        // rather than emitted again.
                        var selectManyName = property.Path.GetProperties().Take(i + 1).ToSelectString("_");
                        if (selectManyProperties.Contains(selectManyName))
                        {
                            start = selectManyName;
                            lastSelect = i;
                            continue;
                        }

                        // For example, parent steps at indexes 1 and 2 give a first clause with
                        // properties 0 to 1 after the origin, then a clause with property 2 alone
                        // after the first name.
                        var selectClause = start + "." + property.Path.GetProperties().Skip(lastSelect + 1).Take(i - lastSelect).ToSelectString(".");
                        
                        // DefaultIfEmpty keeps rows that have no child, as in a left outer join;
                        // with only the origin listed, the projection is new {o.<origin>, <name> =
                        // child}.
                        result.Add("SelectMany(o => o." + selectClause + ".DefaultIfEmpty(), (o, child) => new {o."+string.Join(",o.", selectManyProperties) +", " + selectManyName + " = child})");
                        selectManyProperties.Add(selectManyName);
                        start = selectManyName;
                        lastSelect = i;
                    }
                }
            }

            return result;
        }

        private static string ResolveEntityClassName(string? codeName)
        {
            if (string.Equals(codeName, "Object", System.StringComparison.Ordinal) ||
                string.Equals(codeName, "TimeZone", System.StringComparison.Ordinal))
            {
                return codeName + "Value";
            }

            return codeName;
        }
    }
}
