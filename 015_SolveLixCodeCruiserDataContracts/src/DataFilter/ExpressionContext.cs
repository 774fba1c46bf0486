/*
 * Turns a filter tree into expression text for some target language, and subclasses supply the
 * operator, constant and set-separator syntax. For each Filter it resolves the member through the
 * left handler into an operand and looks up the member's data type. It renders the right side
 * either as a constant or, for '@'-prefixed members, as a link resolved through the right handler,
 * then fills the subclass's operation format string with both results. Sets join their rendered
 * children. Each resolved member and right-hand link is recorded once per context instance, so the
 * used lists grow across all calls on that instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts;
using ExpressionHandler = System.Func<string, SolveLix.CodeCruiser.Data.Contracts.Expressions.ExpressionLink>;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public abstract class ExpressionContext
    {
        /// <summary>
        /// A member starting with this character marks a filter whose Value names a right-hand link
        /// instead of holding a constant.
        /// </summary>
        public const char LinkMemberPrefix = '@';
        public const bool CaseSensitiveDefault = false;

        private readonly ExpressionHandler _leftHandler;
        private readonly ExpressionHandler _rightOperandLinkHandler;
        
        /// <summary>
        /// Returns the text placed between two rendered children of a set; it is concatenated
        /// without added spaces, so any spacing must be part of the returned text.
        /// </summary>
        protected abstract String ResolveSetOperator(FilterCompositionLogicalOperator op);
        /// <summary>
        /// Renders a non-link right-hand value for the member's data type, given whether the type
        /// supports case sensitivity and whether the filter asked for it.
        /// </summary>
        protected abstract ExpressionOperand HandleConstValue(DataTypeDescriptor descriptor,IDataTypeManager typesManager,Object value,bool isSupportCaseSensitivity, bool isCaseSensitive);
        /// <summary>
        /// Returns a format string in which {0} is replaced by the left operand text and {1} by the
        /// right operand text, or by an empty string when there is no right operand.
        /// </summary>
        protected abstract String ResolveOperation(FilterOperator op,bool supportsCaseSensitivity, bool isCaseSensitive, ExpressionOperand leftOperand, ExpressionOperand rightOperand);

        public static bool IsLink(String member)
        {
            // Null and empty members are never links.
            return !String.IsNullOrEmpty(member) && (member[0] == LinkMemberPrefix);
        }
        public static bool IsLink(Filter filter)
        {
            return ExpressionContext.IsLink(filter.Member);
        }
        public static String ResolveLinkMemberName(String member)
        {
            // TrimStart removes every leading prefix character, so "@@a" and "@a" both give "a";
            // MakeLink adds exactly one back.
            return member.TrimStart(LinkMemberPrefix);
        }
        public static String MakeLink(String filterValue)
        {
            return LinkMemberPrefix + filterValue;
        }

        protected ExpressionContext(ExpressionHandler leftHandler,ExpressionHandler rightLinkHandler = null)
        {
            // The left handler has no fallback; ToExpression invokes it for every filter, so it
            // must be set.
            this._leftHandler = leftHandler;
            // When no right handler is given, right-hand link names are resolved by Links.Default.
            this._rightOperandLinkHandler = rightLinkHandler ?? Links.Default;
        }
        
        /// <summary>
        /// Filled by HandleMember and HandleValue; the Contains check keeps each link once, by the
        /// link's equality.
        /// </summary>
        private readonly List<ExpressionLink> _usedMembers = new List<ExpressionLink>();
        private readonly List<ExpressionLink> _usedLinks = new List<ExpressionLink>();

        protected internal virtual String ToExpression(Filter filter, IDataTypeManager typesManager)
        {
            // A '@' prefix only says the right side is a link; the left side is always looked up
            // without the prefix.
            bool isLink = ExpressionContext.IsLink(filter);
            var memberName = isLink ?
                ResolveLinkMemberName(filter.Member) : filter.Member;
            
            // HandleMember receives null when the handler does not know the name, and then
            // produces an operand with no link.
            var leftOperand = HandleMember(
                memberName, this._leftHandler(memberName)
            );
            
            // Only typed links carry a data type; any other link has to render itself.
            var memberLink = leftOperand.Link as TypedExpressionLink;

            if (memberLink == null)
            {
                // With no link at all (unknown member) this yields null rather than the error
                // text, and a non-typed link that does not implement ISelfExpressionBuilder makes
                // the cast throw.
                return ((ISelfExpressionBuilder)leftOperand.Link)
                    ?.BuildExpression(leftOperand.Link, filter.Operator, value: filter.Value);
            }
            
            var typeDescriptor = typesManager.GetDataTypeDescriptor(memberLink);

            if (typeDescriptor == null)
            {
                string diagnostics = BuildTypedLinkDiagnostics(memberName, memberLink);
                throw new InvalidOperationException(
                    $"Cannot resolve data type for filter member '{memberName}'. " +
                    $"Typed link: {memberLink.GetType().Name}, filter operator: {filter.Operator}. " +
                    $"{diagnostics} " +
                    "For query fields this usually means PathDataQueryProperty.Path was not restored (missing or invalid \"$path\").");
            }

            // This is whether the member's type supports case sensitivity at all, not whether the
            // filter requested it.
            var isCaseSensitiveValue = Types.DataTypeManagerExtensions.IsSupportCaseSensitivity(typeDescriptor.Type);
            // A null IsCaseSensitive counts as case-insensitive.
            var isCaseSensitivity = filter.IsCaseSensitive == true;

            var rightOperand = default(ExpressionOperand);
            // Unary operators have no right side, so rightOperand stays null and {1} is filled
            // with an empty string.
            if (!filter.Operator.IsUnaryOperator())
            {
                rightOperand = HandleValue(
                    typeDescriptor,
                    typesManager,
                    filter.Value,
                    isLink,
                    isCaseSensitiveValue,
                    isCaseSensitivity
                );
            }
            
            String operation = ResolveOperation(
                filter.Operator,
                isCaseSensitiveValue,
                isCaseSensitivity,
                leftOperand,
                rightOperand
            );

            // Example: an operation "{0} == {1}" with left "x.Name" and right "'a'" gives "x.Name
            // == 'a'"; Trim strips surrounding whitespace, such as a space left before an empty
            // {1}.
            return String.Format(operation, leftOperand.Result, rightOperand!=null ? rightOperand.Result : String.Empty).Trim();
        }

        /// <summary>
        /// Returns extra detail only for field links, for the error message above; values are read
        /// by reflection, and missing properties produce placeholder text instead of exceptions.
        /// </summary>
        private static string BuildTypedLinkDiagnostics(string member, TypedExpressionLink typedLink)
        {
            if (typedLink is not FieldExpressionLink fieldLink)
            {
                return string.Empty;
            }

            int? memberIndex = TryParseFieldIndex(member);
            var linkedField = fieldLink.Field;
            var ownerName = TryResolveOwnerName(linkedField);
            var resolvedFieldName = (linkedField as INamedObject)?.Name ?? "(null)";
            var propertyType = linkedField?.GetType().FullName ?? "(null)";
            var path = TryResolvePath(linkedField);

            return $"Diagnostics: query='{ownerName}', memberIndex={(memberIndex?.ToString() ?? "(n/a)")}, resolvedField='{resolvedFieldName}', propertyType='{propertyType}', path='{path}'.";
        }

        private static int? TryParseFieldIndex(string member)
        {
            if (string.IsNullOrWhiteSpace(member))
            {
                return null;
            }

            if (!member.StartsWith("$fields[", StringComparison.Ordinal) || !member.EndsWith("]", StringComparison.Ordinal))
            {
                return null;
            }

            // For "$fields[12]" the inner text starts after the 8-character prefix and drops the
            // closing bracket, giving "12" and index 12; non-numeric content such as "$fields[x]"
            // gives null.
            var innerValue = member.Substring("$fields[".Length, member.Length - "$fields[".Length - 1);
            return int.TryParse(innerValue, out var idx) ? idx : null;
        }

        private static string TryResolveOwnerName(object field)
        {
            if (field == null)
            {
                return "(unknown)";
            }

            // Candidate owner properties are tried in this order; the first whose value has a
            // non-blank string Name wins.
            string[] ownerNames = new[] { "Query", "DataQuery", "DataSource", "Owner", "Parent", "Source" };
            foreach (var ownerName in ownerNames)
            {
                try
                {
                    // Exceptions from reflection or property getters are swallowed per candidate,
                    // so a failing candidate just moves on to the next.
                    var owner = field.GetType().GetProperty(ownerName)?.GetValue(field);
                    if (owner == null)
                    {
                        continue;
                    }

                    var nameValue = owner.GetType().GetProperty("Name")?.GetValue(owner) as string;
                    if (!string.IsNullOrWhiteSpace(nameValue))
                    {
                        return nameValue;
                    }
                }
                catch
                {
                    // ignore diagnostics retrieval failures
                }
            }

            return "(unknown)";
        }

        private static string TryResolvePath(object field)
        {
            if (field == null)
            {
                return "(n/a)";
            }

            try
            {
                // A non-blank FullPath wins; otherwise the Path property is tried.
                var fullPath = field.GetType().GetProperty("FullPath")?.GetValue(field)?.ToString();
                if (!string.IsNullOrWhiteSpace(fullPath))
                {
                    return fullPath;
                }
            }
            catch
            {
                // ignore diagnostics retrieval failures
            }

            try
            {
                var pathObject = field.GetType().GetProperty("Path")?.GetValue(field);
                if (pathObject == null)
                {
                    // A Path property that is absent or null is reported as "(null)".
                    return "(null)";
                }

                // Prefers the result of a parameterless GetPath method, then the path object's
                // ToString; any exception in this stage yields "(n/a)".
                var pathString = pathObject.GetType().GetMethod("GetPath", Type.EmptyTypes)?.Invoke(pathObject, null) as string;
                if (!string.IsNullOrWhiteSpace(pathString))
                {
                    return pathString;
                }

                return pathObject.ToString() ?? "(n/a)";
            }
            catch
            {
                return "(n/a)";
            }
        }

        protected internal virtual String ToExpression(FilterSet set, IDataTypeManager typesManager)
        {
            // With one child no parentheses are added; with two or more the joined text is wrapped
            // once, e.g. children A, B, C and a separator " AND " give "(A AND B AND C)".
            var count = set.Filters.Count;
            switch (count)
            {
                case 0:
                    return String.Empty;
                case 1:
                    // Each child renders through its own ToExpression, which for a Filter calls
                    // back into this context.
                    return set.Filters[0].ToExpression(this, typesManager);
                default:
                    var result = set   
                        .Filters
                        .Select(f=> f.ToExpression(this,typesManager))
                        .Aggregate  (    
                            (f1,f2) => f1+this.ResolveSetOperator(set.Operator)+f2
                        );
                
                    return "("+result+")";
            }
        }

        private ExpressionOperand HandleMember(String member, ExpressionLink memberLink)
        {
            if (memberLink == null)
            {
                // An unknown member becomes an operand with this error marker as its text and no
                // link, so it is not recorded as used.
                return new ExpressionOperand(member, "#error unknown " + member + "#");
            }
            if (!_usedMembers.Contains(memberLink))
            {
                _usedMembers.Add(memberLink);
            }
            return new ExpressionOperand(member, this.HandleMemberName(memberLink),memberLink);
        }

        private ExpressionOperand HandleValue(DataTypeDescriptor descriptor, IDataTypeManager typesManager, Object value, bool isLink,bool isSupportCaseSensitivity,bool isCaseSensitive)
        {
            ExpressionOperand result;

            if (isLink)
            {
                // For link filters Value holds the right-hand link name, so it must be non-null
                // here.
                var link = this._rightOperandLinkHandler(value.ToString());
                if (link == null)
                {
                    // This error operand is returned directly and does not pass through
                    // HandleValueResult.
                    return new ExpressionOperand(value, String.Format("#error unknown right operand link '{0}' #", value));
                }
                if (!_usedLinks.Contains(link))
                {
                    _usedLinks.Add(link);
                }
                result = new ExpressionOperand(value, link.Result, link);
            }
            else
            {
                result = this.HandleConstValue(descriptor, typesManager, value, isSupportCaseSensitivity, isCaseSensitive);
            }
            // Subclasses can replace the final right operand here, for both links and constants.
            return HandleValueResult(result);
        }


        /// <summary>
        /// 
        /// link.result is raw value, if the string is expected, it should be wrapped, depending to target language
        /// e.g.
        /// FieldExpressionLink result is the field path "type.field.xxx". Used boy C#, JScript, ...
        /// but JScript(OData v.3) uses $itc.property pseudo variable for the first level properties e.g "property.value.xxx"
        ///
        /// some others e.g with ( vType,value ) call setFilterValue and composing filter as
        /// (parameter) => getProperty(parameter,vType.typeCased).value ==  value
        /// 
        /// </summary>
        /// <returns>name, derived from link</returns>
        protected virtual String HandleMemberName(ExpressionLink link)
        {
            // By default the link's own result text is used unchanged as the left operand.
            return link.Result;
        }
        /// <summary>
        /// 
        ///  return 
        ///   new ExpressionOperand(operand.RawValue, "$value", operand.Link);
        /// for Jscript 
        /// </summary>
        /// <returns>definitive right operand instance</returns>
        protected virtual ExpressionOperand HandleValueResult(ExpressionOperand operand)
        {
            return operand;
        }

        public IReadOnlyCollection<ExpressionLink> GetUsedMembers()
        {
            // Returns a copy, so later rendering on this context does not change an array already
            // handed out.
            return _usedMembers.ToArray();
        }
        public IReadOnlyCollection<ExpressionLink> GetUsedLinks()
        {
            return _usedLinks.ToArray();
        }
    }
}
