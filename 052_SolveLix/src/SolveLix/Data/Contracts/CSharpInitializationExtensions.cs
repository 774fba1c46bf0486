/*
 * StringBuilder extensions that write C# object-creation source text. Each returns the same
 * builder, so a constructor call and its initializer block can be chained.
 */
using System.Collections.Generic;
using System.Text;

namespace SolveLix.Data.Contracts
{
    public static class CSharpInitializationExtensions
    {
        /// <summary>
        /// Appends "new Name(a, b)" with the arguments joined by ", "; with no arguments it gives
        /// "new Name()".
        /// </summary>
        public static StringBuilder CtorCreate(this StringBuilder sbuilder, string className, params string[] constructorParams)
        {
            sbuilder.AppendFormat("new {0}({1})", className, string.Join(", ", constructorParams));
            return sbuilder;
        }

        /// <summary>
        /// Writes each pair as "Key = Value," on its own line between braces, so the last entry
        /// also ends with a comma.
        /// </summary>
        public static StringBuilder CtorInitialization(this StringBuilder sbuilder, params KeyValuePair<string, string>[] propertyValues)
        {
            sbuilder.AppendLine("{");
            foreach (var pair in propertyValues)
            {
                sbuilder.AppendFormat("{0} = {1}", pair.Key, pair.Value);
                sbuilder.AppendLine(",");
            }
            sbuilder.AppendLine("}");
            return sbuilder;
        }
    }
}
