/*
 * Maps single-letter referential action codes from relation rows to relation action types for the
 * load manager.
 */
using System;

namespace SolveLix.Database.PostgreSQL {

  internal static class StringExtensions {

    /// <summary>
    /// Matching is exact and case-sensitive: "a" gives NoAction, "c" Cascade, "n" SetNull, "d"
    /// SetDefault and "r" Restrict.
    /// </summary>
    public static Objects.PostgreSQLRelationActionType ToPostgreSQLRelationActionType(this string value) {
      switch (value) {
        case "a":
          return Objects.PostgreSQLRelationActionType.NoAction;

        case "c":
          return Objects.PostgreSQLRelationActionType.Cascade;

        case "n":
          return Objects.PostgreSQLRelationActionType.SetNull;

        case "d":
          return Objects.PostgreSQLRelationActionType.SetDefault;

        case "r":
          return Objects.PostgreSQLRelationActionType.Restrict;

        // Any other value, including null or an upper-case letter, throws with the value as the
        // actual value.
        default:
          throw new ArgumentOutOfRangeException(nameof(value), value);
      }
    }

  }

}
