/*
 * Base class that turns data types into code text. It wraps the supplied IDataTypeManager in an
 * AdvDataTypeManager, resolves members, data types and keys to handles, and names those handles.
 * Derived classes supply per-handle namespaces through GetUsing, and GetUsings merges them across
 * consumers. Descriptor code names in reflection form are rewritten to source form:
 * "List`1[[System.Int32, mscorlib]]" becomes "List<System.Int32>", and "Outer+Inner" becomes
 * "Outer.Inner". The parser works character by character using bracket depth, converts one generic
 * argument block per name and recurses into each argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    public abstract class ExportDataTypeManager : IExportDataTypeManager
    {
        /// <summary>
        /// Returned whenever a type cannot be resolved, so callers get a name instead of an
        /// exception.
        /// </summary>
        protected const string FallbackClrTypeCodeName = "object";

        /// <summary>
        /// Yields the namespaces for one handle; null or empty entries are allowed because
        /// GetUsings filters them out.
        /// </summary>
        protected abstract IEnumerable<string> GetUsing(DataTypeHandle handle);

        protected ExportDataTypeManager(IDataTypeManager manager)
        {
            // Every lookup in this class goes through this wrapper, including the advanced types
            // created by GetOrAddAdvancedDataType.
            Manager = new AdvDataTypeManager(manager);
        }

        public AdvDataTypeManager Manager { get; }

        /// <summary>
        /// Exposes the same wrapper to interface callers as a plain IDataTypeManager.
        /// </summary>
        IDataTypeManager IExportDataTypeManager.Manager => Manager;

        public string GetTypeCodeName(ITyped member)
        {
            if (member == null)
                return null;

            // Any exception while building the member's data type yields "object" instead of
            // propagating; a null member yields null.
            try
            {
                return GetTypeCodeName(member.GetDataType(Manager));
            }
            catch
            {
                //Some datatypes in the typerefs can't be built yet (like screens), so just fall back to object.
                return FallbackClrTypeCodeName;
            }
        }

        /// <summary>
        /// These convenience overloads build a handle and defer to the virtual handle overload, so
        /// subclass naming rules still apply.
        /// </summary>
        public string GetTypeCodeName(IDataType dataType, bool isCollection = false, bool isNullable = false)
        {
            return GetTypeCodeName(Manager.GetHandle(dataType, isNullable, isCollection));
        }

        public string GetTypeCodeName(Guid dataTypeKey, bool isCollection = false, bool isNullable = false)
        {
            return GetTypeCodeName(Manager.GetHandle(dataTypeKey, isCollection, isNullable));
        }

        private static readonly Regex GenericArityRegex = new Regex(@"`\d+", RegexOptions.Compiled);
        /// <summary>
        /// Default naming is the normalized descriptor code name with no generic argument suffix;
        /// ClrExportDataTypeManager adds the suffix.
        /// </summary>
        public virtual string GetTypeCodeName(DataTypeHandle handle)
        {
            if (handle.IsEmpty) return FallbackClrTypeCodeName;

            var descriptor = Manager.GetDataTypeDescriptor(handle);
            if (descriptor == null) return FallbackClrTypeCodeName;
            var name = descriptor.GetCodeName();
            return NormalizeTypeCodeName(name);
        }

        /// <summary>
        /// A deferred LINQ pipeline: null consumers are skipped, every used type is mapped to its
        /// namespaces, null or empty namespaces are dropped and duplicates removed. Nothing runs
        /// until the result is enumerated.
        /// </summary>
        public IEnumerable<string> GetUsings(params IExportDataTypeConsumer[] consumers)
        {
            return consumers
                .Where(c => c != null)
                .SelectMany(c => c.GetUsedDataTypes(this))
                .SelectMany(GetUsing)
                .Where(u => !string.IsNullOrEmpty(u))
                .Distinct();
        }

        public IDataType GetOrAddAdvancedDataType(string name, params DataTypeHandle[] genericArgs)
        {
            return Manager.GetOrAdd(name, genericArgs);
        }

        /// <summary>
        /// Null and empty names are returned unchanged, so an empty generic suffix passes through
        /// as empty.
        /// </summary>
        protected static string NormalizeTypeCodeName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            return NormalizeReflectionTypeName(name);
        }

        private static string NormalizeReflectionTypeName(string name)
        {
            // Only a name that carries an arity marker has its first bracket block treated as
            // generic arguments; in "Foo[]" the brackets are copied as they stand.
            bool sawArity = name.IndexOf('`') >= 0;
            var sb = new System.Text.StringBuilder(name.Length);
            bool convertedFirstArgBlock = sawArity;
            int i = 0;

            while (i < name.Length)
            {
                char ch = name[i];

                // Each arity marker is dropped together with all its digits, so "Dictionary`2"
                // becomes "Dictionary".
                if (ch == '`')
                {
                    i++; // skip backtick
                    while (i < name.Length && char.IsDigit(name[i]))
                        i++;
                    continue;
                }

                // Reflection separates nested types with '+', while source code uses '.'.
                if (ch == '+')
                {
                    sb.Append('.');
                    i++;
                    continue;
                }

                // Clearing the flag after one block means a trailing "[]" in "List`1[[X]][]" stays
                // an array suffix, giving "List<X>[]". ParseGenericArguments moves i past the
                // block's closing bracket.
                if (convertedFirstArgBlock && ch == '[')
                {
                    var args = ParseGenericArguments(name, ref i);
                    sb.Append('<');
                    // Each argument is normalized on its own, so arguments that are themselves
                    // generic get their own arity and brackets converted.
                    sb.Append(string.Join(", ", args.Select(NormalizeReflectionTypeName)));
                    sb.Append('>');
                    convertedFirstArgBlock = false;
                    continue;
                }

                sb.Append(ch);
                i++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns the bracket block at index into bare argument type names and leaves index just
        /// past the block's closing bracket.
        /// </summary>
        private static List<string> ParseGenericArguments(string name, ref int index)
        {
            // Assumes name[index] == '['
            string argsBlock = ExtractBracketBlock(name, ref index);
            var rawArgs = SplitTopLevelArguments(argsBlock);

            var result = new List<string>(rawArgs.Count);

            foreach (var arg in rawArgs)
            {
                var trimmed = arg.Trim();

                // Handle assembly-qualified refs like "[Foo.Bar, Assembly, Version=..., PublicKeyToken=..]"
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                    trimmed = trimmed.Substring(1, trimmed.Length - 2).Trim();

                // Strip trailing ", Assembly, Version=..." if present
                trimmed = StripAssemblyQualification(trimmed);

                // For "[System.Int32, mscorlib]" the stored argument is "System.Int32".
                result.Add(trimmed);
            }

            return result;
        }

        /// <summary>
        /// Returns the text between the bracket at index and its matching close, dropping the outer
        /// pair but keeping inner brackets: "[[A, x],[B, y]]" gives "[A, x],[B, y]". If no match is
        /// found, index stops at the end of the string and the collected text is returned.
        /// </summary>
        private static string ExtractBracketBlock(string name, ref int index)
        {
            int depth = 0;
            var sb = new System.Text.StringBuilder();

            while (index < name.Length)
            {
                char ch = name[index];

                if (ch == '[')
                {
                    depth++;
                    // The outer opening bracket itself is not copied.
                    if (depth > 1) sb.Append(ch);
                }
                else if (ch == ']')
                {
                    depth--;
                    if (depth == 0)
                    {
                        index++; // consume closing bracket
                        break;
                    }
                    sb.Append(ch);
                }
                else if (depth > 0)
                {
                    sb.Append(ch);
                }

                index++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Splits only on commas outside brackets, so "[A, x],[B, y]" gives "[A, x]" and "[B, y]",
        /// and "A,B" gives "A" and "B". An empty block yields no arguments, and a trailing comma
        /// leaves no empty last entry.
        /// </summary>
        private static List<string> SplitTopLevelArguments(string argsBlock)
        {
            var args = new List<string>();
            int depth = 0;
            var current = new System.Text.StringBuilder();

            foreach (char ch in argsBlock)
            {
                if (ch == '[') depth++;
                else if (ch == ']') depth--;

                if (ch == ',' && depth == 0)
                {
                    args.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(ch);
                }
            }

            if (current.Length > 0)
                args.Add(current.ToString());

            return args;
        }

        private static string StripAssemblyQualification(string arg)
        {
            // For assembly-qualified names, cut off at first comma that is not inside brackets
            int depth = 0;
            for (int i = 0; i < arg.Length; i++)
            {
                char ch = arg[i];
                if (ch == '[') depth++;
                else if (ch == ']') depth--;
                else if (ch == ',' && depth == 0)
                {
                    // Cuts the name at the first top-level comma, so "System.Int32, mscorlib"
                    // becomes "System.Int32"; commas inside brackets do not cut.
                    return arg.Substring(0, i).Trim();
                }
            }
            return arg.Trim();
        }
    }
}
