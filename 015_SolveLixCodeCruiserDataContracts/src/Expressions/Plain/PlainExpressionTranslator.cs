/*
 * Checks plain expressions against a data object and turns them into C# source text. Both public
 * entry points parse with the injected parser, then walk each placeholder's parts through the
 * placeholder extractor. A path part resolves a property on the current object and, for a
 * navigation property, moves on to the related object. An aggregate part recurses into its
 * argument's placeholders against that object. Validate gathers error messages; TranslateToCSharp
 * builds one code fragment per placeholder, substitutes them into the template and records the
 * global contexts used.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Plain
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    internal sealed class PlainExpressionTranslator : IExpressionTranslator
    {
        /// <summary>
        /// The nesting level is appended to form lambda parameter names: obj1 for a first-level
        /// aggregate argument and obj2 inside it, so nested lambdas use different names.
        /// </summary>
        private const string ParameterSuffix = "obj";
        private readonly IPlainExpressionParser _parser;
        private readonly IPlaceHolderExtractor _placeHolderExtractor;

        public PlainExpressionTranslator(IPlainExpressionParser parser, IPlaceHolderExtractor placeHolderExtractor)
        {
            _parser = parser;
            _placeHolderExtractor = placeHolderExtractor;
        }

        public ExpressionType ExpressionType
            => Expressions.ExpressionType.Plain;

        public ExpressionValidationResult Validate(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager)
        {
            if (string.IsNullOrEmpty(origin))
            {
                return ExpressionValidationResult.Success;
            }

            var parseResult = _parser.Parse(origin);

            if (parseResult.HasMismatch)
            {
                // The stored index is zero-based and the message is one-based, so a mismatch at
                // index 8 is reported as position 9.
                return new ExpressionValidationResult(new [] {string.Format(Resources.ExpressionError_BraceMismatch, parseResult.MismatchSymbolIndex + 1)});
            }

            var validationErrors = Validate(obj, contexts.ToList(), typesManager, parseResult.PlaceHolders);

            return validationErrors.Count == 0 ? ExpressionValidationResult.Success : new ExpressionValidationResult(validationErrors.ToArray());
        }

        /// <summary>
        /// Returns every error found; an empty list means valid. Aggregate arguments recurse with
        /// the object reached so far as their root.
        /// </summary>
        private List<string> Validate(IDataObject obj, IReadOnlyCollection<IGlobalContext> contexts, IDataTypeManager typesManager, IEnumerable<PlainParseResult.PlaceHolder> placeHolders)
        {
            var validationErrors = new List<string>();
            foreach (var placeHolder in placeHolders)
            {
                // A two-part placeholder ending in a path is checked as one dotted name, so the
                // extractor can match "Context.Property" against a global context.
                if (placeHolder.Parts.Length == 2 && placeHolder.Parts.Last().Type == PlainParseResult.PlaceHolderPartType.Path)
                {
                    var extractResult = _placeHolderExtractor.Extract(obj, contexts, typesManager, placeHolder.ToString('.'), false);

                    if (!extractResult.IsValid)
                    {
                        validationErrors.Add(extractResult.Message);
                    }
                }
                else
                {
                    // currentObj is the object the next part resolves against; lastProperty is the
                    // property the previous path part ended on.
                    var currentObj = obj;
                    IDataObjectProperty lastProperty = null;
                    var failed = false;
                    foreach (var placeholderPart in placeHolder.Parts)
                    {
                        switch (placeholderPart.Type)
                        {
                            case PlainParseResult.PlaceHolderPartType.Path:
                                if (currentObj == null)
                                {
                                    validationErrors.Add(string.Format(Resources.ExpressionError_CantFindCurrentObject));
                                    failed = true;
                                    // A break here leaves only the switch; failed then ends the
                                    // part loop below.
                                    break;
                                }
                                var extractResult = _placeHolderExtractor.Extract(currentObj, contexts, typesManager, placeholderPart.Name, false);

                                if (!extractResult.IsValid)
                                {
                                    validationErrors.Add(extractResult.Message);
                                    failed = true;
                                    break;
                                }
                                if (extractResult.IsDataObjectProperty)
                                {
                                    lastProperty = extractResult.Properties.Last();

                                    // A navigation property moves the walk to the related object.
                                    // Any other property leaves no object, so a later path or
                                    // aggregate part fails with CantFindCurrentObject.
                                    currentObj = (lastProperty as INavigationDataObjectProperty)?.DataObject;
                                }
                                else
                                {
                                    currentObj = null;
                                    lastProperty = null;
                                }

                                break;
                            case PlainParseResult.PlaceHolderPartType.Aggregate:
                                // An aggregate needs a preceding property to aggregate over, so it
                                // cannot be the first part.
                                if (currentObj == null || lastProperty == null)
                                {
                                    validationErrors.Add(string.Format(Resources.ExpressionError_CantFindCurrentObject));
                                    failed = true;
                                    break;
                                }
                                if (lastProperty.FieldType == EntityFieldType.Plain)
                                {
                                    validationErrors.Add(string.Format(Resources.ExpressionError_AggregateToPlainField, currentObj.Name, lastProperty.Name));
                                    failed = true;
                                    break;
                                }
                                // Child errors are added without setting failed, so the walk
                                // continues to later parts.
                                validationErrors.AddRange(Validate(currentObj, contexts, typesManager, ((PlainParseResult.AggregatePlaceHolderPart) placeholderPart).Expression.PlaceHolders));
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        if (failed)
                        {
                            break;
                        }
                    }

                    // A placeholder must end on a value: a final path part whose field is not
                    // Plain is reported as FieldNotValueType. Placeholders ending in an aggregate
                    // skip this check.
                    if (!failed &&
                        lastProperty != null &&
                        placeHolder.Parts.Last().Type == PlainParseResult.PlaceHolderPartType.Path &&
                        lastProperty.FieldType != EntityFieldType.Plain)
                    {
                        validationErrors.Add(string.Format(Resources.ExpressionError_FieldNotValueType, placeHolder));
                    }
                }
            }

            return validationErrors;
        }

        /// <summary>
        /// Returns "default" for an empty expression and an error comment for a mismatch, with
        /// usedContexts null in both cases. Otherwise usedContexts lists each used context once.
        /// </summary>
        public string TranslateToCSharp(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, string parameterName, out IEnumerable<IGlobalContext> usedContexts)
        {
            if (string.IsNullOrEmpty(origin))
            {
                usedContexts = null;

                return "default";
            }

            var parseResult = _parser.Parse(origin);

            if (parseResult.HasMismatch)
            {
                usedContexts = null;

                return "/* ERROR: expression has mismatch */";
            }

            var usedContextsList = new List<IGlobalContext>();
            var result = TranslateToCSharp(parseResult, obj, contexts.ToList(), typesManager, parameterName, 1, usedContextsList);

            usedContexts = usedContextsList.Distinct();

            return result;
        }

        /// <summary>
        /// usedContexts is shared across the recursion, so contexts used in nested arguments are
        /// collected too. Each placeholder adds exactly one entry to parts, which keeps parts
        /// aligned with the template's {n} slots.
        /// </summary>
        string TranslateToCSharp(PlainParseResult result, IDataObject obj, IReadOnlyCollection<IGlobalContext> contexts, IDataTypeManager typesManager, string parameterName, int level, List<IGlobalContext> usedContexts)
        {
            var parts = new List<string>(result.PlaceHolders.Length);

            foreach (var placeHolder in result.PlaceHolders)
            {
                if (placeHolder.Parts.Length == 2 && placeHolder.Parts.Last().Type == PlainParseResult.PlaceHolderPartType.Path)
                {
                    var extractResult = _placeHolderExtractor.Extract(obj, contexts, typesManager, placeHolder.ToString('.'), false);

                    if (!extractResult.IsValid)
                    {
                        parts.Add($"/* ERROR: Unknown field or context: {placeHolder}*/");
                        continue;
                    }

                    // A context placeholder becomes "ContextCodeName.PropertyCodeName" and skips
                    // the part walk. A valid non-context result falls through to the walk below.
                    if (extractResult.IsContext)
                    {
                        parts.Add($"{extractResult.Context.CodeName}.{extractResult.ContextProperty.CodeName}");
                        usedContexts.Add(extractResult.Context);
                        continue;
                    }
                }

                var currentObj = obj;
                // Only the first path part is prefixed with the parameter name; later parts start
                // with a dot and chain onto it.
                var first = true;
                var sb = new StringBuilder();
                foreach (var placeholderPart in placeHolder.Parts)
                {
                    switch (placeholderPart.Type)
                    {
                        case PlainParseResult.PlaceHolderPartType.Path:
                            var extractResult = _placeHolderExtractor.Extract(currentObj, contexts, typesManager, placeholderPart.Name, false);

                            // An invalid part appends an error comment to this placeholder's own
                            // text, so later format indexes stay aligned. Code below still reads
                            // Properties.
                            if (!extractResult.IsValid)
                            {
                                sb.Append("/* ERROR: Unknown field or context: " + placeholderPart.Name +
                                           "*/");
                            }
                            if (extractResult.IsDataObjectProperty)
                            {
                                // Example with parameter p and code names equal to the names: for
                                // "{Order.Lines.Sum({Price})}", Order gives "p.Order" and Lines
                                // gives ".Lines". Sum then adds ".Select(obj1 =>
                                // obj1.Price).DefaultIfEmpty(0).Sum()".
                                sb.Append(TranslateField((first ? parameterName : null) + ".", extractResult.Properties));

                                currentObj = (extractResult.Properties.Last() as INavigationDataObjectProperty)?.DataObject;
                            }
                            else
                            {
                                currentObj = null;
                            }
                            break;
                        case PlainParseResult.PlaceHolderPartType.Aggregate:
                            var aggregatePlaceHolderPart = ((PlainParseResult.AggregatePlaceHolderPart) placeholderPart);
                            var expressionParameterName = ParameterSuffix + level;
                            // The argument is translated with currentObj as its root and
                            // parameterName set to this lambda's name, so its first path part
                            // starts with that name.
                            var translatedExpression = TranslateToCSharp(aggregatePlaceHolderPart.Expression, currentObj,
                                contexts, typesManager, expressionParameterName, level + 1, usedContexts);
                            // The last aggregate projects with Select and supplies 0 for an empty
                            // sequence first, so Max over no items yields 0 instead of throwing.
                            // An earlier aggregate is emitted as a call taking the lambda
                            // directly, e.g. ".Where(obj1 => ...)".
                            if (aggregatePlaceHolderPart.IsLast)
                            {
                                sb.AppendFormat(".Select({1} => {2}).DefaultIfEmpty(0).{0}()", aggregatePlaceHolderPart.Name, expressionParameterName,
                                    translatedExpression);
                            }
                            else
                            {
                                sb.AppendFormat(".{0}({1} => {2})", aggregatePlaceHolderPart.Name, expressionParameterName, translatedExpression);
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    first = false;
                }

                parts.Add(sb.ToString());
                sb.Clear();
            }

            // Replaces each {n} with parts[n] and turns the doubled braces from quoted literals
            // back into single ones.
            return string.Format(result.ExpressionTemplate, parts.ToArray());
        }

        /// <summary>
        /// Joins the code names of the extracted property chain. Example: properties Order and
        /// Lines with "p." give "p.Order.Lines".
        /// </summary>
        private static string TranslateField(string parameterName, IDataObjectProperty[] properties)
        {
            return string.IsNullOrEmpty(parameterName)
                ? string.Join(".", properties.Select(p => p.CodeName))
                : $"{parameterName}{string.Join(".", properties.Select(p => p.CodeName))}";
        }
    }
}
