/*
 * Converts raw filter values into arrays of GlobalPermission and turns permissions back into
 * comma-separated index strings. Parse reads a string, a JsonElement or a string collection as
 * tokens and matches each token against Permissions by unique index. PackValue and PackValueStr go
 * the other way. BuildExpression parses a value with the default search type and passes the
 * resulting array to the delegate given at construction.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class PermissionsExpressionLink : ExpressionLink, ISelfExpressionBuilder
    {
        /// <summary>
        /// Public so that callers can split packed strings with the same separator that
        /// PackValueStr joins with.
        /// </summary>
        public static readonly char[] SeparatorArr = new [] { ',' };
        private const string Separator = ",";

        /// <summary>
        /// Optional; when null, BuildExpression throws instead of building an expression.
        /// </summary>
        private readonly Func<GlobalPermission[], string > _getVarFunc;

        /// <summary>
        /// Returns null when Permissions is null or empty, and when the input is null or an empty
        /// string. Otherwise each token is matched by exact string equality on
        /// GetUniqueIndex(searchType). A token with no match gives a null entry at the same
        /// position, and duplicate tokens stay duplicated.
        /// </summary>
        public GlobalPermission[] Parse(object rawValue, UniqueIndexType searchType = UniqueIndexType.UniqueName)
        {
            if (Permissions == null || Permissions.Count == 0 )
                return null;
        
            IEnumerable<string> permissionValues;

            switch (rawValue)
            {
                case null:
                    return null;
                case string rawStr when rawStr == string.Empty:
                    return null;
                case string permissionStr:
                    permissionValues = ParsePermissionStr(permissionStr);
                    break;
                // A JSON array is deserialized as a list of strings and its items are not trimmed.
                // A JSON string is split like a plain string, and any other JSON kind throws.
                case JsonElement element:
                    switch (element.ValueKind)
                    {
                        case JsonValueKind.Array:
                            permissionValues =JsonSerializer.Deserialize<List<string>>(element.GetRawText());
                            break;
                        case JsonValueKind.String:
                            permissionValues =ParsePermissionStr(element.GetString());
                            break;
                        default:
                            throw new JsonException($"Unexpected JSON value '{rawValue}'");
                    }
                    break;
                // Taken as is, with no splitting or trimming.
                case IReadOnlyCollection<string> permissions:
                    permissionValues =permissions;
                    break;
                default:
                    throw new FormatException("Invalid permission format.");
            }

            return  permissionValues
                .Select(v => Permissions.FirstOrDefault(item=> item.GetUniqueIndex(searchType) ==v))
                .ToArray();
        }
  
        /// <summary>
        /// Packed and parsed forms match only while the index values themselves contain no comma.
        /// </summary>
        public    static string PackValueStr(IEnumerable<GlobalPermission> permissions ,UniqueIndexType uniqueIndexType= UniqueIndexType.UniqueName)     
            => string.Join($"{Separator}",PackValue(permissions, uniqueIndexType));


        /// <summary>
        /// The result is lazy, so GetUniqueIndex runs only when the caller enumerates it.
        /// </summary>
        public    static IEnumerable<string>  PackValue(IEnumerable<GlobalPermission> permissions,UniqueIndexType uniqueIndexType= UniqueIndexType.UniqueName)       {

            return permissions.Select(p=> p.GetUniqueIndex(uniqueIndexType));

        }
  

        public PermissionsExpressionLink(string filterValue, string result,
            IReadOnlyCollection<GlobalPermission> permissions,
            Func<Permission[],string> getVarFunc =null) : base(filterValue, result)
        {
            _getVarFunc = getVarFunc;
            Permissions = permissions;
        }

        public override ExpressionLinkType Type => ExpressionLinkType.Permissions;

        public IReadOnlyCollection<GlobalPermission> Permissions { get; }

        /// <summary>
        /// Empty entries are removed before trimming, so whitespace-only tokens survive as empty
        /// strings: ",A, ,B" splits to "A", " ", "B" and trims to "A", "", "B".
        /// </summary>
        private static List<string> ParsePermissionStr(string value)
         => value.Split(SeparatorArr, StringSplitOptions.RemoveEmptyEntries).Select(v =>v.Trim()).ToList();

        public string BuildExpression(ExpressionLink member, FilterOperator @operator, object value)
        {
            if (_getVarFunc == null)
            {
               throw new NotSupportedException("Initialize getVarFunc first");
            }
            // Always searches by UniqueName, the default of Parse.
            var v = Parse(value);
            return  _getVarFunc(v);
        }
    }
}
