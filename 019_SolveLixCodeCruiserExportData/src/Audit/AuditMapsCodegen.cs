using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Audit;

/// <summary>
/// Emits the schema-derived audit code for the generated Data Service: for every
/// entity the fields flagged for audit and eligible (<see cref="AuditEligibility"/>)
/// and the record title (its display name, or its name when that is empty); for
/// every child entity listed in an entity's audit children the foreign-key rollup
/// target resolved from its <see cref="RelationType.OneToMany"/> relation; and for
/// those child entities keyed by a single supported type the parsing of the stored
/// <c>RecordId</c> used to look up their values.
/// <para>
/// The static maps drive the audit reader and change log; the persistence class
/// writes and queries the <c>SysAuditLog</c> rows through
/// <c>IApiDbContext.GetSet&lt;SysAuditLog&gt;()</c> using the generated
/// <c>SysAuditLog</c> data object &mdash; never literal SQL.
/// </para>
/// </summary>
public static class AuditMapsCodegen
{
   /// <summary>
   /// Emits the maps and persistence sources under the data service's
   /// <c>WebAPI.DataAccess.ChangeTracking</c> namespace. A module without a
   /// <c>SysAuditLog</c> entity gets an inert persistence class, so every
   /// product module compiles regardless of its audit configuration.
   /// </summary>
   public static IEnumerable<McpDeferredCsExport> Emit(Module module)
   {
      string ns = $"{module.NamespacePrefix}.WebAPI.DataAccess.ChangeTracking";
      string dataObjectsNs = $"{module.NamespacePrefix}.WebAPI.Contracts.DataObjects";

      Snapshot snapshot = BuildSnapshot(module);
      yield return new McpDeferredCsExport("AuditMaps.generated", () => BuildMaps(ns, snapshot));
      yield return new McpDeferredCsExport(
         "AuditPersistence.generated",
         () => BuildPersistence(ns, dataObjectsNs, snapshot));
   }

   private static Snapshot BuildSnapshot(Module module)
   {
      DataObject? sysAuditLog = SysAuditLogFactory.Find(module);

      var snapshot = new Snapshot
      {
         HasSysAuditLog = sysAuditLog != null,
         OperationClrType = OperationClrTypeOf(sysAuditLog),
         OperationIsNullable = IsAuditValueTypeNullable(sysAuditLog, "Operation"),
         ChangedAtUtcIsNullable =
            IsAuditValueTypeNullable(sysAuditLog, "ChangedAtUtc"),
         ChangeSetIdIsNullable =
            IsAuditValueTypeNullable(sysAuditLog, "ChangeSetId"),
      };

      var titlesByEntity = new Dictionary<string, string>(StringComparer.Ordinal);

      foreach (DataObject entity in module.DataObjects.OrderBy(item => item.Name, StringComparer.Ordinal))
      {
         if (string.Equals(entity.Name, "SysAuditLog", StringComparison.OrdinalIgnoreCase))
         {
            continue;
         }

         titlesByEntity[entity.Name] = string.IsNullOrWhiteSpace(entity.DisplayName)
            ? entity.Name
            : entity.DisplayName;

         PlainDataObjectProperty[] fields = entity.GetPlainProperties()
            .Where(item => item.Audit && AuditEligibility.IsEligible(item))
            .OrderBy(item => item.Name, StringComparer.Ordinal)
            .ToArray();
         if (fields.Length > 0)
         {
            snapshot.Fields.Add(new FieldMap
            {
               EntityName = entity.Name,
               FieldNames = fields.Select(item => item.Name).ToArray(),
               FieldTitles = fields
                  .Select(item => (item.Name,
                     string.IsNullOrWhiteSpace(item.DisplayName) ? item.Name : item.DisplayName))
                  .ToArray(),
            });
         }

         if (entity.AuditChildren is { Count: > 0 })
         {
            foreach (string childName in entity.AuditChildren.Distinct(StringComparer.Ordinal)
               .OrderBy(item => item, StringComparer.Ordinal))
            {
               DataObject? child = module.DataObjects.FirstOrDefault(
                  item => string.Equals(item.Name, childName, StringComparison.Ordinal));
               if (child == null)
               {
                  continue;
               }

               Relation? relation = child.Relations.FirstOrDefault(
                  item => item.Type == RelationType.OneToMany
                     && item.ParentEntity != null
                     && string.Equals(item.ParentEntity.Name, entity.Name, StringComparison.Ordinal));
               string? fkProperty = relation?.Fields.FirstOrDefault()?.ChildField?.Name;
               if (!string.IsNullOrEmpty(fkProperty))
               {
                  snapshot.Rollups.Add(new RollupMap
                  {
                     ChildEntityName = child.Name,
                     ParentEntityName = entity.Name,
                     ParentFkPropertyName = fkProperty,
                  });
               }
            }
         }
      }

      foreach (KeyValuePair<string, string> pair in titlesByEntity.OrderBy(
         item => item.Key,
         StringComparer.Ordinal))
      {
         snapshot.Titles.Add(new EntityTitle { EntityName = pair.Key, Title = pair.Value });
      }

      foreach (string name in snapshot.Rollups
         .Select(item => item.ChildEntityName)
         .Distinct(StringComparer.Ordinal)
         .OrderBy(item => item, StringComparer.Ordinal))
      {
         DataObject? entity = module.DataObjects.FirstOrDefault(
            item => string.Equals(item.Name, name, StringComparison.Ordinal));
         if (entity?.Key != null && entity.Key.Count == 1)
         {
            IPlainDataObjectProperty? key = entity.Key.Fields.OfType<IPlainDataObjectProperty>().FirstOrDefault();
            if (key != null && !string.IsNullOrEmpty(key.Name))
            {
               string? clrType = ClrTypeFor(key.DataTypeKey);
               if (clrType != null)
               {
                  snapshot.Lookups.Add(new LookupEntity
                  {
                     EntityName = entity.Name,
                     KeyPropertyName = key.Name,
                     KeyClrType = clrType,
                  });
               }
            }
         }
      }

      return snapshot;
   }

   private static string OperationClrTypeOf(DataObject? sysAuditLog)
   {
      PlainDataObjectProperty? property = sysAuditLog?.GetPlainProperties()
         .FirstOrDefault(item => string.Equals(item.Name, "Operation", StringComparison.Ordinal));
      return property?.DataTypeKey == DataTypeGuids.Byte ? "byte" : "short";
   }

   private static bool IsAuditValueTypeNullable(DataObject? sysAuditLog, string propertyName)
   {
      PlainDataObjectProperty? property = sysAuditLog?.GetPlainProperties()
         .FirstOrDefault(item => string.Equals(item.Name, propertyName, StringComparison.Ordinal));

      if (property is null)
      {
         return false;
      }

      if (property.DatabaseMapping is var mapping && mapping is not null && mapping.Nullable)
      {
         return true;
      }

      return !property.RequiredValidationRule.IsEnabled;
   }

   private static string ReadOperationExpression(Snapshot snapshot)
      => snapshot.OperationIsNullable
         ? "(short)log.Operation.GetValueOrDefault()"
         : snapshot.OperationClrType == "short" ? "log.Operation" : "(short)log.Operation";

   private static string ReadValueExpression(string propertyName, bool isNullable)
      => isNullable ? $"log.{propertyName}.GetValueOrDefault()" : $"log.{propertyName}";

   private static string? ClrTypeFor(Guid dataTypeKey)
   {
      if (dataTypeKey == DataTypeGuids.Int)
      {
         return "int";
      }

      if (dataTypeKey == DataTypeGuids.Long)
      {
         return "long";
      }

      if (dataTypeKey == DataTypeGuids.Short)
      {
         return "short";
      }

      if (dataTypeKey == DataTypeGuids.Guid)
      {
         return "System.Guid";
      }

      if (dataTypeKey == DataTypeGuids.String)
      {
         return "string";
      }

      return null;
   }

   private static string BuildMaps(string ns, Snapshot snapshot)
   {
      var sb = new StringBuilder();
      sb.AppendLine("// <auto-generated />");
      sb.AppendLine("#nullable enable");
      sb.AppendLine("using System.Collections.Generic;");
      sb.AppendLine();
      sb.AppendLine($"namespace {ns};");
      sb.AppendLine();
      sb.AppendLine("internal static class AuditMaps");
      sb.AppendLine("{");
      sb.AppendLine("    internal sealed record Rollup(string ParentEntityName, string ParentFkPropertyName);");
      sb.AppendLine();
      sb.AppendLine("    internal static readonly IReadOnlyDictionary<string, IReadOnlySet<string>> AuditedFields =");
      sb.AppendLine("        new Dictionary<string, IReadOnlySet<string>>(StringComparer.Ordinal)");
      if (snapshot.Fields.Count == 0)
      {
         sb.AppendLine("        {");
         sb.AppendLine("        };");
      }
      else
      {
         sb.AppendLine("        {");
         foreach (FieldMap map in snapshot.Fields)
         {
            sb.Append("            [\"").Append(Esc(map.EntityName)).Append("\"] = new HashSet<string>(StringComparer.Ordinal) { ");
            sb.Append(string.Join(", ", map.FieldNames.Select(name => $"\"{Esc(name)}\"")));
            sb.AppendLine(" },");
         }
         sb.AppendLine("        };");
      }
      sb.AppendLine();
      sb.AppendLine("    internal static readonly IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> FieldTitles =");
      sb.AppendLine("        new Dictionary<string, IReadOnlyDictionary<string, string>>(StringComparer.Ordinal)");
      if (snapshot.Fields.Count == 0)
      {
         sb.AppendLine("        {");
         sb.AppendLine("        };");
      }
      else
      {
         sb.AppendLine("        {");
         foreach (FieldMap map in snapshot.Fields)
         {
            sb.Append("            [\"").Append(Esc(map.EntityName)).Append("\"] = new Dictionary<string, string>(StringComparer.Ordinal) { ");
            sb.Append(string.Join(
               ", ",
               map.FieldTitles.Select(item => $"[\"{Esc(item.Item1)}\"] = \"{Esc(item.Item2)}\"")));
            sb.AppendLine(" },");
         }
         sb.AppendLine("        };");
      }
      sb.AppendLine();
      sb.AppendLine("    internal static readonly IReadOnlyDictionary<string, Rollup> ChildToParent =");
      sb.AppendLine("        new Dictionary<string, Rollup>(StringComparer.Ordinal)");
      if (snapshot.Rollups.Count == 0)
      {
         sb.AppendLine("        {");
         sb.AppendLine("        };");
      }
      else
      {
         sb.AppendLine("        {");
         foreach (RollupMap map in snapshot.Rollups)
         {
            sb.Append("            [\"").Append(Esc(map.ChildEntityName)).Append("\"] = new Rollup(\"")
               .Append(Esc(map.ParentEntityName)).Append("\", \"").Append(Esc(map.ParentFkPropertyName)).AppendLine("\"),");
         }
         sb.AppendLine("        };");
      }
      sb.AppendLine();
      sb.AppendLine("    internal static readonly IReadOnlyDictionary<string, string> EntityTitles =");
      sb.AppendLine("        new Dictionary<string, string>(StringComparer.Ordinal)");
      if (snapshot.Titles.Count == 0)
      {
         sb.AppendLine("        {");
         sb.AppendLine("        };");
      }
      else
      {
         sb.AppendLine("        {");
         foreach (EntityTitle entity in snapshot.Titles)
         {
            sb.Append("            [\"").Append(Esc(entity.EntityName)).Append("\"] = \"")
               .Append(Esc(entity.Title)).AppendLine("\",");
         }
         sb.AppendLine("        };");
      }
      sb.AppendLine();
      sb.AppendLine("    internal static string TitleOf(string entityName)");
      sb.AppendLine("        => EntityTitles.TryGetValue(entityName, out var title) ? title : entityName;");
      sb.AppendLine();
      sb.AppendLine("    internal static string FieldTitleOf(string entityName, string fieldName)");
      sb.AppendLine("    {");
      sb.AppendLine("        if (FieldTitles.TryGetValue(entityName, out var titles) && titles.TryGetValue(fieldName, out var title))");
      sb.AppendLine("        {");
      sb.AppendLine("            return title;");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        return fieldName;");
      sb.AppendLine("    }");
      sb.AppendLine("}");
      return sb.ToString();
   }

   private static string BuildPersistence(string ns, string dataObjectsNs, Snapshot snapshot)
   {
      var sb = new StringBuilder();
      sb.AppendLine("// <auto-generated />");
      sb.AppendLine("#nullable enable");
      sb.AppendLine("using System.Collections.Generic;");
      sb.AppendLine("using System.Globalization;");
      sb.AppendLine("using System.Linq;");
      sb.AppendLine($"using {dataObjectsNs};");
      sb.AppendLine("using BusinessFramework.WebAPI.Contracts.Data;");
      sb.AppendLine();
      sb.AppendLine($"namespace {ns};");
      sb.AppendLine();
      sb.AppendLine("internal static class AuditPersistence");
      sb.AppendLine("{");

      if (!snapshot.HasSysAuditLog)
      {
         sb.AppendLine("    internal static bool IsEnabled => false;");
         sb.AppendLine();
         sb.AppendLine("    internal static void Write(IApiDbContext db, IReadOnlyList<AuditWriteRow> rows) { }");
         sb.AppendLine();
         sb.AppendLine("    internal static IReadOnlyList<AuditReadRow> Query(IApiDbContext db, string entityName, string recordId, bool includeAggregate, int? take = null)");
         sb.AppendLine("        => Array.Empty<AuditReadRow>();");
         sb.AppendLine();
         AppendQueryLog(sb, snapshot, false);
         sb.AppendLine();
         sb.AppendLine("    internal static object? LookupProperty(IApiDbContext db, string entityName, string recordId, string propertyName)");
         sb.AppendLine("        => null;");
         sb.AppendLine("}");
         return sb.ToString();
      }

      sb.AppendLine("    internal static bool IsEnabled => true;");
      sb.AppendLine();
      sb.AppendLine("    internal static void Write(IApiDbContext db, IReadOnlyList<AuditWriteRow> rows)");
      sb.AppendLine("    {");
      sb.AppendLine("        if (db == null || rows == null || rows.Count == 0)");
      sb.AppendLine("        {");
      sb.AppendLine("            return;");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        foreach (var row in rows)");
      sb.AppendLine("        {");
      sb.AppendLine("            db.AddObject(new SysAuditLog");
      sb.AppendLine("            {");
      sb.AppendLine("                EntityName = row.EntityName,");
      sb.AppendLine("                RecordId = row.RecordId,");
      sb.AppendLine("                FieldName = row.FieldName,");
      sb.AppendLine($"                Operation = ({snapshot.OperationClrType})row.Operation,");
      sb.AppendLine("                OldValue = row.OldValue,");
      sb.AppendLine("                NewValue = row.NewValue,");
      sb.AppendLine("                ChangedByUserId = row.ChangedByUserId,");
      sb.AppendLine("                ChangedAtUtc = row.ChangedAtUtc,");
      sb.AppendLine("                ChangeSetId = row.ChangeSetId,");
      sb.AppendLine("                ParentEntityName = row.ParentEntityName,");
      sb.AppendLine("                ParentRecordId = row.ParentRecordId,");
      sb.AppendLine("                RootEntityName = row.RootEntityName,");
      sb.AppendLine("                RootRecordId = row.RootRecordId");
      sb.AppendLine("            });");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        db.SaveChanges();");
      sb.AppendLine("    }");
      sb.AppendLine();
      sb.AppendLine("    internal static IReadOnlyList<AuditReadRow> Query(IApiDbContext db, string entityName, string recordId, bool includeAggregate, int? take = null)");
      sb.AppendLine("    {");
      sb.AppendLine("        if (db == null || string.IsNullOrEmpty(entityName) || string.IsNullOrEmpty(recordId))");
      sb.AppendLine("        {");
      sb.AppendLine("            return Array.Empty<AuditReadRow>();");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        var logs = db.GetSet<SysAuditLog>().Where(log =>");
      sb.AppendLine("            (log.EntityName == entityName && log.RecordId == recordId)");
      sb.AppendLine("            || (includeAggregate && log.RootEntityName == entityName && log.RootRecordId == recordId)");
      sb.AppendLine("            || (includeAggregate && log.ParentEntityName == entityName && log.ParentRecordId == recordId));");
      sb.AppendLine();
      sb.AppendLine("        var query =");
      sb.AppendLine("            from log in logs");
      sb.AppendLine("            join user in db.GetSet<SysUser>() on log.ChangedByUserId equals user.Id into users");
      sb.AppendLine("            from user in users.DefaultIfEmpty()");
      sb.AppendLine("            orderby log.ChangedAtUtc descending");
      sb.AppendLine("            select new AuditReadRow");
      AppendReadRowInitializer(sb, snapshot);
      sb.AppendLine();
      sb.AppendLine("        if (take is > 0)");
      sb.AppendLine("        {");
      sb.AppendLine("            return query.Take(take.Value).ToList();");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        return query.ToList();");
      sb.AppendLine("    }");
      sb.AppendLine();
      AppendQueryLog(sb, snapshot, true);
      sb.AppendLine();
      sb.AppendLine("    internal static object? LookupProperty(IApiDbContext db, string entityName, string recordId, string propertyName)");
      sb.AppendLine("    {");
      sb.AppendLine("        if (db == null || string.IsNullOrEmpty(entityName) || string.IsNullOrEmpty(recordId) || string.IsNullOrEmpty(propertyName))");
      sb.AppendLine("        {");
      sb.AppendLine("            return null;");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        switch (entityName)");
      sb.AppendLine("        {");
      foreach (LookupEntity lookup in snapshot.Lookups)
      {
         sb.AppendLine($"            case \"{Esc(lookup.EntityName)}\":");
         sb.AppendLine("            {");
         AppendKeyParse(sb, lookup);
         sb.AppendLine($"                var row = db.GetSet<{lookup.EntityName}>().FirstOrDefault(item => item.{lookup.KeyPropertyName} == id);");
         sb.AppendLine("                if (row == null)");
         sb.AppendLine("                {");
         sb.AppendLine("                    return null;");
         sb.AppendLine("                }");
         sb.AppendLine();
         sb.AppendLine($"                return typeof({lookup.EntityName}).GetProperty(propertyName)?.GetValue(row);");
         sb.AppendLine("            }");
      }
      sb.AppendLine("            default:");
      sb.AppendLine("                return null;");
      sb.AppendLine("        }");
      sb.AppendLine("    }");
      sb.AppendLine("}");
      return sb.ToString();
   }

   private static void AppendReadRowInitializer(StringBuilder sb, Snapshot snapshot)
   {
      sb.AppendLine("            {");
      sb.AppendLine("                EntityName = log.EntityName,");
      sb.AppendLine("                RecordId = log.RecordId,");
      sb.AppendLine("                FieldName = log.FieldName,");
      sb.AppendLine($"                Operation = {ReadOperationExpression(snapshot)},");
      sb.AppendLine("                OldValue = log.OldValue,");
      sb.AppendLine("                NewValue = log.NewValue,");
      sb.AppendLine(
         $"                ChangedAtUtc = {ReadValueExpression("ChangedAtUtc", snapshot.ChangedAtUtcIsNullable)},");
      sb.AppendLine(
         $"                ChangeSetId = {ReadValueExpression("ChangeSetId", snapshot.ChangeSetIdIsNullable)},");
      sb.AppendLine("                ParentEntityName = log.ParentEntityName,");
      sb.AppendLine("                ParentRecordId = log.ParentRecordId,");
      sb.AppendLine("                RootEntityName = log.RootEntityName,");
      sb.AppendLine("                RootRecordId = log.RootRecordId,");
      sb.AppendLine("                ChangedBy = user == null");
      sb.AppendLine("                    ? null");
      sb.AppendLine("                    : user.IsAnonymous");
      sb.AppendLine("                        ? \"Anonymous\"");
      sb.AppendLine("                        : string.IsNullOrEmpty(user.DisplayName) ? user.AccountName : user.DisplayName");
      sb.AppendLine("            };");
   }

   private static void AppendQueryLog(StringBuilder sb, Snapshot snapshot, bool enabled)
   {
      sb.AppendLine("    internal static IReadOnlyList<AuditReadRow> QueryLog(");
      sb.AppendLine("        IApiDbContext db,");
      sb.AppendLine("        IReadOnlyCollection<string> allowedEntityNames,");
      sb.AppendLine("        string? entityName,");
      sb.AppendLine("        string? fieldName,");
      sb.AppendLine("        short? operation,");
      sb.AppendLine("        string? changedBy,");
      sb.AppendLine("        string? search,");
      sb.AppendLine("        DateTimeOffset? fromUtc,");
      sb.AppendLine("        DateTimeOffset? toUtc,");
      sb.AppendLine("        int? take)");
      if (!enabled)
      {
         sb.AppendLine("        => Array.Empty<AuditReadRow>();");
         return;
      }

      sb.AppendLine("    {");
      sb.AppendLine("        if (db == null || allowedEntityNames == null || allowedEntityNames.Count == 0)");
      sb.AppendLine("        {");
      sb.AppendLine("            return Array.Empty<AuditReadRow>();");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        var allowed = allowedEntityNames as List<string> ?? allowedEntityNames.ToList();");
      sb.AppendLine("        var logs = db.GetSet<SysAuditLog>().Where(log => allowed.Contains(log.EntityName));");
      sb.AppendLine();
      sb.AppendLine("        if (!string.IsNullOrEmpty(entityName))");
      sb.AppendLine("        {");
      sb.AppendLine("            logs = logs.Where(log => log.EntityName == entityName);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        if (!string.IsNullOrEmpty(fieldName))");
      sb.AppendLine("        {");
      sb.AppendLine("            logs = logs.Where(log => log.FieldName == fieldName);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        if (operation != null)");
      sb.AppendLine("        {");
      sb.AppendLine("            var operationValue = operation.Value;");
      sb.AppendLine("            logs = logs.Where(log => (short)log.Operation == operationValue);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        if (fromUtc != null)");
      sb.AppendLine("        {");
      sb.AppendLine("            var from = fromUtc.Value;");
      sb.AppendLine("            logs = logs.Where(log => log.ChangedAtUtc >= from);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        if (toUtc != null)");
      sb.AppendLine("        {");
      sb.AppendLine("            var to = toUtc.Value;");
      sb.AppendLine("            logs = logs.Where(log => log.ChangedAtUtc <= to);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        if (!string.IsNullOrEmpty(search))");
      sb.AppendLine("        {");
      sb.AppendLine("            var needle = search.ToLower();");
      sb.AppendLine("            logs = logs.Where(log =>");
      sb.AppendLine("                (log.EntityName != null && log.EntityName.ToLower().Contains(needle))");
      sb.AppendLine("                || (log.RecordId != null && log.RecordId.ToLower().Contains(needle))");
      sb.AppendLine("                || (log.FieldName != null && log.FieldName.ToLower().Contains(needle))");
      sb.AppendLine("                || (log.OldValue != null && log.OldValue.ToLower().Contains(needle))");
      sb.AppendLine("                || (log.NewValue != null && log.NewValue.ToLower().Contains(needle)));");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        var query =");
      sb.AppendLine("            from log in logs");
      sb.AppendLine("            join user in db.GetSet<SysUser>() on log.ChangedByUserId equals user.Id into users");
      sb.AppendLine("            from user in users.DefaultIfEmpty()");
      sb.AppendLine("            select new AuditReadRow");
      AppendReadRowInitializer(sb, snapshot);
      sb.AppendLine();
      sb.AppendLine("        if (!string.IsNullOrEmpty(changedBy))");
      sb.AppendLine("        {");
      sb.AppendLine("            query = query.Where(row => row.ChangedBy == changedBy);");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        query = query.OrderByDescending(row => row.ChangedAtUtc);");
      sb.AppendLine();
      sb.AppendLine("        if (take is > 0)");
      sb.AppendLine("        {");
      sb.AppendLine("            return query.Take(take.Value).ToList();");
      sb.AppendLine("        }");
      sb.AppendLine();
      sb.AppendLine("        return query.ToList();");
      sb.AppendLine("    }");
   }

   private static void AppendKeyParse(StringBuilder sb, LookupEntity lookup)
   {
      switch (lookup.KeyClrType)
      {
         case "int":
            sb.AppendLine("                if (!int.TryParse(recordId, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))");
            sb.AppendLine("                {");
            sb.AppendLine("                    return null;");
            sb.AppendLine("                }");
            break;
         case "long":
            sb.AppendLine("                if (!long.TryParse(recordId, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))");
            sb.AppendLine("                {");
            sb.AppendLine("                    return null;");
            sb.AppendLine("                }");
            break;
         case "short":
            sb.AppendLine("                if (!short.TryParse(recordId, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))");
            sb.AppendLine("                {");
            sb.AppendLine("                    return null;");
            sb.AppendLine("                }");
            break;
         case "System.Guid":
            sb.AppendLine("                if (!System.Guid.TryParse(recordId, out var id))");
            sb.AppendLine("                {");
            sb.AppendLine("                    return null;");
            sb.AppendLine("                }");
            break;
         default:
            sb.AppendLine("                var id = recordId;");
            break;
      }
   }

   private static string Esc(string? value)
      => string.IsNullOrEmpty(value) ? string.Empty : value.Replace("\\", "\\\\").Replace("\"", "\\\"");

   private sealed class Snapshot
   {
      public bool HasSysAuditLog { get; set; }

      public string OperationClrType { get; set; } = "short";

      public bool OperationIsNullable { get; set; }

      public bool ChangedAtUtcIsNullable { get; set; }

      public bool ChangeSetIdIsNullable { get; set; }

      public List<FieldMap> Fields { get; } = new();

      public List<RollupMap> Rollups { get; } = new();

      public List<EntityTitle> Titles { get; } = new();

      public List<LookupEntity> Lookups { get; } = new();
   }

   private sealed class FieldMap
   {
      public string EntityName { get; set; } = null!;

      public IReadOnlyList<string> FieldNames { get; set; } = null!;

      public IReadOnlyList<(string Name, string Title)> FieldTitles { get; set; } = null!;
   }

   private sealed class RollupMap
   {
      public string ChildEntityName { get; set; } = null!;

      public string ParentEntityName { get; set; } = null!;

      public string ParentFkPropertyName { get; set; } = null!;
   }

   private sealed class EntityTitle
   {
      public string EntityName { get; set; } = null!;

      public string Title { get; set; } = null!;
   }

   private sealed class LookupEntity
   {
      public string EntityName { get; set; } = null!;

      public string KeyPropertyName { get; set; } = null!;

      public string KeyClrType { get; set; } = null!;
   }
}
