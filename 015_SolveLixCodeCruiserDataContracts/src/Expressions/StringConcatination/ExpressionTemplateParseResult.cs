using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination
{
    /// <summary>
    /// Defines result of <see cref="IStringConcatenationExpressionParser"/> operation.
    /// </summary>
    public sealed class ExpressionTemplateParseResult
    {
        private readonly int _mismatchSymbolIndex;
        /// <summary>
        /// A mismatch result has no template and no placeholders; index gives the position of the
        /// offending character.
        /// </summary>
        public static ExpressionTemplateParseResult MismatchResult(string origin, int index) => new ExpressionTemplateParseResult(origin, null, Array.Empty<PlaceHolder>(), index);

        /// <summary>
        /// One distinct placeholder from a template; its position in PlaceHolders is the number
        /// used in the format string.
        /// </summary>
        public struct PlaceHolder
        {
            public PlaceHolder(string path, string formatting)
            {
                Path = path;
                Formatting = formatting;
            }

            /// <summary>
            /// C# expression of the placeholder
            /// </summary>
            public string Path { get; }
            /// <summary>
            /// Formatting guide-line of the placeholder
            /// </summary>
            public string Formatting { get; }
            /// <summary>
            /// Is placeholder has formatting
            /// </summary>
            public bool HasFormatting => !string.IsNullOrEmpty(Formatting);
        }
        /// <summary>
        /// A mismatch index of -1 or lower means parsing succeeded.
        /// </summary>
        public ExpressionTemplateParseResult(string origin, string expressionTemplate, PlaceHolder[] placeHolders, int mismatchSymbolIndex)
        {
            Origin = origin;
            ExpressionTemplate = expressionTemplate;
            PlaceHolders = placeHolders;
            _mismatchSymbolIndex = mismatchSymbolIndex;
        }

        /// <summary>
        /// Source expression
        /// </summary>
        public string Origin { get; }
        /// <summary>
        /// The result expression
        /// </summary>
        public string ExpressionTemplate { get; }
        /// <summary>
        /// Placeholders list to be resolved before translation
        /// </summary>
        public PlaceHolder[] PlaceHolders { get; }
        /// <summary>
        /// Is parsing mismatch
        /// </summary>
        public bool HasMismatch => _mismatchSymbolIndex >= 0;
        /// <summary>
        /// Returns index of the symbol that failed (use <see cref="HasMismatch"/> for validation)
        /// </summary>
        public int MismatchSymbolIndex => _mismatchSymbolIndex;
    }
}
