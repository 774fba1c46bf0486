/*
 * Holds what a filter set needs while it is converted between its XML form and JSON: the type
 * manager, an optional enum-constant resolver, two delegates that resolve operand links, and a set
 * of nodes currently being walked. Before parses XML into a FilterSet and runs the
 * pre-serialization hook down its tree, and After runs the post-deserialization hook and writes
 * the set back to XML. Inside those hooks a node calls TryBeginFilterGraphVisit before its
 * children and EndFilterGraphVisit afterwards, as FilterSet does, so a node reached again through
 * its own subtree is skipped. Every node walked with one instance shares that guard set.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public sealed class FilterJsonSerializationContext
    {
        /// <summary>
        /// Neither delegate is checked for null here, so a null one only fails when
        /// ResolveLeftOperand or ResolveRightOperandLink invokes it.
        /// </summary>
        private readonly Func<string, ExpressionLink> _leftOperandHandler;
        private readonly Func<string, ExpressionLink> _rightOperandLinkHandler;
        /// <summary>
        /// Node graph walk guard: <see cref="FilterComponent" /> nodes are compared by identity.
        /// </summary>
        private readonly HashSet<FilterComponent> _filterGraphVisitGuard =
            new HashSet<FilterComponent>(FilterComponentReferenceEqualityComparer.Instance);

        public FilterJsonSerializationContext(
            IDataTypeManager dataTypeManager,
            Func<string, ExpressionLink> leftOperandHandler,
            Func<string, ExpressionLink> rightOperandLinkHandler,
            Func<string, object>? tryResolveEnumMemberConstantByGuid = null)
        {
            TypeManager = dataTypeManager;
            _leftOperandHandler = leftOperandHandler;
            _rightOperandLinkHandler = rightOperandLinkHandler;
            TryResolveEnumMemberConstantByGuid = tryResolveEnumMemberConstantByGuid;
        }

        public IDataTypeManager TypeManager { get; }

        /// <summary>
        /// Optional resolver mapping an enum-member GUID to its constant.
        /// May be <c>null</c>.
        /// </summary>
        public Func<string, object>? TryResolveEnumMemberConstantByGuid { get; }

        /// <summary>
        /// Marks this traversal as owning <paramref name="component" />'s subtree.
        /// Returns <c>false</c> when the node is already being visited,
        /// so callers can skip reprocessing without throwing in recursive filter graphs.
        /// </summary>
        internal bool TryBeginFilterGraphVisit(FilterComponent component)
        {
            // HashSet.Add returns false if the node is already present, and the comparer makes
            // that an identity check, so two distinct but equal nodes are both visited.
            return _filterGraphVisitGuard.Add(component);
        }

        internal void EndFilterGraphVisit(FilterComponent component)
        {
            // Removing the node once its subtree is done means only nodes on the current path are
            // skipped; a node shared by two sibling branches is still visited from each.
            _filterGraphVisitGuard.Remove(component);
        }

        /// <summary>
        /// A null or empty string returns null without parsing, so callers see no FilterSet at all
        /// rather than an empty one.
        /// </summary>
        public FilterSet? Before(string? filterSetXml)
        {
            if (string.IsNullOrEmpty(filterSetXml))
                return null;

            FilterSet set = DataFilterExtensions.FromXmlString(filterSetXml);

            ((ICustomJsonSerializable<FilterJsonSerializationContext>)set).BeforeJsonSerialization(this);

            return set;
        }

        public string? After(FilterSet? filterSetJson, JsonSerializerOptions options)
        {
            if (filterSetJson == null)
                return null;

            ((ICustomJsonSerializable<FilterJsonSerializationContext>)filterSetJson).AfterJsonDeserialization(this, options);

            // The hook runs before ToXmlString, so any changes it makes to the set are part of the
            // XML that is returned.
            return filterSetJson.ToXmlString();
        }

        public ExpressionLink ResolveLeftOperand(string link)
        {
            return this._leftOperandHandler(link);
        }
        
        public string? ResolveRightOperandLink(string link)
        {
            // The null-conditional means a handler that returns null yields null instead of
            // throwing.
            return this._rightOperandLinkHandler(link)?.FilterValue;
        }

        /// <summary>
        /// Compares by identity so that any Equals or GetHashCode override on FilterComponent
        /// cannot merge distinct nodes in the visit guard.
        /// </summary>
        private sealed class FilterComponentReferenceEqualityComparer : IEqualityComparer<FilterComponent>
        {
            internal static readonly FilterComponentReferenceEqualityComparer Instance = new FilterComponentReferenceEqualityComparer();

            public bool Equals(FilterComponent? x, FilterComponent? y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(FilterComponent obj)
            {
                // RuntimeHelpers.GetHashCode gives the identity hash, ignoring overrides, which
                // keeps it consistent with ReferenceEquals in Equals.
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
