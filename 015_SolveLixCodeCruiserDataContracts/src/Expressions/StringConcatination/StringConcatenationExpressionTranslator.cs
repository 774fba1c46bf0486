/*
 * Validates and translates templates like "text {Path}" into C# interpolated verbatim strings.
 * Both paths run the parser first and then resolve each placeholder path through the placeholder
 * extractor. A resolved context becomes context.property, a resolved field becomes a
 * parameter-based property chain, and an unresolved path becomes an error comment. The contexts
 * used are reported back to the caller. Protected virtual members let subclasses change how the
 * string, fields and contexts are written.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    /// <summary>
    /// Handle Operations intended for string concatenation, such as<code>"my text {Code.Text}"</code>
    /// </summary>
    internal class StringConcatenationExpressionTranslator : IExpressionTranslator
    {
        private readonly IStringConcatenationExpressionParser _parser;
        private readonly IPlaceHolderExtractor _placeHolderExtractor;

        public StringConcatenationExpressionTranslator(IStringConcatenationExpressionParser parser, IPlaceHolderExtractor placeHolderExtractor)
        {
            _parser = parser;
            _placeHolderExtractor = placeHolderExtractor;
        }

        public virtual ExpressionType ExpressionType => ExpressionType.StringConcatenation;

        /// <summary>
        /// Null or empty input is valid. A brace mismatch gives a single error at a 1-based
        /// position. The mismatch index 4 is reported as 5.
        /// </summary>
        public ExpressionValidationResult Validate(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts,
           IDataTypeManager typesManager)
        {
            if (string.IsNullOrEmpty(origin))
            {
                return ExpressionValidationResult.Success;
            }
            var parseResult = _parser.Parse(origin);
            if (parseResult.HasMismatch)
            {
                return new ExpressionValidationResult(new[] {
                        string.Format(Resources.ExpressionError_BraceMismatch, parseResult.MismatchSymbolIndex + 1)
                });
            }
            var errors = new List<string>();
            var globalContexts = contexts.ToList();
            foreach (var placeHolder in parseResult.PlaceHolders)
            {
                // The contexts are copied to a list once, so the enumerable is not enumerated
                // again for each placeholder.
                var phResult = _placeHolderExtractor.Extract(obj, globalContexts, typesManager, placeHolder.Path, true);
                if (!phResult.IsValid)
                {
                    errors.Add(phResult.Message);
                    // Stops at the first unresolved placeholder, so the result holds at most one
                    // extractor message.
                    break;
                }
            }
            return errors.Count == 0 ? ExpressionValidationResult.Success : new ExpressionValidationResult(errors.ToArray());
        }

        public string TranslateToCSharp(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts,
             IDataTypeManager typesManager, string parameterName,
             out IEnumerable<IGlobalContext> usedContexts)
        {
            // Empty input becomes the code text String.Empty, and usedContexts is null, as it is
            // for a mismatch.
            if (string.IsNullOrEmpty(origin))
            {
                usedContexts = null;
                return "String.Empty";
            }
            var parseResult = _parser.Parse(origin);
            if (parseResult.HasMismatch)
            {
                usedContexts = null;
                // Emits a C# comment in place of code rather than throwing.
                return "/* ERROR: expression has mismatch */";
            }
            var holdersToTranslate = new List<string>(parseResult.PlaceHolders.Length);
            var globalContexts = contexts.ToList();
            var operandsContext = new List<IGlobalContext>();
            var extractResults = parseResult.PlaceHolders
                .Select(h => _placeHolderExtractor.Extract(obj, globalContexts, typesManager, h.Path, true))
                .ToList();

            // Worked out across all placeholders before the loop, so each field translation sees
            // the same flag.
            var hasExternalSourceHolder = extractResults.Any(r => r.HasExternalSource(typesManager));
            foreach (var extractResult in extractResults)
            {
                // holdersToTranslate is filled in placeholder order, so entry n matches format
                // item {n} of the template.
                if (!extractResult.IsValid)
                {
                    holdersToTranslate.Add($"/* ERROR: Unknown field or context: {extractResult.Path}*/");
                }
                else if (extractResult.IsContext)
                {
                    // Contexts are recorded only for resolved context placeholders. Duplicates are
                    // removed by the Distinct call below.
                    operandsContext.Add(extractResult.Context);
                    holdersToTranslate.Add(TranslateContext(extractResult.Context, extractResult.ContextProperty));
                }
                else
                {
                    holdersToTranslate.Add(TranslateField(parameterName, extractResult.Properties, hasExternalSourceHolder));
                }
            }
            // Distinct is lazy and is evaluated when the caller enumerates usedContexts.
            usedContexts = operandsContext.Distinct();
            
            return TranslateToCSharp(parseResult, holdersToTranslate)?.Trim();
        }

        /// <summary>
        /// For example, template "prefix {0} {1}" with holders "o.Name" and "Ctx.Count" formats to
        /// "prefix {o.Name} {Ctx.Count}" and returns $@"prefix {o.Name} {Ctx.Count}".
        /// </summary>
        protected virtual string TranslateToCSharp(ExpressionTemplateParseResult result, List<string> expressionPlaceHolders)
        {
            var format = result.ExpressionTemplate;
            string translatedExpression;
            // Each holder is wrapped in braces so that, after string.Format fills the template, it
            // becomes an interpolation hole.
            var args = expressionPlaceHolders.Select(holder => "{" + holder + "}").ToArray();
            translatedExpression = string.Format(format, args);
            translatedExpression = "$@\"" + translatedExpression + "\"";
            return translatedExpression;
        }

        protected virtual string TranslateField(string parameterName, IDataObjectProperty[] properties, bool hasExternalSourceHolder)
        {
            // With parameter "o" and properties Code and Text, this gives "o.Code.Text". The base
            // version does not use hasExternalSourceHolder.
            return $"{parameterName}.{string.Join(".", properties.Select(p => p.CodeName))}";
        }

        protected virtual string TranslateContext(IGlobalContext context, IGlobalContextProperty property)
        {
            // Uses the code names, for example "Ctx.Count".
            return context.CodeName + $".{property.CodeName}";
        }
    }
}
