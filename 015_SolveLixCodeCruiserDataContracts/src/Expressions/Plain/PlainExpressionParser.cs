/*
 * Turns a plain expression into a string.Format template plus an ordered list of placeholders, or
 * into a mismatch result holding the index of the offending character. One left-to-right scan
 * copies ordinary text into the template and gathers text between braces as a placeholder name,
 * which it replaces with "{n}". Braces inside quoted literals are doubled so the template stays
 * valid for string.Format. Text in parentheses inside a placeholder is collected raw and parsed by
 * a recursive Parse call, and the child result is attached to the matching "name()" segment.
 * Example: "Total {Order.Lines.Sum({Price})}" gives template "Total {0}" and one placeholder with
 * parts Order, Lines and an aggregate Sum whose child template is "{0}" over Price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Plain
{
    public sealed class PlainExpressionParser : IPlainExpressionParser
    {
        /// <summary>
        /// A null origin throws NullReferenceException at the first Length read. An empty origin
        /// returns an empty template with no placeholders.
        /// </summary>
        public PlainParseResult Parse(string origin)
        {
            var result = new StringBuilder(origin.Length);

            var placeHolders = new List<PlainParseResult.PlaceHolder>();
            var childResults = new List<PlainParseResult>();

            // While an aggregate argument is being read, prevResult holds the outer template and
            // result collects the argument's raw text. isPath is true for that stretch, so braces,
            // quotes and nested parentheses are copied unchanged for the child parse.
            // functionDepth counts the open parentheses, and the argument ends when a ')' brings
            // it back to 0.
            StringBuilder prevResult = null;
            var isPath = false;

            var functionDepth = 0;

            // Collects the current placeholder's name, with "()" standing in for each aggregate
            // argument, e.g. "Order.Lines.Sum()".
            var placeHolderStart = new StringBuilder(20);
            var placeHolderMode = false;

            for (var index = 0; index < origin.Length; index++)
            {
                var symbol = origin[index];
                switch (symbol)
                {
                    // Character literal: exactly one character, optionally preceded by one
                    // backslash, between single quotes. At least two characters must follow the
                    // opening quote. Quotes are rejected in a placeholder name but allowed inside
                    // an argument.
                    case '\'':
                        if (placeHolderMode && !isPath)
                        {
                            return PlainParseResult.MismatchResult(origin, index);
                        }
                        if (origin.Length - index - 1 < 2)
                        {
                            return PlainParseResult.MismatchResult(origin, origin.Length - 1);
                        }

                        result.Append(symbol);
                        index++;
                        symbol = origin[index];

                        if (symbol == '\\')
                        {
                            if (origin.Length - index - 1 < 2)
                            {
                                return PlainParseResult.MismatchResult(origin, origin.Length - 1);
                            }

                            result.Append(symbol);
                            index++;
                            symbol = origin[index];
                        }

                        // Outside an argument a brace is doubled, so '{' becomes '{{' in the
                        // template. Inside an argument it is kept as is, because the child parse
                        // escapes it.
                        result.Append(isPath ? symbol.ToString() : Escape(symbol));
                        index++;
                        symbol = origin[index];
                        if (symbol != '\'')
                        {
                            return PlainParseResult.MismatchResult(origin, index);
                        }

                        result.Append(symbol);

                        break;
                    // A lone '@' is copied as text; only '@' followed directly by a quote opens a
                    // verbatim string.
                    case '@':
                    case '\"':
                        var verbatim = false;
                        if (symbol == '@')
                        {
                            if (placeHolderMode && !isPath)
                            {
                                return PlainParseResult.MismatchResult(origin, index);
                            }
                            if (origin.Length - index - 1 == 0)
                            {
                                return PlainParseResult.MismatchResult(origin, index);
                            }

                            result.Append(symbol);
                            if (origin.Length - index - 1 <= 0 || origin[index + 1] != '\"')
                            {
                                break;
                            }

                            index++;
                            symbol = origin[index];
                            verbatim = true;
                        }

                        if (placeHolderMode && !isPath)
                        {
                            return PlainParseResult.MismatchResult(origin, index);
                        }
                        if (origin.Length - index - 1 == 0)
                        {
                            return PlainParseResult.MismatchResult(origin, index);
                        }

                        result.Append(symbol);

                        // isSlash marks that the previous character was an escape. That is a
                        // backslash in a regular string, or a quote in a verbatim string, where a
                        // doubled quote stands for one quote.
                        var isSlash = false;
                        do
                        {
                            index++;
                            symbol = origin[index];

                            // In a verbatim string, a quote followed by any other character closes
                            // the string. index steps back onto that quote so the outer loop's
                            // increment resumes just after it.
                            if (isSlash && verbatim && symbol != '\"')
                            {
                                index--;
                                symbol = origin[index];
                                break;
                            }

                            result.Append(isPath ? symbol.ToString() : Escape(symbol));

                            if (!isSlash)
                            {
                                if (verbatim && symbol == '\"' || !verbatim && symbol == '\\')
                                {
                                    isSlash = true;
                                    continue;
                                }
                                if (symbol == '\"')
                                {
                                    break;
                                }
                            }

                            isSlash = false;
                        } while (origin.Length - index - 1 > 0);

                        // Running out of input before a closing quote leaves a non-quote symbol
                        // and gives a mismatch.
                        if (symbol != '\"')
                        {
                            return PlainParseResult.MismatchResult(origin, index);
                        }
                        break;
                    // Outside an argument every '{' opens a placeholder and is not copied, and a
                    // nested '{' is rejected. The brace reaches the template only when the
                    // placeholder closes.
                    case '{':
                        if (isPath)
                        {
                            result.Append(symbol);
                        }
                        else
                        {
                            if (placeHolderMode)
                            {
                                return PlainParseResult.MismatchResult(origin, index);
                            }
                            placeHolderMode = true;
                        }
                        break;
                    case '}':
                        if (isPath)
                        {
                            result.Append(symbol);
                        }
                        else
                        {
                            if (!placeHolderMode)
                            {
                                return PlainParseResult.MismatchResult(origin, index);
                            }
                            // Closing needs an open placeholder with a non-empty name. Argument
                            // text never enters placeHolderStart, so dots inside arguments do not
                            // affect the split on '.'.
                            if (placeHolderStart.Length == 0)
                            {
                                return PlainParseResult.MismatchResult(origin, index);
                            }
                            var parts = placeHolderStart.ToString().Split('.');

                            var partsList = new PlainParseResult.PlaceHolderPart[parts.Length];

                            var fullNameIndex = 0;
                            var childIndex = 0;
                            PlainParseResult.AggregatePlaceHolderPart lastPlainPart = null;
                            for (var nameIndex = 0; nameIndex < parts.Length; nameIndex++)
                            {
                                var placeHolderFullName = parts[nameIndex];

                                // An empty segment, as in "{a..b}" or "{.a}", is a mismatch.
                                if (string.IsNullOrEmpty(placeHolderFullName))
                                {
                                    return PlainParseResult.MismatchResult(origin, fullNameIndex);
                                }

                                // Child results are consumed in the order their arguments closed,
                                // which is the left-to-right order of the "()" segments.
                                if (placeHolderFullName.EndsWith("()"))
                                {
                                    var aggregateExpression = childResults[childIndex++];

                                    // Only the latest aggregate keeps IsLast true. In
                                    // "{A.Where(..).B.Sum(..)}", Where ends with false and Sum
                                    // with true.
                                    if (lastPlainPart != null)
                                    {
                                        lastPlainPart.IsLast = false;
                                    }

                                    partsList[nameIndex] = lastPlainPart =
                                        new PlainParseResult.AggregatePlaceHolderPart(
                                            placeHolderFullName.Substring(0, placeHolderFullName.Length - 2),
                                            aggregateExpression)
                                            {
                                                IsLast = true,
                                            };
                                    fullNameIndex = placeHolderFullName.Length + 1 + aggregateExpression.Origin.Length;
                                }
                                else
                                {
                                    partsList[nameIndex] = new PlainParseResult.PathPlaceHolderPart(placeHolderFullName);
                                    fullNameIndex = placeHolderFullName.Length + 1;
                                }
                            }

                            // Placeholders are numbered in the order they close, so the n-th one
                            // becomes "{n}" in the template.
                            var placeholderIndex = placeHolders.Count;
                            placeHolders.Add(new PlainParseResult.PlaceHolder(partsList));
                            result.Append('{');
                            result.Append(placeholderIndex);
                            result.Append('}');

                            placeHolderStart.Clear();
                            // A new list per placeholder keeps child results from being matched to
                            // the next placeholder's segments.
                            childResults = new List<PlainParseResult>();
                            placeHolderMode = false;
                        }
                        break;
                    // The '(' is recorded in the name only at the outer level, and the ')' in the
                    // matching branch below, giving the "name()" marker.
                    case '(':
                        if (placeHolderMode && functionDepth == 0)
                        {
                            placeHolderStart.Append(symbol);
                        }
                        if (isPath)
                        {
                            functionDepth++;
                            result.Append(symbol);
                        }
                        else if (placeHolderMode)
                        {
                            // A new builder keeps the argument text apart from the outer template
                            // until the closing ')'.
                            prevResult = result;
                            result = new StringBuilder();

                            isPath = true;

                            functionDepth++;
                        }
                        else
                        {
                            result.Append(symbol);
                        }
                        break;
                    case ')':
                        if (placeHolderMode && functionDepth == 1)
                        {
                            placeHolderStart.Append(symbol);
                        }
                        if (isPath)
                        {
                            functionDepth--;
                            if (functionDepth == 0)
                            {
                                var sResult = result.ToString();
                                result = prevResult;
                                var parseResult = Parse(sResult);
                                if (parseResult.HasMismatch)
                                {
                                    // Maps the child's index back into origin: the argument fills
                                    // the sResult.Length characters just before this ')'. Example:
                                    // in "{X.Sum(a})" the child "a}" fails at 1, and 9 - 2 + 1 = 8
                                    // points at the '}'.
                                    return PlainParseResult.MismatchResult(origin,
                                        index - sResult.Length + parseResult.MismatchSymbolIndex);
                                }
                                childResults.Add(parseResult);
                                isPath = false;
                            }
                            else
                            {
                                result.Append(symbol);
                            }
                        }
                        else
                        {
                            result.Append(symbol);
                        }
                        break;
                    // Name characters go to placeHolderStart; everything else, including argument
                    // text, goes to whichever builder result holds at the moment.
                    default:
                        if (placeHolderMode && !isPath)
                        {
                            placeHolderStart.Append(symbol);
                        }
                        else
                        {
                            result.Append(symbol);
                        }
                        break;
                }
            }

            // An unclosed placeholder, including one whose argument never closed, is a mismatch at
            // the last character.
            if (placeHolderMode)
            {
                return PlainParseResult.MismatchResult(origin, origin.Length - 1);
            }

            return new PlainParseResult(origin, result.ToString(), placeHolders.ToArray(), -1);
        }

        /// <summary>
        /// Doubles braces so string.Format treats them as literal text; other characters pass
        /// through unchanged.
        /// </summary>
        private static string Escape(char symbol)
        {
            switch (symbol)
            {
                case '{':
                    return "{{";
                case '}':
                    return "}}";
                default:
                    return symbol.ToString();
            }
        }
    }
}
