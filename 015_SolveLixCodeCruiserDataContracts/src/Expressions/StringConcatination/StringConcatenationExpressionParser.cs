/*
 * Scans a template string one character at a time and rewrites each brace expression as a numbered
 * format item. The expression texts are collected as placeholders and split into path and
 * formatting. Doubled braces are kept escaped. Any unbalanced or empty brace stops the scan and
 * returns a mismatch result with the index of the failing character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination
{
    public sealed class StringConcatenationExpressionParser : IStringConcatenationExpressionParser
    {
        /// <summary>
        /// Parse C# string concatenation format expression string. Such as: <code>"my text with {Code.Name.Text}"</code>
        /// Result expression do not have ANY C# syntax later as format placeholders such as <code>{0}</code>
        /// Plus <paramref name="expressionPlaceHolders"/> which are sequence of placeholders extracted from string quote.
        /// User can locate variable name by specific format placeholder by order.
        /// </summary>
        /// <param name="origin"></param> <code>@"prefix text {Context.Parameters.Name.Text:F2} {Context.Parameters.Count:i}"</code>
        /// <returns>
        /// Result expression <code>@"prefix text {0} {1}"</code>
        /// ExpressionPlaceHolders = <code>{ Context.Parameters.Name.Text, Context.Parameters.Count}</code>
        /// </returns>
        public ExpressionTemplateParseResult Parse(string origin)
        {
            // result holds the template under construction, and expression collects the text of
            // the current placeholder. placeholders keeps each distinct expression text in its
            // order of first appearance.
            var result = new StringBuilder(origin.Length);
            var expression = new StringBuilder(20);
            var placeholders = new List<string>();
            bool isInExpression = false;
            for (int i = 0; i < origin.Length; i++)
            {
                char c = origin[i];
                switch (c)
                {
                    // A "{" while text is collected means a nested brace, which is a mismatch. A
                    // second "{" straight after an opening one is an escaped brace: "{{" is
                    // written back as "{{" and expression mode ends.
                    case '{':
                        if (expression.Length != 0)
                        {
                            return ExpressionTemplateParseResult.MismatchResult(origin, i);
                        }
                        if (isInExpression)
                        {
                            result.Append('{');
                            result.Append('{');
                            isInExpression = false;
                        }
                        else
                        {
                            isInExpression = true;
                        }
                        break;
                    case '}':
                        // "{}" has no expression and is a mismatch. Equal texts reuse their index,
                        // so "{A} {A}" gives "{0} {0}" with one placeholder. Text is compared with
                        // its formatting, so "{A:F2}" and "{A}" become two placeholders.
                        if (isInExpression)
                        {
                            if (expression.Length == 0)
                            {
                                return ExpressionTemplateParseResult.MismatchResult(origin, i);
                            }
                            var exp = expression.ToString();
                            var key = placeholders.IndexOf(exp);
                            if (key < 0)
                            {
                                key = placeholders.Count;
                                placeholders.Add(exp);
                            }
                            result.Append('{');
                            result.Append(key);
                            result.Append('}');
                            expression.Clear();
                            isInExpression = false;
                        }
                        else if (i + 1 < origin.Length && origin[i + 1] == '}')
                        {
                            result.Append('}');
                            result.Append('}');
                            i++;
                        }
                        else
                        {
                            return ExpressionTemplateParseResult.MismatchResult(origin, i);
                        }
                        break;
                    default:
                        // Characters inside braces, including any ":" formatting, go to the
                        // expression and never into the template.
                        if (isInExpression)
                        {
                            expression.Append(c);
                        }
                        else
                        {
                            result.Append(c);
                        }

                        break;
                }
            }
            // An unclosed brace is reported at the last character. For example, "a {X" fails at
            // index 3.
            if (isInExpression)
            {
                return ExpressionTemplateParseResult.MismatchResult(origin, origin.Length - 1);
            }
            else
            {
                // For example, "a {X} b {{c}}" gives the template "a {0} b {{c}}" and one
                // placeholder, X. A -1 mismatch index marks success.
                return new ExpressionTemplateParseResult(origin, result.ToString(), placeholders.Select(ToPlaceHolder).ToArray(), -1);
            }
        }

        /// <summary>
        /// Splits at the first colon, so "Count:i" gives path "Count" and formatting "i". A
        /// trailing colon, as in "Name:", keeps the whole text as the path with no formatting.
        /// </summary>
        private static ExpressionTemplateParseResult.PlaceHolder ToPlaceHolder(string value)
        {
            var index = value.IndexOf(':');
            if (index < 0 || index == value.Length - 1)
            {
                return new ExpressionTemplateParseResult.PlaceHolder(value, null);
            }
            else
            {
                var path = value.Substring(0, index);
                var format = value.Substring(index + 1);
                return new ExpressionTemplateParseResult.PlaceHolder(path, format);
            }
        }
    }
}
