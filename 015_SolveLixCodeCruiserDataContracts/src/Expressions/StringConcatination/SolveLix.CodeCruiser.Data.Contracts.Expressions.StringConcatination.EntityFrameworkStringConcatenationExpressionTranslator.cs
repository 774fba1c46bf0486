/*
 * Turns a parsed string-concatenation template into C# source text for Entity Framework queries.
 * Placeholders become null-coalesced concatenation operands, and fields become property paths,
 * wrapped in SqlFunctions.StringConvert when numeric; the base class supplies parser and
 * extractor.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination
{

    internal sealed class EntityFrameworkStringConcatenationExpressionTranslator : StringConcatenationExpressionTranslator
    {
        public EntityFrameworkStringConcatenationExpressionTranslator(IStringConcatenationExpressionParser parser, IPlaceHolderExtractor placeHolderExtractor) : base(parser, placeHolderExtractor)
        {
        }

        public override ExpressionType ExpressionType
        {
            get { return ExpressionType.EFStringConcatenation; }
        }

        protected override string TranslateToCSharp(ExpressionTemplateParseResult result, List<string> expressionPlaceHolders)
        {
            string expressionTemplate = result.ExpressionTemplate;
            string expression;

            // Each placeholder becomes a closing quote, a null-guarded operand and an opening
            // quote, so "Name: {0}" with holder x.Name formats to Name: " + (x.Name ?? "") + ".
            string[] placeHolderReplacements = expressionPlaceHolders.Select(holder => @""" + (" + holder + @" ?? """") + """).ToArray();
            expression = string.Format(expressionTemplate, placeHolderReplacements);
            // Wrapping gives "Name: " + (x.Name ?? "") + "", whose trailing + "" the replacements
            // below drop.
            expression = @"""" + expression + "\"";

            // Removes the empty string literals left over by the concatenation.
            expression = expression.Replace(@"+ """" +", "+").Replace(@""""" +", string.Empty).Replace(@"+ """"", string.Empty);
            return expression;
        }

        protected override string TranslateField(string parameterName, IDataObjectProperty[] properties, bool hasExternalSourceHolder)
        {
            // Properties must be non-empty, since Last throws otherwise; the path joins each
            // CodeName, e.g. p.Order.Total.
            string expression = parameterName + "." + string.Join(".", properties.Select(p => p.CodeName));
            IDataObjectProperty property = properties.Last();

            if (property.DataTypeKey == DataTypeGuids.String || hasExternalSourceHolder)
            {
                return expression;
            }

            if (new[] {
            DataTypeGuids.SByte,
            DataTypeGuids.Byte,
            DataTypeGuids.Short,
            DataTypeGuids.UShort,
            DataTypeGuids.Int,
            DataTypeGuids.UInt,
            DataTypeGuids.Long,
            DataTypeGuids.ULong
        }.Contains(property.DataTypeKey))
            {
                // StringConvert accepts double? or decimal?, so integers are cast to double?
                // first.
                return $"SqlFunctions.StringConvert((double?){expression})";
            }

            if (property.DataTypeKey == DataTypeGuids.Decimal)
            {
                return $"SqlFunctions.StringConvert({expression})";
            }

            if (property.DataTypeKey == DataTypeGuids.Float || property.DataTypeKey == DataTypeGuids.Double)
            {
                return $"SqlFunctions.StringConvert({expression})";
            }

            // Unsupported types yield a C# comment instead of an expression, so generated code
            // carries the message rather than this method throwing.
            return $"/* ERROR: field {expression} with unsupported type {property.DataTypeKey} */";
        }

    }

}
