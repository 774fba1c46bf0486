/*
 * A composite filter node: an ordered list of child components joined by one logical operator.
 * Remapping, clearing, constant handling, validation and the JSON hooks each recurse into every
 * child, so a whole tree is processed from its root. In JSON, Operator and Filters are hidden, and
 * the children appear under "and" or "or", whichever matches Operator; reading either key sets
 * both properties. Rendering is handed to the ExpressionContext, which picks the output language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public sealed class FilterSet : FilterComponent
    {
        public FilterSet() 
        {
        }

        /// <summary>
        /// The operator is never written as its own value; it is carried by which of the "and" or
        /// "or" keys holds the children.
        /// </summary>
        [JsonIgnore]
        public FilterCompositionLogicalOperator Operator { get; set; }

        [JsonIgnore]
        public List<FilterComponent> Filters { get; set; } = new List<FilterComponent>();

        /// <summary>
        /// The getter returns null unless Operator is And, and WhenWritingNull then drops the key.
        /// With Operator Or only "or": [...] is written.
        /// </summary>
        [JsonPropertyName("and")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal List<FilterComponent>? AndItemsForSerialization
        {
            get => GetItemsForSerialization(FilterCompositionLogicalOperator.And);
            set => SetItemsAfterSerialization(FilterCompositionLogicalOperator.And, value);
        }

        [JsonPropertyName("or")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal List<FilterComponent>? OrItemsForSerialization
        {
            get => GetItemsForSerialization(FilterCompositionLogicalOperator.Or);
            set => SetItemsAfterSerialization(FilterCompositionLogicalOperator.Or, value);
        }

        private List<FilterComponent>? GetItemsForSerialization(FilterCompositionLogicalOperator op)
        {
            // Returns the live Filters list, not a copy.
            if(Operator != op)
                return null;

            return Filters;
        }

        private void SetItemsAfterSerialization(FilterCompositionLogicalOperator op, List<FilterComponent>? items)
        {
            // A null value, such as an explicit "and": null, is ignored and does not clear the
            // list set by the other key. If both keys hold lists, the one read last decides
            // Operator and Filters.
            if(items == null)
                return;

            Operator = op;
            Filters = items;
        }

        public override string ToExpression(ExpressionContext context, IDataTypeManager typesManager)
        {
            // Double dispatch: the context chooses how a set is rendered for its own output
            // language.
            return context.ToExpression(this, typesManager);
        }

        public override void RemapLeftOperands(Func<string, string> remap)
        {
            foreach (FilterComponent filter in Filters)
            {
                filter.RemapLeftOperands(remap);
            }
        }

        public override void RemapRightOperands(Func<string, string> remap)
        {
            foreach (FilterComponent filter in Filters)
            {
                filter.RemapRightOperands(remap);
            }
        }

        public override bool ClearMembers(Func<string, bool> clearPredicate, out bool changed)
        {
            changed = false;
            // Iterates a snapshot so that removing children from Filters does not break the
            // enumeration.
            foreach(FilterComponent filter in Filters.ToArray())
            {
                // Each child's change report is combined with those of the children before it.
                if(filter.ClearMembers(clearPredicate, out bool childChanged))
                {
                    // A child returning true is empty after clearing and is dropped. A set whose
                    // children are all dropped returns true in turn, so its own parent removes it.
                    this.Filters.Remove(filter);
                    changed = true;
                }
                // A child that stays may still have removed members of its own, so its change flag
                // is merged as well. Example: child A returns true and child B returns false with
                // childChanged true; A is removed, B kept, changed is true and the result is
                // false.
                changed |= childChanged;
            }

            // A set that starts empty returns true with changed false.
            return this.Filters.Count == 0;
        }

        public override void HandleConstant(Func<string, object?, object?> handle)
        {
            foreach (FilterComponent filter in Filters)
            {
                filter.HandleConstant(handle);
            }
        }

        public override bool Validate(Func<string, bool> memberValidPredicate, Func<string, bool> valueValidPredicate, out string[] errors)
        {
            List<string> errs = new List<string>();
            // Every child is validated and all their errors are collected instead of stopping at
            // the first failure; an empty set is valid.
            foreach (FilterComponent filter in Filters)
            {
                if(!filter.Validate(memberValidPredicate, valueValidPredicate, out string[] comErrors))
                    errs.AddRange(comErrors);
            }

            errors = errs.ToArray();

            return errors.Length == 0;
        }

        protected override void BeforeJsonSerialization(FilterJsonSerializationContext context)
        {
            // A set already on the current path is skipped, which stops endless recursion when a
            // set contains itself directly or through a child set.
            if (!context.TryBeginFilterGraphVisit(this))
                return;
            try
            {
                // OfType skips children that do not implement the serialization hook interface.
                foreach (ICustomJsonSerializable<FilterJsonSerializationContext> smth in Filters.OfType<ICustomJsonSerializable<FilterJsonSerializationContext>>())
                {
                    smth.BeforeJsonSerialization(context);
                }
            }
            finally
            {
                // The finally block releases the guard even if a child throws, so later walks
                // through other paths still reach this node.
                context.EndFilterGraphVisit(this);
            }
        }

        protected override void AfterJsonDeserialization(FilterJsonSerializationContext context, JsonSerializerOptions options)
        {
            // The same path guard as in BeforeJsonSerialization protects the walk after
            // deserialization.
            if (!context.TryBeginFilterGraphVisit(this))
                return;
            try
            {
                foreach (ICustomJsonSerializable<FilterJsonSerializationContext> smth in Filters.OfType<ICustomJsonSerializable<FilterJsonSerializationContext>>())
                {
                    smth.AfterJsonDeserialization(context, options);
                }
            }
            finally
            {
                context.EndFilterGraphVisit(this);
            }
        }

        protected override void CleanUp()
        {
            // Forwards clean-up to each child that implements the hook interface.
            foreach (ICustomJsonSerializable<FilterJsonSerializationContext> smth in Filters.OfType<ICustomJsonSerializable<FilterJsonSerializationContext>>())
            {
                smth.CleanUp();
            }
        }
    }
}
