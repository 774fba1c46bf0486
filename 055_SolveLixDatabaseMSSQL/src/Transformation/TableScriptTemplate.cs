/*
 * Generates a creation script from loaded MSSQL objects: all tables first, then the view bodies as
 * stored, then every foreign key as an ALTER TABLE. Because keys come last, a key may point to a
 * table created anywhere in the list. Names are bracket-quoted, and each column is written from
 * its settings and the extra settings of its field type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Object;

namespace SolveLix.Database.MSSQL.Transformation
{
    /// <summary>
    /// Writes the T-SQL script that creates the given tables, views and foreign keys, one batch per
    /// object, batches separated by GO.
    /// </summary>
    internal sealed class TableScriptTemplate
    {
        /// <summary>
        /// Each sequence defaults to empty, so a group that is never set adds nothing.
        /// </summary>
        public IEnumerable<MSSQLDataObject> Tables { get; set; } = Enumerable.Empty<MSSQLDataObject>();

        public IEnumerable<MSSQLDataObject> Views { get; set; } = Enumerable.Empty<MSSQLDataObject>();

        public IEnumerable<MSSQLDataObjectRelation> Relations { get; set; } = Enumerable.Empty<MSSQLDataObjectRelation>();

        public string TransformText()
        {
            var sb = new StringBuilder();

            foreach (var table in Tables)
            {
                // Columns keep their order; when the table has a primary key, it becomes the last
                // line.
                var lines = table.Fields.Select(f => "    " + Column(f.Settings)).ToList();
                if (table.Key != null)
                    lines.Add("    " + Constraint(table.Key.Settings.Name) + "PRIMARY KEY (" + Names(table.Key.Fields.Select(f => f.Settings)) + ")");

                // Joining with a comma and a line break leaves no comma after the last line, for
                // example "CREATE TABLE [dbo].[T] (", then "    [Id] int NOT NULL," and "
                // PRIMARY KEY ([Id])".
                sb.Append("CREATE TABLE ").Append(Name(table.Settings)).AppendLine(" (")
                  .AppendLine(string.Join("," + System.Environment.NewLine, lines))
                  .AppendLine(")").AppendLine("GO");
            }

            // A view's stored body is written as its whole batch; the cast throws if its extra
            // settings are not view settings.
            foreach (var view in Views)
                sb.AppendLine(((MSSQLDataObjectViewExtraSettings)view.Settings.ExtraSettings).Body?.Trim()).AppendLine("GO");

            foreach (var relation in Relations)
            {
                // Child and parent columns come from the same field pairs, so their orders match,
                // for example "ALTER TABLE [dbo].[Order] ADD FOREIGN KEY ([CustomerId]) REFERENCES
                // [dbo].[Customer] ([Id]) ON DELETE CASCADE".
                sb.Append("ALTER TABLE ").Append(Name(relation.Child.Settings)).Append(" ADD ").Append(Constraint(relation.Settings.Name))
                  .Append("FOREIGN KEY (").Append(Names(relation.Fields.Select(f => f.ChildField.Settings))).Append(") REFERENCES ")
                  .Append(Name(relation.Parent.Settings)).Append(" (").Append(Names(relation.Fields.Select(f => f.ParentField.Settings))).Append(')')
                  .Append(Action("DELETE", relation.Settings.DeleteAction)).AppendLine(Action("UPDATE", relation.Settings.UpdateAction))
                  .AppendLine("GO");
            }

            return sb.ToString();
        }

        /// <summary>
        /// A closing bracket in a name is doubled, so "a]b" becomes "[a]]b]".
        /// </summary>
        private static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

        private static string Name(MSSQLDataObjectSettings settings) => Quote(settings.Schema) + "." + Quote(settings.Name);

        private static string Names(IEnumerable<MSSQLFieldSettings> fields) => string.Join(", ", fields.Select(f => Quote(f.Name)));

        /// <summary>
        /// An empty name drops the clause and leaves the server to name the constraint; the
        /// trailing space separates the clause from what follows.
        /// </summary>
        private static string Constraint(string name) => string.IsNullOrEmpty(name) ? string.Empty : "CONSTRAINT " + Quote(name) + " ";

        /// <summary>
        /// NoAction writes nothing, since it is the server's default.
        /// </summary>
        private static string Action(string verb, MSSQLRelationActionType action) => action switch
        {
            MSSQLRelationActionType.Cascade => " ON " + verb + " CASCADE",
            MSSQLRelationActionType.Null => " ON " + verb + " SET NULL",
            MSSQLRelationActionType.Default => " ON " + verb + " SET DEFAULT",
            _ => string.Empty
        };

        private static string Column(MSSQLFieldSettings field)
        {
            // A computed column is written as its expression only; no type, nullability or default
            // follow.
            if (field.ExtraSettings is MSSQLFieldComputedExtraSettings computed)
                return Quote(field.Name) + " AS (" + computed.Body + ")";

            var descriptor = field.Descriptor;
            var sb = new StringBuilder(Quote(field.Name)).Append(' ').Append(descriptor.ScriptName);
            // Only one size part is written, and length wins over precision. A null or negative
            // length writes (max) and 50 writes (50); precision 18 with scale 2 writes (18, 2).
            if (descriptor.HasLength)
                sb.Append('(').Append(field.Length is null or < 0 ? "max" : field.Length.ToString()).Append(')');
            else if (descriptor.HasPrecision)
                sb.Append('(').Append(field.Precision).Append(", ").Append(field.Scale).Append(')');
            else if (descriptor.HasScale)
                sb.Append('(').Append(field.Scale).Append(')');

            // For example, seed 1 and increment 1 give " IDENTITY(1, 1)".
            if (field.ExtraSettings is MSSQLFieldIdentityExtraSettings identity)
                sb.Append(" IDENTITY(").Append(identity.Seed).Append(", ").Append(identity.Increment).Append(')');

            sb.Append(field.Nullable ? " NULL" : " NOT NULL");

            // The default is written as raw text after DEFAULT, and only when it is not empty.
            if (field.ExtraSettings is MSSQLFieldRegularExtraSettings { DefaultValue: { Length: > 0 } defaultValue })
                sb.Append(" DEFAULT ").Append(defaultValue);

            return sb.ToString();
        }
    }
}
