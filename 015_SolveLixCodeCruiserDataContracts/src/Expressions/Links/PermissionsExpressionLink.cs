/*
 * Carries a permission set as a link that builds its own expression. A comma-separated Guid list,
 * given as the filter value, is parsed into Permission objects, and a caller-supplied function
 * turns that array into expression text. Without that function the link still exists, but
 * BuildExpression throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
    public sealed class PermissionsExpressionLink : ExpressionLink, ISelfExpressionBuilder
    {
        private readonly Func<Permission[], string> _getVarFunc;

        /// <summary>
        /// Each entry is compared with permission Guids in "N" form, and unmatched entries stay as
        /// null elements, so the array length equals the entry count. An empty value or no
        /// available permissions yields null.
        /// </summary>
        public static Permission[] Parse(string value, IReadOnlyCollection<Permission> avaliablePermissions)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            if (avaliablePermissions == null || avaliablePermissions.Count == 0)
                return null;

            return value.Split(',').Select(v => avaliablePermissions.FirstOrDefault(item => item.Guid.ToString("N") == v)).ToArray();
        }

        public PermissionsExpressionLink(string filterValue, string result, IReadOnlyCollection<Permission> permissions, Func<Permission[], string> getVarFunc = null)
            : base(filterValue, result)
        {
            _getVarFunc = getVarFunc;
            Permissions = permissions;
        }

        public override ExpressionLinkType Type
        {
            get { return ExpressionLinkType.Permissions; }
        }

        public IReadOnlyCollection<Permission> Permissions { get; private set; }

        /// <summary>
        /// member and operator are not used. value must be a string or the cast throws, and a null
        /// value reaches _getVarFunc as a null array.
        /// </summary>
        public string BuildExpression(ExpressionLink member, FilterOperator @operator, object value)
        {
            if (_getVarFunc == null)
                throw new NotSupportedException("Initialize getVarFunc first");

            var permArray = Parse((string)value, Permissions);

            return _getVarFunc(permArray);
        }
    }
}
