/*
 * Quotes identifiers for SQL scripts in bracket or double-quote style. Closing delimiters inside a
 * name are doubled, and multi-part names are joined with a dot.
 */
using System.Text;

namespace SolveLix.Database.Utils;

public abstract class NameEscapeResolver
{
    public static readonly NameEscapeResolver Bracked = new BrackedResolver();
    public static readonly NameEscapeResolver DoubleQuoted = new DoubleQuotedResolver();

    public abstract string StartSymbol { get; }
    public abstract string EndSymbol { get; }
    public abstract string GetName(string name);
    public virtual string Splitter => ".";

    public string GetMultiName(params string[] names)
    {
        return GetMultiName((IEnumerable<string>) names);
    }
    /// <summary>
    /// Each part is escaped and followed by the splitter, then the last character (the trailing
    /// dot) is removed. ["dbo", "T"] gives "[dbo].[T]". An empty part still adds its dot, so ["",
    /// "T"] gives ".[T]".
    /// </summary>
    public string GetMultiName(IEnumerable<string> names)
    {
        var builder = new StringBuilder();
        var count = 0;

        foreach (var name in names)
        {
            builder.Append(GetName(name));
            builder.Append(Splitter);

            count++;
        }

        if (count != 0)
            builder.Remove(builder.Length - 1, 1);

        return builder.ToString();
    }

    private sealed class BrackedResolver : NameEscapeResolver
    {
        public override string StartSymbol => "[";
        public override string EndSymbol => "]";

        public override string GetName(string name)
        {
            // Null or empty gives an empty string. A ] inside the name is doubled, so "a]b"
            // becomes "[a]]b]".
            return string.IsNullOrEmpty(name) ? string.Empty : $"[{name.Replace("]", "]]")}]";
        }
    }

    private sealed class DoubleQuotedResolver : NameEscapeResolver
    {
        public override string StartSymbol => "\"";
        public override string EndSymbol => "\"";

        public override string GetName(string name)
        {
            // A quote inside the name is doubled, so a"b becomes "a""b".
            return string.IsNullOrEmpty(name) ? string.Empty : $"\"{name.Replace("\"", "\"\"")}\"";
        }
    }
}
