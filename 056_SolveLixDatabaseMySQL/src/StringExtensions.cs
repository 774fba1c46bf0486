/*
 * Maps the referential action text read from the relation query to MySQLRelationActionType.
 */
namespace SolveLix.Database.MySQL
{
    using System;

    using MySQL.Objects;

    internal static class StringExtensions
    {
        public static MySQLRelationActionType ToMySQLRelationActionType(this string value)
        {
            // Matching is exact and case-sensitive, so "cascade", " CASCADE" or null falls through
            // to the throw.
            switch (value)
            {
                case "NO ACTION":
                    return MySQLRelationActionType.NoAction;
                case "CASCADE":
                    return MySQLRelationActionType.Cascade;
                case "SET NULL":
                    return MySQLRelationActionType.SetNull;
                case "SET DEFAULT":
                    return MySQLRelationActionType.SetDefault;
                case "RESTRICT":
                    return MySQLRelationActionType.Restrict;
            }

            // The rejected text is passed to the exception as the message argument.
            throw new ArgumentOutOfRangeException(nameof(value), value);
        }
    }
}
