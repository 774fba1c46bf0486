using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript
{
    public class JavaScriptODataStructureExpressionContext : ExpressionContext
    {
        internal JavaScriptODataStructureExpressionContext(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink>? rightLinkHandler = null) : base(leftHandler, rightLinkHandler)
        {
        }

        protected internal override string ToExpression(FilterSet set, IDataTypeManager typesManager)
        {
            switch (set.Filters.Count)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return set.Filters[0].ToExpression(this, typesManager);
                default:
                    string @operator = ResolveSetOperator(set.Operator);
                    var exp = set.Filters.Select(f => f.ToExpression(this, typesManager)).ToList();
                    string expsStr = string.Join(",\r\n", exp.Select(f => "\t\t" + f.Replace("\r\n", "\r\n\t\t")));
                    return $"{{\r\n\tlogic: \"{@operator}\",\r\n\tfilters: [\r\n{expsStr}\r\n\t]\r\n}}";
            }
        }

        protected internal override string ToExpression(Filter filter, IDataTypeManager typesManager)
        {
            switch (filter.Operator)
            {
                case FilterOperator.IsNull:
                    filter = new Filter
                    {
                        Member = filter.Member,
                        Operator = FilterOperator.IsEqualTo,
                        Value = null
                    };
                    break;
                case FilterOperator.IsNotNull:
                    filter = new Filter
                    {
                        Member = filter.Member,
                        Operator = FilterOperator.IsNotEqualTo,
                        Value = null
                    };
                    break;
                case FilterOperator.IsEmpty:
                    return ToExpression(new FilterSet
                    {
                        Operator = FilterCompositionLogicalOperator.Or,
                        Filters = 
                        {
                            new Filter
                            {
                                Member = filter.Member,
                                Operator = FilterOperator.IsEqualTo,
                                Value = null
                            },
                            new Filter
                            {
                                Member = filter.Member,
                                Operator = FilterOperator.IsEqualTo,
                                Value = String.Empty
                            }
                        }
                    }, typesManager);
                case FilterOperator.IsNotEmpty:
                    return ToExpression(new FilterSet
                    {
                        Operator = FilterCompositionLogicalOperator.And,
                        Filters =
                        {
                            new Filter
                            {
                                Member = filter.Member,
                                Operator = FilterOperator.IsNotEqualTo,
                                Value = null
                            },
                            new Filter
                            {
                                Member = filter.Member,
                                Operator = FilterOperator.IsNotEqualTo,
                                Value = String.Empty
                            }
                        }
                    }, typesManager);
            }
            return base.ToExpression(filter, typesManager);
        }

        protected override ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, object? value, bool isSupportCaseSensitivity, bool isCaseSensitive)
        {
            return new ExpressionOperand(value, JavaScriptExpressionContext.HandleConst(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive));
        }

        protected override string ResolveOperation(FilterOperator op,
            bool supportsCaseSensitivity, bool isCaseSensitive,
            ExpressionOperand leftOperand, ExpressionOperand rightOperand)
        {
            var nullChecks = "";
            if (leftOperand != null && leftOperand.IsLink && leftOperand.Link is ScreenParameterExpressionLink)
            {
                nullChecks += "{0} && ";
            }

            if (rightOperand != null && rightOperand.IsLink && rightOperand.Link is ScreenParameterExpressionLink)
            {
                nullChecks += "{1} && ";
            }

            var filterExpression = GetOperatorValue(op);

            return nullChecks + "{{ " + ResolveLeftOperandPlaceHolder(leftOperand) + ", operator: \"" + filterExpression + "\", value: {1} }}";
        }

        private static string ResolveLeftOperandPlaceHolder(ExpressionOperand operand)
        {
            if (!operand.IsLink)
            {
                return "{0}";
            }
            return operand.Link.Type == ExpressionLinkType.Field ? "field: \"{0}\"" : "operand: {0}";
        }

        private static string GetOperatorValue(FilterOperator op)
        {
            string opr;

            switch (op)
            {
                case FilterOperator.IsEqualTo:
                    opr = "eq";
                    break;

                case FilterOperator.IsNotEqualTo:
                    opr = "ne";
                    break;

                case FilterOperator.IsLessThan:
                    opr = "lt";
                    break;

                case FilterOperator.IsLessThanOrEqualTo:
                    opr = "le";
                    break;

                case FilterOperator.IsGreaterThan:
                    opr = "gt";
                    break;

                case FilterOperator.IsGreaterThanOrEqualTo:
                    opr = "ge";
                    break;

                case FilterOperator.StartsWith:
                    opr = "startswith";
                    break;

                case FilterOperator.EndsWith:
                    opr = "endswith";
                    break;

                case FilterOperator.Contains:
                    opr = "contains";
                    break;

                case FilterOperator.DoesNotContain:
                    opr = "not contains";
                    break;

                case FilterOperator.IsContainedIn:
                    opr = "substringof";
                    break;

                case FilterOperator.IsNotContainedIn:
                    opr = "not substringof";
                    break;

                case FilterOperator.IsNull:
                case FilterOperator.IsNotNull:
                case FilterOperator.IsEmpty:
                case FilterOperator.IsNotEmpty:
                    throw new ArgumentOutOfRangeException(nameof(op));

                default:
                    throw new ArgumentOutOfRangeException(nameof(op));
            }
            return opr;
        }

        protected override string ResolveSetOperator(FilterCompositionLogicalOperator op)
        {
            string str;
            switch (op)
            {
                case FilterCompositionLogicalOperator.And:
                    str = "and";
                    break;

                case FilterCompositionLogicalOperator.Or:
                    str = "or";
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(op));
            }
            return str;
        }
    }
}
