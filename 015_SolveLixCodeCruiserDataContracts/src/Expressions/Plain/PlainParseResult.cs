/*
 * Holds the outcome of parsing a plain expression. It keeps the source text, a string.Format
 * template with {n} slots, and the placeholders that fill those slots in order. It also keeps the
 * zero-based index of the first bad character, or -1 on success. Each placeholder is a chain of
 * parts: a path part is a name, and an aggregate part also carries the parse result of its
 * parenthesized argument.
 */
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Plain
{
    public class PlainParseResult
    {
        /// <summary>
        /// A mismatch result has a null template and no placeholders, so callers check HasMismatch
        /// before using either.
        /// </summary>
        public static PlainParseResult MismatchResult(string origin, int index)
            => new PlainParseResult(origin, null, Array.Empty<PlaceHolder>(), index);

        public PlainParseResult(string origin, string expressionTemplate, PlaceHolder[] placeHolders, int mismatchSymbolIndex)
        {
            Origin = origin;
            ExpressionTemplate = expressionTemplate;
            // A null array is replaced by an empty one, so PlaceHolders is never null.
            PlaceHolders = placeHolders ?? Array.Empty<PlaceHolder>();
            MismatchSymbolIndex = mismatchSymbolIndex;
        }

        public string Origin { get; }

        public string ExpressionTemplate { get; }

        public PlaceHolder[] PlaceHolders { get; }

        public int MismatchSymbolIndex { get; }

        public bool HasMismatch => MismatchSymbolIndex >= 0;

        public bool IsEmpty => string.IsNullOrEmpty(Origin);

        public override string ToString()
        {
            var result = HasMismatch ? $"Mismatch: {MismatchSymbolIndex}" : $"Template: {ExpressionTemplate}, Fields: {PlaceHolders.Length}";

            return $"Origin: {Origin}, Result-{result}";
        }

        public class PlaceHolder
        {
            public PlaceHolder(params PlaceHolderPart[] parts)
            {
                Parts = parts;
            }

            public PlaceHolderPart[] Parts { get; }

            /// <summary>
            /// Joins the parts with dots, rebuilding text close to the source, e.g.
            /// "Order.Lines.Sum({Price})"; the translator puts this text into error messages.
            /// </summary>
            public override string ToString()
            {
                return ToString(".");
            }

            public string ToString(char separator)
            {
                return ToString(separator.ToString());
            }

            public string ToString(string separator)
            {
                return string.Join<PlaceHolderPart>(separator, Parts);
            }
        }

        public  sealed class PathPlaceHolderPart : PlaceHolderPart
        {
            public PathPlaceHolderPart(string name) : base(name)
            {
            }

            public override PlaceHolderPartType Type => PlaceHolderPartType.Path;
        }

        public sealed class AggregatePlaceHolderPart : PlaceHolderPart
        {
            public AggregatePlaceHolderPart(string name, PlainParseResult expression) : base(name)
            {
                Name = name;
                Expression = expression;
            }

            public override PlaceHolderPartType Type => PlaceHolderPartType.Aggregate;

            public PlainParseResult Expression { get; set; }

            public override string ToString()
            {
                // Puts the argument's source text back in parentheses after the name.
                return Name + "(" +Expression.Origin  + ")";
            }
        }

        public enum PlaceHolderPartType
        {
            Path,
            Aggregate
        }

        public abstract class PlaceHolderPart
        {
            public abstract PlaceHolderPartType Type { get; }

            protected PlaceHolderPart(string name)
            {
                Name = name;
            }

            public string Name { get; protected set; }
            /// <summary>
            /// Set by the parser: true only on the last aggregate part of a placeholder; path parts
            /// keep the default false.
            /// </summary>
            public bool IsLast { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
