// Stand-in for Microsoft.OData.Client.DataServiceQuery<T> (the library is not served on NuGet): a LINQ query
// over an entity set. The leading Where/OrderBy/ThenBy/Take/First calls become $filter/$orderby/$top of the
// request; whatever follows the first call that cannot be translated runs in memory on the fetched entities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.OData.Client
{
    /// <summary>
    /// ToString is not overridden, so it gives the type name rather than the request URI that the
    /// library's DataServiceQuery returns.
    /// </summary>
    public class DataServiceQuery<TElement> : IOrderedQueryable<TElement>
    {
        private readonly DataServiceQueryProvider _provider;

        internal DataServiceQuery(DataServiceQueryProvider provider, Expression expression = null)
        {
            _provider = provider;
            Expression = expression ?? Expression.Constant(this);
        }

        public Type ElementType => typeof(TElement);
        public Expression Expression { get; }
        public IQueryProvider Provider => _provider;

        /// <summary>
        /// Returns a new query that sends "name=value" with the request.
        /// </summary>
        public DataServiceQuery<TElement> AddQueryOption(string name, object value)
        {
            return new DataServiceQuery<TElement>(_provider.WithOption(name, Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return _provider.Execute<IEnumerable<TElement>>(Expression).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal sealed class DataServiceQueryProvider : IQueryProvider
    {
        private readonly Func<string, IEnumerable> _fetch;
        private readonly string _entitySetName;
        private readonly IReadOnlyList<string> _options;

        /// <param name="fetch">Gets the entities of a request URI relative to the service root.</param>
        public DataServiceQueryProvider(Func<string, IEnumerable> fetch, string entitySetName, IReadOnlyList<string> options = null)
        {
            _fetch = fetch;
            _entitySetName = entitySetName;
            _options = options ?? Array.Empty<string>();
        }

        public DataServiceQueryProvider WithOption(string name, string value)
        {
            return new DataServiceQueryProvider(_fetch, _entitySetName, _options.Append(name + "=" + Uri.EscapeDataString(value)).ToList());
        }

        public IQueryable CreateQuery(Expression expression)
        {
            var elementType = expression.Type.GetInterfaces().Append(expression.Type)
                .First(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(DataServiceQuery<>).MakeGenericType(elementType),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this, expression }, null);
        }

        public IQueryable<T> CreateQuery<T>(Expression expression)
        {
            return new DataServiceQuery<T>(this, expression);
        }

        public object Execute(Expression expression)
        {
            var uri = Translate(expression, out var calls, out var translated);
            var entities = _fetch(uri);

            // A trailing First/FirstOrDefault was sent as $top=1 only; it still picks the result here.
            var start = translated > 0 && IsFirst(calls[translated - 1]) ? translated - 1 : translated;
            if (start == calls.Count) return entities;

            // The calls after the translated prefix are rebuilt over LINQ to Objects on the
            // fetched entities, whereas the library throws NotSupportedException when it cannot
            // translate part of a query.
            var local = entities.AsQueryable();
            Expression rest = Expression.Constant(local, calls[start].Method.GetParameters()[0].ParameterType);
            for (var i = start; i < calls.Count; i++)
            {
                rest = calls[i].Update(null, calls[i].Arguments.Skip(1).Prepend(rest));
            }

            return typeof(IQueryable).IsAssignableFrom(rest.Type) ? local.Provider.CreateQuery(rest) : local.Provider.Execute(rest);
        }

        public T Execute<T>(Expression expression)
        {
            return (T)Execute(expression);
        }

        /// <summary>
        /// Builds the request URI from the leading translatable calls; <paramref name="translated"/> tells how
        /// many of <paramref name="calls"/> it covers.
        /// </summary>
        private string Translate(Expression expression, out List<MethodCallExpression> calls, out int translated)
        {
            calls = new List<MethodCallExpression>();
            for (var e = expression; e is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable); e = call.Arguments[0])
            {
                calls.Insert(0, call);
            }

            translated = calls.Count;
            var uri = Build(calls, ref translated);
            if (translated < calls.Count && calls[translated].Method.Name.StartsWith("ThenBy", StringComparison.Ordinal))
            {
                // An ordering that cannot be finished on the server is done wholly in memory.
                translated = Math.Max(0, calls.FindLastIndex(translated, c => c.Method.Name.StartsWith("OrderBy", StringComparison.Ordinal)));
                uri = Build(calls, ref translated);
            }

            return uri;
        }

        private string Build(List<MethodCallExpression> calls, ref int count)
        {
            var filters = new List<string>();
            var orderBy = new List<string>();
            int? top = null;
            var translated = 0;
            while (translated < count && TryTranslate(calls[translated], filters, orderBy, ref top))
            {
                translated++;
            }

            count = translated;
            var options = _options.ToList();
            if (filters.Count > 0) options.Add("$filter=" + Uri.EscapeDataString(string.Join(" and ", filters)));
            if (orderBy.Count > 0) options.Add("$orderby=" + Uri.EscapeDataString(string.Join(",", orderBy)));
            if (top != null) options.Add("$top=" + top.Value.ToString(CultureInfo.InvariantCulture));
            return options.Count == 0 ? _entitySetName : _entitySetName + "?" + string.Join("&", options);
        }

        private static bool IsFirst(MethodCallExpression call)
        {
            return call.Method.Name is nameof(Queryable.First) or nameof(Queryable.FirstOrDefault);
        }

        private static bool TryTranslate(MethodCallExpression call, List<string> filters, List<string> orderBy, ref int? top)
        {
            try
            {
                var lambda = call.Arguments.Count > 1 ? StripQuotes(call.Arguments[1]) as LambdaExpression : null;
                switch (call.Method.Name)
                {
                    case nameof(Queryable.Where) when top == null && lambda?.Parameters.Count == 1:
                        filters.Add(new FilterWriter(lambda.Parameters[0]).Condition(lambda.Body));
                        return true;
                    case nameof(Queryable.OrderBy) or nameof(Queryable.OrderByDescending) or nameof(Queryable.ThenBy) or nameof(Queryable.ThenByDescending) when top == null && lambda != null:
                        if (call.Method.Name.StartsWith("OrderBy", StringComparison.Ordinal)) orderBy.Clear();
                        orderBy.Add(new FilterWriter(lambda.Parameters[0]).Path(lambda.Body) + (call.Method.Name.EndsWith("Descending", StringComparison.Ordinal) ? " desc" : string.Empty));
                        return true;
                    case nameof(Queryable.Take):
                        var count = (int)FilterWriter.Evaluate(call.Arguments[1]);
                        top = Math.Min(top ?? count, count);
                        return true;
                    case nameof(Queryable.First) or nameof(Queryable.FirstOrDefault) when call.Arguments.Count <= 2 && (call.Arguments.Count == 1 || top == null):
                        if (lambda != null) filters.Add(new FilterWriter(lambda.Parameters[0]).Condition(lambda.Body));
                        top = Math.Min(top ?? 1, 1);
                        return true;
                    // Skip, Select and any other operator end the translated prefix here and run
                    // in memory, though the library sends Skip as $skip and Select as $select.
                    default:
                        return false;
                }
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        private static Expression StripQuotes(Expression expression)
        {
            return expression is UnaryExpression { NodeType: ExpressionType.Quote } quote ? quote.Operand : expression;
        }
    }

    /// <summary>
    /// Writes a lambda body over one entity parameter as an OData $filter/$orderby expression; throws
    /// NotSupportedException for anything else.
    /// </summary>
    internal sealed class FilterWriter
    {
        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            [ExpressionType.AndAlso] = "and",
            [ExpressionType.OrElse] = "or",
            [ExpressionType.Equal] = "eq",
            [ExpressionType.NotEqual] = "ne",
            [ExpressionType.GreaterThan] = "gt",
            [ExpressionType.GreaterThanOrEqual] = "ge",
            [ExpressionType.LessThan] = "lt",
            [ExpressionType.LessThanOrEqual] = "le"
        };

        private readonly ParameterExpression _parameter;

        public FilterWriter(ParameterExpression parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// A boolean expression; a boolean property alone is written as "Property eq true".
        /// </summary>
        public string Condition(Expression expression)
        {
            return IsPath(expression) ? Path(expression) + " eq true" : Value(expression);
        }

        public string Path(Expression expression)
        {
            expression = StripConvert(expression);
            if (expression == _parameter) return null;
            if (expression is MemberExpression { Member: PropertyInfo or FieldInfo } member && IsPath(member))
            {
                var parent = Path(member.Expression);
                return parent == null ? member.Member.Name : parent + "/" + member.Member.Name;
            }

            throw new NotSupportedException();
        }

        private string Value(Expression expression)
        {
            switch (expression)
            {
                case BinaryExpression binary when Operators.TryGetValue(binary.NodeType, out var op):
                    var logical = binary.NodeType is ExpressionType.AndAlso or ExpressionType.OrElse;
                    return "(" + (logical ? Condition(binary.Left) : Value(binary.Left)) + " " + op + " " + (logical ? Condition(binary.Right) : Value(binary.Right)) + ")";
                case UnaryExpression { NodeType: ExpressionType.Not } not when not.Type == typeof(bool):
                    return "not (" + Condition(not.Operand) + ")";
                case var _ when IsPath(expression):
                    return Path(expression);
                case var _ when !Uses(expression):
                    return Literal(Evaluate(expression));
                // A method call that reads the entity, such as string Contains or StartsWith,
                // lands here and so runs in memory, while the library writes such calls as the
                // OData contains and startswith functions.
                default:
                    throw new NotSupportedException();
            }
        }

        private bool IsPath(Expression expression)
        {
            expression = StripConvert(expression);
            // Only entity and complex-type members continue a path: Name.Length or DueDate.Year are not one.
            return expression == _parameter || expression is MemberExpression { Member: PropertyInfo or FieldInfo, Expression: { } parent } && IsPath(parent)
                && (parent == _parameter || !parent.Type.IsValueType && parent.Type != typeof(string));
        }

        private bool Uses(Expression expression)
        {
            var finder = new ParameterFinder(_parameter);
            finder.Visit(expression);
            return finder.Found;
        }

        /// <summary>
        /// Drops conversions between numeric and nullable types; an enum comparison stays untranslated.
        /// </summary>
        private static Expression StripConvert(Expression expression)
        {
            while (expression is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } convert)
            {
                // Enum comparisons are refused here and so run in memory, whereas the library
                // writes enum members as OData enum literals in the filter.
                if ((Nullable.GetUnderlyingType(convert.Operand.Type) ?? convert.Operand.Type).IsEnum) throw new NotSupportedException();
                expression = convert.Operand;
            }

            return expression;
        }

        public static object Evaluate(Expression expression)
        {
            return expression is ConstantExpression constant
                ? constant.Value
                : Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string text:
                    return "'" + text.Replace("'", "''") + "'";
                case bool flag:
                    return flag ? "true" : "false";
                case DateTime dateTime:
                    return Literal(new DateTimeOffset(dateTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dateTime, DateTimeKind.Utc) : dateTime));
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
                case Guid guid:
                    return guid.ToString();
                case Enum:
                    throw new NotSupportedException();
                case IConvertible number when number.GetTypeCode() is >= TypeCode.SByte and <= TypeCode.Decimal:
                    return number.ToString(CultureInfo.InvariantCulture);
                default:
                    throw new NotSupportedException();
            }
        }

        private sealed class ParameterFinder : ExpressionVisitor
        {
            private readonly ParameterExpression _parameter;

            public ParameterFinder(ParameterExpression parameter)
            {
                _parameter = parameter;
            }

            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= node == _parameter;
                return node;
            }
        }
    }
}
