using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    /// <summary>
    /// Export of a data query, a projection of its primary entity.
    /// </summary>
    public sealed class DataQueryExport : EntityExport<DataQuery, DataQueryPropertyExport>
    {
        public DataQueryExport(DataQuery data, SysObjectKeysContext objectKeys, Func<IEntity, IKeysContext, IEnumerable<ICUDActionExport>> getCUDActions)
            : base(data, objectKeys, getCUDActions, null, data.Properties)
        {
        }

        public bool HasSorting => Data.Properties.Any(p => p.HasSorting);

        /// <summary>
        /// Sorted properties in their sorting order, e.g. ".OrderBy(o => o.Name).ThenByDescending(o => o.Date)".
        /// </summary>
        public string GenerateSorting(InitializeExpressionContext context)
        {
            var parameter = context.ParameterName;
            return string.Concat(Data.Properties.Where(p => p.HasSorting).OrderBy(p => p.SortingOrder).Select((p, i) =>
                $".{(i == 0 ? "OrderBy" : "ThenBy")}{(p.Sorting == Sorting.Descending ? "Descending" : string.Empty)}({parameter} => {parameter}.{p.CodeName})"));
        }

        protected override DataQueryPropertyExport CreateProperty(EntityField field, int id)
        {
            return new DataQueryPropertyExport(this, (DataQueryProperty)field, id);
        }
    }

    /// <summary>
    /// Export of a data query property; it knows the expression that fills it from the primary
    /// entity.
    /// </summary>
    public sealed class DataQueryPropertyExport : ObjectPropertyExport<DataQueryProperty>
    {
        public DataQueryPropertyExport(IEntityExport parent, DataQueryProperty data, int id) : base(parent, data, null, id)
        {
        }

        public override bool IsHidden => Data.IsHidden;

        public override bool IsJsonIgnore => Data.IsPrivate();

        public bool IsSelectMany => Data.IsSelectMany;

        public DataQueryProperty GetRaw() => Data;

        public string GetInitializeExpression(InitializeExpressionContext context, IExportDataTypeManager typesManager)
        {
            return GetInitializeExpression(context, typesManager, out _);
        }

        /// <summary>
        /// A path property reads its path from the row ("o.Customer.Name", or through the origin or
        /// the flattened collection in select-many mode); a computed property is translated by the
        /// expression processor against the primary entity.
        /// </summary>
        public string GetInitializeExpression(InitializeExpressionContext context, IExportDataTypeManager typesManager, out IEnumerable<IGlobalContext> usedContexts)
        {
            usedContexts = null;
            switch (Data)
            {
                case PathDataQueryProperty path:
                    return context.ParameterName + "." + path.Path.GetPath(".", p => p.CodeName, false, context.SelectManyMode, context.SelectManyOrigin);
                case ComputedDataQueryProperty computed:
                    var parameter = context.SelectManyMode ? context.ParameterName + "." + context.SelectManyOrigin : context.ParameterName;
                    return context.Processor.GetExpression(computed.Expression, ((DataQuery)Parent.Data).PrimaryEntity, context.Contexts, context.TypeManager, parameter, computed.ExpressionType, out usedContexts);
                default:
                    throw new NotSupportedException(Data.GetType().Name);
            }
        }
    }
}
