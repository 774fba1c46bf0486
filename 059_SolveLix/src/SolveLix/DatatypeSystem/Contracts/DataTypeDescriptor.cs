/*
 * Pairs a handle, which carries a type Guid plus nullable and collection flags, with its resolved
 * data type and owning manager, and derives display text, the CLR type and a C# code name from
 * them. Code names pass through a small parser that turns reflection names such as
 * List`1[[System.Int32, mscorlib]] into List<System.Int32>, recursing into each generic argument.
 * Equality and hashing use the handle alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.Common;
using SolveLix.Common.Properties;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class DataTypeDescriptor : IEquatable<DataTypeDescriptor>
    {
        public static readonly DataTypeDescriptor None = new DataTypeDescriptor(DataTypeHandle.Empty, null, null);

        public DataTypeDescriptor(DataTypeHandle handle, DataType type, IDataTypeManager manager)
        {
            Handle = handle;
            Type = type;
            Manager = manager;
        }

        public Guid Key => Handle.Guid;

        public DataTypeHandle Handle { get; private set; }

        public DataType Type { get; private set; }

        private IDataTypeManager Manager { get; set; }

        public string DisplayName
        {
            get
            {
                if (Type == null || Handle.IsEmpty)
                    return "<none>";

                // Nullable formatting is applied before collection formatting, so a nullable
                // collection shows the collection format wrapped around the nullable one.
                var typeName = Handle.IsNullable
                    ? string.Format(Resources.DataTypeNullableDisplayName, Type.Name)
                    : Type.Name;

                if (Handle.IsCollection)
                    return string.Format(Resources.DataTypeCollectionDisplayName, typeName);

                return typeName;
            }
        }

        public Type GetClrType()
        {
            if (!(Type is ClrDataType clr))
                return null;

            var t = clr.ClrType;

            if (Handle.IsNullable && t.IsValueType)
                t = typeof(System.Nullable<>).MakeGenericType(t);

            // Collections map to ICollection<T> rather than an array, so a nullable int collection
            // gives ICollection<int?>.
            if (Handle.IsCollection)
                t = typeof(ICollection<>).MakeGenericType(t);
            return t;
        }

        public string GetCodeName()
        {
            // The ? suffix is added for any nullable handle, reference types included, before
            // normalization; the collection wrapper is applied last.
            string name = Type.GetCodeName(Manager) + (Handle.IsNullable ? "?" : string.Empty);
            name = NormalizeTypeName(name);
            if (Handle.IsCollection) return "ICollection<" + name + ">";
            return name;
        }

        /// <summary>
        /// Normalizes a type name that is in .NET reflection format (with arity suffixes
        /// like `1, `2 and nested type separators as +) to a C# style name.
        /// </summary>
        private static string NormalizeTypeName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            return NormalizeReflectionTypeName(name);
        }

        private static string NormalizeReflectionTypeName(string name)
        {
            bool hasGenerics = name.IndexOf('`') >= 0;
            var sb = new StringBuilder(name.Length);

            // When the name has a backtick, the first [ reached is parsed as the generic argument
            // list; later brackets, such as an array suffix [], are copied as they are, and names
            // with no backtick keep all their brackets.
            bool startsWithArity = hasGenerics;

            int i = 0;
            while (i < name.Length)
            {
                char c = name[i];

                if (c == '`')
                {
                    // skip the arity digits
                    i++;
                    while (i < name.Length && char.IsDigit(name[i])) i++;
                    continue;
                }

                // Nested type separator, so Outer+Inner becomes Outer.Inner.
                if (c == '+')
                {
                    sb.Append('.');
                    i++;
                    continue;
                }

                // For Dictionary`2[[System.String, mscorlib],[System.Int32, mscorlib]] the arity
                // is already skipped, the block yields System.String and System.Int32, and the
                // result is Dictionary<System.String, System.Int32>.
                if (startsWithArity && c == '[')
                {
                    // Parse generic arguments: `N[[arg1],[arg2,..],...]
                    var args = ParseGenericArguments(name, ref i);

                    sb.Append('<');
                    // Each argument is normalized again, so nested generic arguments are converted
                    // as well.
                    sb.Append(string.Join(", ", args.Select(NormalizeReflectionTypeName)));
                    sb.Append('>');

                    startsWithArity = false;
                    continue;
                }

                sb.Append(c);
                i++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Leaves index just past the closing bracket of the argument list, so the caller's loop
        /// resumes after it.
        /// </summary>
        private static List<string> ParseGenericArguments(string name, ref int index)
        {
            // Extract the brackets block that contains the argument list
            var argsBlock = ExtractBracketBlock(name, ref index);

            // Split arguments at top-level commas that are inside the block
            var rawArgs = SplitTopLevelArguments(argsBlock);

            var result = new List<string>(rawArgs.Count);
            foreach (var arg in rawArgs)
            {
                // Trim nested brackets and assembly qualifications like [Type, Assembly]
                var cleaned = arg.Trim();
                if (cleaned.StartsWith("[") && cleaned.EndsWith("]"))
                {
                    cleaned = cleaned.Substring(1, cleaned.Length - 2).Trim();
                }

                // Remove assembly qualification if present: take part before comma
                cleaned = StripAssemblyQualification(cleaned);

                result.Add(cleaned);
            }

            return result;
        }

        /// <summary>
        /// Collects the text inside the bracket at index, dropping only the outermost pair, and
        /// stops once depth returns to zero; on unbalanced input it runs to the end of the string.
        /// </summary>
        private static string ExtractBracketBlock(string name, ref int index)
        {
            // Assumes name[index] == '['
            int depth = 0;
            var sb = new StringBuilder();

            while (index < name.Length)
            {
                char c = name[index];
                if (c == '[')
                {
                    depth++;
                    if (depth > 1)
                        sb.Append(c);
                }
                else if (c == ']')
                {
                    depth--;
                    if (depth == 0)
                    {
                        index++; // move past closing bracket
                        break;
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                else if (depth > 0)
                {
                    sb.Append(c);
                }

                index++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Splits only at commas at depth zero, so the comma inside [System.String, mscorlib] stays
        /// within its argument; a trailing empty piece is not added.
        /// </summary>
        private static List<string> SplitTopLevelArguments(string argsBlock)
        {
            var list = new List<string>();
            int depth = 0;
            var sb = new StringBuilder();

            foreach (var ch in argsBlock)
            {
                if (ch == '[') depth++;
                else if (ch == ']') depth--;

                if (ch == ',' && depth == 0)
                {
                    list.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }

                sb.Append(ch);
            }

            if (sb.Length > 0)
                list.Add(sb.ToString());

            return list;
        }

        /// <summary>
        /// Commas inside brackets are skipped, so List`1[[System.Int32, mscorlib]], mscorlib keeps
        /// List`1[[System.Int32, mscorlib]] for the recursive pass.
        /// </summary>
        private static string StripAssemblyQualification(string arg)
        {
            // If there's a top-level comma not enclosed in brackets, keep left side
            int depth = 0;
            for (int i = 0; i < arg.Length; i++)
            {
                char c = arg[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0)
                {
                    return arg.Substring(0, i).Trim();
                }
            }

            return arg.Trim();
        }

        /// <summary>
        /// Only the handle is compared, so descriptors with the same handle are equal even if their
        /// type or manager differ; this is what lets Union in the managers drop duplicates.
        /// </summary>
        public bool Equals(DataTypeDescriptor other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Handle.Equals(other.Handle);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is DataTypeDescriptor k && this.Equals(k);
        }

        public override int GetHashCode() => Handle.GetHashCode();
        public override string ToString() => DisplayName;
    }
}
