/*
 * Rewrites conditions and serialized filter sets for validation rules, combo box sources and
 * screen exports. Validation conditions are translated through an expression context. Source
 * filters are parsed from XML, widened and written back as XML. Screen export filters are copied
 * recursively, and any condition that involves a screen parameter gets an IS NULL guard, so an
 * unset parameter switches that condition off.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public static class ExpressionExtensions
    {
        public static string GetConditionExpression(this PropertyValidationRule rule, IEntity parentObject, IExportDataTypeManager typesManager)
        {
            // The lambda defers building the context; the overload below calls it only when the
            // rule has a condition. Member links carry the "o." prefix.
            return GetConditionExpression(rule, parentObject, typesManager, () => ExpressionContextFactories.CSharpDynamicLinq.Create(
                parentObject.PropertyMemberLinks("o.")));
        }
        public static string GetConditionExpression(this PropertyValidationRule rule, IEntity parentObject, IExportDataTypeManager typesManager, Func<ExpressionContext> contextMethod)
        {
            // A rule without a condition yields null, not an empty expression.
            if (!rule.HasCondition)
                return null;

            return contextMethod().ApplyToExpression(typesManager.Manager, rule.Condition);
        }

        public static string GetSourceFilter(this ComboBoxProperties properties, BindingMember member, INameHandler nameHandler)
        {
            // Without a source filter this returns null; without AlwaysShowOriginValue the stored
            // XML is returned unchanged.
            if (!properties.HasSourceFilter) return null;
            if (!properties.AlwaysShowOriginValue) return properties.SourceFilter;

            var filter = properties.SourceFilter.FromXmlString();

            // The comparison value is the filter value of the bound member's link: the origin link
            // for a property, the wizard parameter link for a wizard parameter. Any other binding
            // type throws.
            string filterValue = member.Type switch
                                {
                                    BindingMemberType.Property => ((IUniqueTypedMember)member.Member).GetOriginLink().FilterValue,
                                    BindingMemberType.WizardParameter => ((IWizardParameter)member.Member).GetWizardParameterLink(
                                                                                                       nameHandler).FilterValue,
                                    _ => throw new ArgumentOutOfRangeException()
                                };

            // ORs "value member equals the bound member's value" with the stored filter, so that
            // value passes even when the stored filter rejects it.
            return new FilterSet
                    {
                            Operator = FilterCompositionLogicalOperator.Or,
                            Filters = new List<FilterComponent>
                                        {
                                                new Filter
                                                    {
                                                            Member = ExpressionContext.MakeLink(properties.ValueMember.GetLink(type:LinkType.Field).FilterValue),
                                                            Operator = FilterOperator.IsEqualTo,
                                                            Value = filterValue
                                                    },
                                                filter
                                        }
                    }.ToXmlString();
        }

        /// <summary>
        /// Null or empty input gives null; otherwise the XML is parsed and rewritten with screen
        /// parameter guards.
        /// </summary>
        public static FilterSet GetScreenExportDataFilter(string filter)
        {
            return String.IsNullOrEmpty(filter) 
                    ? null 
                    : HandleDataFilter(filter.FromXmlString(), LinkType.ScreenParameter);
        }
        private static FilterSet HandleDataFilter(FilterSet set, LinkType parameterType)
        {
            var result = new FilterSet { Operator = set.Operator };

            foreach (FilterComponent filterComponent in set.Filters)
            {
                if (filterComponent is FilterSet filterSet)
                    result.Filters.Add(HandleDataFilter(filterSet, parameterType));
                else if(filterComponent is Filter filter)
                {
                    string memberName = filter.Member;
                    Filter valueOptionalFilter = null;
                    // The value is checked for a parameter only when the member is itself a link,
                    // and it is cast to string, so it must be a string there.
                    if (ExpressionContext.IsLink(memberName))
                    {
                        memberName = ExpressionContext.ResolveLinkMemberName(memberName);
                        valueOptionalFilter = GetParameterOptionalFilter((string)filter.Value, parameterType);
                    }

                    Filter memberOptionalFilter = GetParameterOptionalFilter(memberName, parameterType);
                    if (valueOptionalFilter == null && memberOptionalFilter == null)
                        result.Filters.Add(filter);
                    else
                    {
                        // The IS NULL guards must be OR-ed with the filter so that an unset
                        // parameter disables the condition; an OR parent can take them directly,
                        // otherwise they go into a new OR subset.
                        FilterSet optionalVariableFilters = result;
                        // A non-OR parent gets a fresh OR subset for each guarded filter; an OR
                        // parent receives the guards and the filter directly.
                        if (optionalVariableFilters.Operator != FilterCompositionLogicalOperator.Or)
                        {
                            optionalVariableFilters = new FilterSet { Operator = FilterCompositionLogicalOperator.Or };
                            result.Filters.Add(optionalVariableFilters);
                        }

                        if (memberOptionalFilter != null)
                            optionalVariableFilters.Filters.Add(memberOptionalFilter);
                        if (valueOptionalFilter != null)
                            optionalVariableFilters.Filters.Add(valueOptionalFilter);

                        optionalVariableFilters.Filters.Add(filter);
                    }
                }
                else
                    throw new NotSupportedException("Not supported filter component");
            }

            return result;
        }

        private static Filter GetParameterOptionalFilter(string link, LinkType linkType)
        {
            // The out value is discarded; only whether the link is of the given kind matters.
            var isScreenParameter = Links.Runtime.Is(link, linkType, out _);
            if (!isScreenParameter)
                return null;

            // The guard uses the unary IsNull operator, so it carries no value.
            return new Filter
            {
                Member = link,
                Operator = FilterOperator.IsNull
            };
        }
    }
}
