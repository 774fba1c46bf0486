/*
 * Builds the data model for a code-behind screen view model. The constructor turns the screen's
 * actions into view-model actions and makes one ScreenDataBlockViewModelExport per block region.
 * It then links each action to the block whose code name equals its owner name and gathers the
 * distinct collection managers and the services to inject. Each data block supplies generated
 * member names, its generic class name, where-condition text and constructor arguments.
 * GetDependsVariables and GetWhereCondition share one condN numbering, and CollectionManagerUsage
 * equality lets repeated managers collapse to one.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Expressions;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Export.Data.Actions;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service;
    using SolveLix.CodeCruiser.Export.Data.Common.Expressions;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Stubs;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
    using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;
    using SolveLix.Common;
    using DataFilter = SolveLix.CodeCruiser.Data.Contracts.DataFilter;

    [SimpleManagedCodeExportImportFormat]
    public sealed class CodeBehindScreenViewModelExport : NamedTextTransformExportData, IDependencyInjectionObject
    {
        #region Static members

        /// <summary>
        /// A new instance is created on each read. It is the command factory injected under the
        /// variable name screenCommandFactory.
        /// </summary>
        private static UsedService CommandFactoryService =>
            new UsedService(
                "BusinessFramework.Client.Common.Screens",
                "IScreenCommandFactory",
                "screenCommandFactory", 
                fromBase: false);

        /// <summary>
        /// The usage's TypeName becomes the service type and its camel-cased PropertyName becomes
        /// the injected variable name.
        /// </summary>
        private static UsedService GetCollectionManagersUsedService(CollectionManagerUsage collectionManagerUsage)
        {
            return new UsedService(
                "{0}.Client.Services.Contracts.DomainModel",
                collectionManagerUsage.TypeName, 
                collectionManagerUsage.PropertyName.ToCamelCase(), 
                fromBase: false);
        }
        #endregion

        /// <summary>
        /// A block's actions are those whose dependent regions include this region, compared with
        /// ==. Depends and subjects come from the screen's relations for the region.
        /// </summary>
        private static ScreenDataBlockViewModelExport CreateDataBlock(
            Screen screen, BlockRegion blockRegion, IReadOnlyCollection<IScreenViewModelActionExport> actions)
        {
            return new ScreenDataBlockViewModelExport(
                    blockRegion,
                    screen.GetDepends(blockRegion).ToArray(),
                    screen.GetSubjects(blockRegion).ToArray(),
                    actions.Where(a => a.GetDependRegions().Any(r => r == blockRegion)).ToArray());
        }

        /// <summary>
        /// Order matters here. Actions must exist before DataBlocks because each block filters
        /// Actions, and both must exist before the ParentDataBlock loop. E.g. a handled screen name
        /// Orders gives the export name CodeBehindOrdersScreenViewModel and the view model name
        /// OrdersScreenViewModel.
        /// </summary>
        public CodeBehindScreenViewModelExport(Screen screen, IServiceWorkActionExportContext context)
            : base("CodeBehind" + context.HandleName(screen.Name) + "ScreenViewModel")
        {
            Screen = screen;
            ViewModelName = context.HandleName(screen.Name) + "ScreenViewModel";
            Actions = ServiceWorkActionExportFactory
                .GetScreenActions(screen, context)
                .Select(a => a.ToScreenViewModelAction()).ToArray();
            DataBlocks = screen.GetBlockRegions().Select(blockRegion => CreateDataBlock(screen, blockRegion, Actions)).ToArray();

            foreach(var action in Actions)
            {
                // An action whose OwnerName matches no block's CodeName keeps a null parent. If
                // several blocks share a code name, the first one wins.
                action.ParentDataBlock = DataBlocks.FirstOrDefault(db => db.BlockRegion.CodeName == action.Action.OwnerName);
            }

            // Distinct relies on CollectionManagerUsage equality, so blocks sharing a manager type
            // and property name inject it once.
            CollectionManagers = DataBlocks.Select(d => d.CollectionManager).Distinct().ToArray();

            // The command factory is required only when the screen has at least one action.
            var yieldActions = Actions.Count == 0 ? Array.Empty<UsedService>() : CommandFactoryService.Yield(true);
            // The command factory, the action services and the collection manager services are
            // merged with Union, which uses UsedService's equality. The result is sorted by
            // VariableName, so the injected parameter order follows the variable names.
            UsedServices = yieldActions
                .Union(Actions
                    .SelectMany(a => a.Action.GetUsedServices())
                    .Distinct()
                    .OrderBy(s => s.VariableName)
                    .Union(CollectionManagers.Select(GetCollectionManagersUsedService)))
                .OrderBy(s => s.VariableName)
                .ToArray();
        }

        public Screen Screen { get; }

        public string ViewModelName { get; }

        public IReadOnlyCollection<IScreenViewModelActionExport> Actions { get; }

        public IReadOnlyCollection<ScreenDataBlockViewModelExport> DataBlocks { get; }

        public UsedService[] UsedServices { get; }

        public CollectionManagerUsage[] CollectionManagers { get; }

        IEnumerable<UsedService> IDependencyInjectionObject.GetUsedServices(ITransformationExpressionContext context) => 
            UsedServices;
        
        /// <summary>
        /// Passes the same services and collection managers to UsageHelper, with includeTypes
        /// passed through unchanged.
        /// </summary>
        public string GetDependenciesParams(bool includeTypes = true)
        {
            return UsageHelper.GetDependenciesParams(UsedServices, CollectionManagers, includeTypes);
        }
    }

    /// <summary>
    /// Identifies a collection manager by its interface type name and property name. Two usages are
    /// equal when both strings match ordinally.
    /// </summary>
    public struct CollectionManagerUsage : IEquatable<CollectionManagerUsage>
    {
        public CollectionManagerUsage(string typeName, string propertyName)
        {
            TypeName = typeName;
            PropertyName = propertyName;
        }

        public string TypeName { get; private set; }

        public string PropertyName { get; private set; }


        public bool Equals(CollectionManagerUsage other)
        {
            return string.Equals(TypeName, other.TypeName) &&
                   string.Equals(PropertyName, other.PropertyName);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            return obj is CollectionManagerUsage && Equals((CollectionManagerUsage) obj);
        }

        /// <summary>
        /// Combines both string hashes with the 397 multiplier so that equal usages hash alike. The
        /// unchecked block lets the multiplication wrap on overflow even in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (TypeName.GetHashCode() * 397) ^ PropertyName.GetHashCode();
            }
        }
    }

    public sealed class DependOnDataBlock
    {
        public DependOnDataBlock(ScreenDataBlockViewModelExport dataBlock)
        {
            DataBlock = dataBlock;
        }

        public ScreenDataBlockViewModelExport DataBlock { get; private set; }
    }

    /// <summary>
    /// Holds per-region view model data: names derived from the region's code name, the entity data
    /// class, the collection manager, the block type and the relations to other blocks.
    /// </summary>
    public sealed class ScreenDataBlockViewModelExport
    {
        public ScreenDataBlockViewModelExport(
            BlockRegion blockRegion,
            ScreenBlockRelation[] depends,
            ScreenBlockRelation[] subjects,
            IScreenViewModelActionExport[] subjectActions
        )
        {
            BlockRegion = blockRegion;
            // Null relation or action arrays become empty, so the Has* properties and the loops
            // below never see null.
            Depends = depends ?? Array.Empty<ScreenBlockRelation>();
            Subjects = subjects ?? Array.Empty<ScreenBlockRelation>();
            SubjectActions = subjectActions ?? Array.Empty<IScreenViewModelActionExport>();

            Name = blockRegion.CodeName;
            PropertyName = blockRegion.GetDataBlockPropertyName();
            DataClassName = blockRegion.ScreenBlock.DataSource.OrStub().Entity.CodeName;
            DataParameterName = DataClassName.ToCamelCase();
            CollectionManager = new CollectionManagerUsage(
                blockRegion.ScreenBlock.DataSource.OrStub().Entity.GetCollectionManagerInterfaceName(),
                blockRegion.ScreenBlock.DataSource.OrStub().Entity.GetCollectionManagerClassName());

            // E.g. a region named Orders gets GetOrdersData, GetOrdersRowStyle and, further down,
            // the handler name OnOrdersPropertyChanged.
            GetDataFuncName = $"Get{Name}Data";
            GetRowStyleFuncName = $"Get{Name}RowStyle";
            Type = blockRegion.GetDataBlockType(depends);
        }

        public BlockRegion BlockRegion { get; private set; }

        public string Name { get; private set; }

        public ScreenDataBlockViewModelType Type { get; private set; }

        public ScreenBlockRelation[] Depends { get; private set; }

        public ScreenBlockRelation[] Subjects { get; private set; }

        public IScreenViewModelActionExport[] SubjectActions { get; set; }

        /// <summary>
        /// Only ActiveItem blocks lack a data function. ActiveItemDataFunc and MultiItems both have
        /// one.
        /// </summary>
        public bool HasDataFunc => Type != ScreenDataBlockViewModelType.ActiveItem;


        /// <summary>
        /// Picks the generic base type by Type and fills in the data class. Only the MultiItems
        /// format uses {1}, the key type name; for the other types it is computed and then ignored
        /// by string.Format. E.g. MultiItems with data class Order and key type int gives
        /// MultiItemsScreenBlockViewModel&lt;Order, int&gt;. Any other Type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetDataBlockClassName(IExportDataTypeManager manager)
        {
            string format;
            switch (Type)
            {
                case ScreenDataBlockViewModelType.ActiveItem:
                    format = "ActiveItemScreenBlockViewModel<{0}>";
                    break;
                case ScreenDataBlockViewModelType.ActiveItemDataFunc:
                    format = "ActiveItemDataFuncScreenBlockViewModel<{0}>";
                    break;
                case ScreenDataBlockViewModelType.MultiItems:
                    format = "MultiItemsScreenBlockViewModel<{0}, {1}>";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            string dataKeyTypeName = manager.GetTypeCodeName(BlockRegion.ScreenBlock.DataSource.OrStub().Entity.KeyDataTypeKey, false, false);

            return string.Format(format, DataClassName, dataKeyTypeName);
        }

        public string DataClassName { get; private set; }

        public string DataParameterName { get; }

        public CollectionManagerUsage CollectionManager { get; private set; }

        public string PropertyName { get; private set; }

        public string GetDataFuncName { get; private set; }

        public string GetRowStyleFuncName { get; }

        /// <summary>
        /// A property-changed handler is needed when the block drives other blocks as subjects or
        /// has actions depending on it.
        /// </summary>
        public bool HasPropertyChangedHandler => HasSubjects || HasSubjectActions;

        public bool HasSubjectActions => SubjectActions.Length != 0;

        public string PropertyChangedHandlerName => $"On{Name}PropertyChanged";

        public bool HasDepends => Depends.Length != 0;

        public bool HasSubjects => Subjects.Length != 0;

        /// <summary>
        /// Numbers one variable per relation field as cond1, cond2 and so on, walking Depends and
        /// then Fields in the same order as GetWhereCondition, so the condN names line up. Each
        /// tuple holds the variable name, the parent block's property name and the parent field's
        /// code name.
        /// </summary>
        public IEnumerable<Tuple<string, string, string>> GetDependsVariables()
        {
            int index = 1;
            foreach (var depend in Depends)
            {
                foreach (var field in depend.Fields)
                {
                    yield return new Tuple<string, string, string>("cond" + index++, depend.Parent.GetDataBlockPropertyName(), field.ParentField.CodeName);
                }
            }
        }

        /// <summary>
        /// Returns null when there are neither depends nor a source filter. E.g. depend fields
        /// CustomerId and RegionId give "obj =&gt; obj.CustomerId == cond1 &amp;&amp; obj.RegionId
        /// == cond2". A source filter is appended after the last "&amp;&amp;", using member links
        /// prefixed with "obj.". Trailing spaces and ampersands are trimmed at the end.
        /// </summary>
        public string GetWhereCondition(ITransformationExpressionContext context, string indent = null)
        {
            if (!HasDepends && !BlockRegion.ScreenBlock.HasSourceFilter)
                return null;

            var builder = new System.Text.StringBuilder();
            builder.Append("obj =>");

            if (HasDepends)
            {
                int index = 1;
                foreach (var depend in Depends)
                {
                    foreach (var field in depend.Fields)
                    {
                        builder.Append($" obj.{field.ChildField.CodeName} == cond{index++} &&");
                    }
                }
            }
            if (BlockRegion.ScreenBlock.HasSourceFilter)
            {
                var propertyLinks = Links.PropertyMemberLinks(BlockRegion.ScreenBlock.DataSource, "obj.");

                builder.Append(" " + DataFilter.ExpressionContextFactories.CSharp.GetExpression(BlockRegion.ScreenBlock.SourceFilter, context, propertyLinks, null));
            }
            
            return builder.ToString().TrimEnd(' ', '&');
        }

        /// <summary>
        /// Builds the argument text, always starting with the quoted Name. The data function name
        /// is added unless the type is ActiveItem, and MultiItems also adds the collection manager
        /// property name and the row style function name. E.g. a MultiItems block Orders gives
        /// "Orders" in quotes, GetOrdersData, the manager property name, then GetOrdersRowStyle.
        /// </summary>
        public string GetConstructorParameters()
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendFormat("\"{0}\"", Name);

            if (HasDataFunc)
            {
                builder.AppendFormat(", {0}", GetDataFuncName);
            }
            if (Type == ScreenDataBlockViewModelType.MultiItems)
            {
                builder.AppendFormat(", {0}", CollectionManager.PropertyName);
                builder.AppendFormat(", {0}", GetRowStyleFuncName);
            }

            return builder.ToString();
        }
    }
}
