/*
 * Gathers static helpers for producing and reading T-SQL scripts: it normalizes server and
 * instance names, strips bracket, quote and N'...' escaping, and picks a string comparer from
 * collation names. It also splits a script at delimiter lines and turns a SqlException's errors
 * into line-shifted user messages. The nested TextWorker finds expressions outside comments,
 * strings and bracketed names, and wraps text or bytes into width-limited script lines joined by a
 * postfix and a line break. Settings supplies the widths and separators that the nested
 * ValueConverter passes in as defaults. Types builds a shared descriptor table lazily on first
 * use.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using SolveLix.Database.Contracts;
using SolveLix.Database.MySQL.Types;
using SolveLix.Database.Utils;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Utils;

#endregion

namespace SolveLix.Database.MySQL.Helper
{
    public static partial class MySQLHelper
    {
        #region constants

        /// <summary>
        /// Earliest and latest values of the range that SQL Server's datetime type accepts; as
        /// public static non-readonly fields they can be reassigned by any caller.
        /// </summary>
        public static DateTime MinSQLDate = new DateTime(1753, 1, 1);
        public static DateTime MaxSQLDate = new DateTime(9999, 12, 31);

        #endregion

        #region Server name

        /// <summary>
        /// Aliases that all mean the local machine; the array is built once, on first access
        /// through LocalServerNames.
        /// </summary>
        private static readonly Lazy<string[]> _localServerNames = new Lazy<string[]>(() => new[]
                                                                                       {
                                                                                           "127.0.0.1",
                                                                                           "localhost",
                                                                                           "(local)",
                                                                                           "."
                                                                                       });

        private static string[] LocalServerNames { get { return _localServerNames.Value; } }

        /// <summary>
        /// Replaces a local alias with Environment.MachineName, either as the whole name or as the
        /// part before an instance backslash; any other name is returned unchanged. serverName must
        /// not be null, since StartsWith is called on it. The first alias that matches wins and the
        /// loop stops.
        /// </summary>
        public static string CheckLocalServerName(string serverName)
        {
            foreach (var server in LocalServerNames)
            {
                // Whole-name match ignores case, so "LOCALHOST" and "Localhost" both become the
                // machine name.
                if (String.Equals(serverName, server, StringComparison.OrdinalIgnoreCase))
                {
                    serverName = Environment.MachineName;
                    break;
                }

                // The prefix check uses the default StartsWith, which is case-sensitive, so
                // "LOCALHOST\INST" is not rewritten while "localhost\INST" is.
                if (serverName.StartsWith(server + "\\"))
                {
                    // Only the alias is removed and the backslash is kept: "(local)\INST" loses 7
                    // characters, leaving "\INST", which is then prefixed with the machine name.
                    serverName = serverName.Remove(0, server.Length);
                    serverName = Environment.MachineName + serverName;
                    break;
                }
            }

            return serverName;
        }

        #endregion

        #region Escape names

        public static NameEscapeResolver BrackedName { get { return NameEscapeResolver.Bracked; } }
        public static NameEscapeResolver DoubleQuotedName { get { return NameEscapeResolver.DoubleQuoted; } }

        /// <summary>
        /// Decides the escaping style from the first character alone and assumes the last character
        /// is the matching closer, which it drops without checking. A bracketed or quoted name must
        /// be at least two characters long, or Substring throws. Null and empty input are returned
        /// as they are.
        /// </summary>
        public static string GetNameWithoutEscapeSymbols(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            if (name[0].Equals('['))
            {
                // Doubled closers are the escaped form, so "[a]]b]" becomes "a]]b" and then "a]b".
                name = name.Substring(1, name.Length - 2);
                return name.Replace("]]", "]");
            }

            if (name[0].Equals('\"'))
            {
                name = name.Substring(1, name.Length - 2);
                return name.Replace("\"\"", "\"");
            }

            return name;
        }

        #endregion

        #region Literal values

        /// <summary>
        /// Undoes T-SQL literal quoting: "N'it''s'" and "'it''s'" both give "it's". Anything not
        /// wrapped in quotes, including the lone "'" and "N'", comes back unchanged. value must not
        /// be null.
        /// </summary>
        public static string GetLiteralValue(string value)
        {
            // The N-prefixed form needs at least three characters, "N'" plus the closing quote, so
            // the Substring length is never negative.
            if (value.Length >= 3 && value.StartsWith("N'") && value.EndsWith("'"))
            {
                return value.Substring(2, value.Length - 3).Replace("''", "'");
            }

            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
            {
                return value.Substring(1, value.Length - 2).Replace("''", "'");
            }

            return value;
        }

        /// <summary>
        /// Builds a Unicode literal that GetLiteralValue turns back into the input: "O'Brien" gives
        /// "N'O''Brien'".
        /// </summary>
        public static string GetQuotedName(string name)
        {
            return "N'" + name.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Doubles single quotes the same way GetQuotedName does, but adds no surrounding quotes or
        /// N prefix, for text placed inside an existing literal.
        /// </summary>
        public static string ReplaceQuotas(string name)
        {
            return name.Replace("'", "''");
        }

        #endregion

        #region Instance name

        /// <summary>
        /// Returns the host part of "HOST\INSTANCE", or the whole string when there is no
        /// backslash. Null or empty input gives an empty string. An empty host or instance
        /// ("\INST", "HOST\") and more than one backslash ("A\B\C") throw ApplicationException.
        /// </summary>
        public static string GetServerNameByInstanceName(string instance)
        {
            if (String.IsNullOrEmpty(instance))
            {
                return String.Empty;
            }

            var names = instance.Split('\\');
            switch (names.Length)
            {
                case 1:
                    return names[0];

                case 2:
                    if ((names[0].Length == 0) || (names[1].Length == 0))
                    {
                        throw new ApplicationException("Wrong instance name");
                    }

                    return names[0];

                default:
                    throw new ApplicationException("Wrong instance name");
            }
        }

        #endregion


        #region Sql Collation and Comparer

        /// <summary>
        /// A collation counts as case-sensitive unless "_CI" appears in it: "Latin1_General_CI_AS"
        /// gives false and "Latin1_General_CS_AS" gives true. The search is ordinal, so a lowercase
        /// "_ci" is not recognised. A null collation is treated as empty and so counts as
        /// case-sensitive.
        /// </summary>
        public static bool CheckCollationForCaseSensetive(string collation)
        {
            if (collation == null)
            {
                collation = String.Empty;
            }

            return collation.LastIndexOf("_CI", StringComparison.Ordinal) == -1;
        }

        /// <summary>
        /// Returns a case-sensitive invariant comparer as soon as any one collation is
        /// case-sensitive, and a case-insensitive one only when every collation contains "_CI". An
        /// empty argument list therefore yields the case-insensitive comparer.
        /// </summary>
        public static StringComparer GetComparer(params string[] collations)
        {
            var caseSensetive = false;
            foreach (var collation in collations)
            {
                caseSensetive |= CheckCollationForCaseSensetive(collation);
                if (caseSensetive)
                {
                    break;
                }
            }

            return caseSensetive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase;
        }

        #endregion

        #region Split

        /// <summary>
        /// Matches a line that holds only the delimiter, with optional whitespace around it, up to
        /// and including its newline. Multiline lets ^ match after each newline, and IgnoreCase
        /// lets "go" match "GO". The delimiter is inserted into the pattern without escaping, so
        /// regex metacharacters in it act as pattern syntax.
        /// </summary>
        private static Regex GetSplitParser(string delemiter)
        {
            return new Regex(string.Format(@"^\s*{0}\s*\n", delemiter), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// ObjectCache is given GetSplitParser as the factory that builds the compiled regex for a
        /// delimiter string.
        /// </summary>
        private static readonly ObjectCache<string, Regex> SplitParserCache = new ObjectCache<string, Regex>(GetSplitParser);

        /// <summary>
        /// Regex.Split drops the delimiter lines and returns the text between them: "select
        /// 1\nGO\nselect 2" with "GO" gives "select 1\n" and "select 2". A final delimiter with no
        /// newline after it does not match and stays in the last piece.
        /// </summary>
        public static string[] SplitScriptByDelemiter(string script, string delemiter)
        {
            return SplitParserCache.GetValue(delemiter).Split(script);
        }

        #endregion

        #region User messages

        public static IEnumerable<ExecutionMessage> GetScriptExecutionMessages(Exception exception, int lineShift)
        {
            var exc = exception as SqlException;
            if (exc == null)
            {
                yield break;
            }

            var errors = exc.Errors;
            foreach (SqlError error in errors)
            {
                var lineNumber = error.LineNumber + lineShift;
                // Severity 10 and below is informational in SQL Server, so such messages pass
                // through as plain text with no header.
                if (error.Class <= 10)
                {
                    yield return new ExecutionMessage { Message = error.Message, RawMessage = error.Message, LineNumber = lineNumber };
                    continue;
                }

                string message;
                if (string.IsNullOrEmpty(error.Procedure))
                {
                    message = string.Format("Msg {0}, Level {1}, State {2}, Line {3}",
                                            error.Number,
                                            error.Class,
                                            error.State,
                                            lineNumber);
                }
                else
                {
                    message = string.Format("Msg {0}, Level {1}, State {2}, Procedure {3}, Line {4}",
                                            error.Number,
                                            error.Class,
                                            error.State,
                                            error.Procedure,
                                            lineNumber);
                }
                yield return new ExecutionMessage { Message = message + Environment.NewLine + error.Message, RawMessage = error.Message, LineNumber = lineNumber };
            }
        }

        /// <summary>
        /// Uses the same type test as GetScriptExecutionMessages, so it returns false exactly for
        /// the exceptions that method yields nothing for.
        /// </summary>
        public static bool IsScriptExecutionException(Exception exception)
        {
            return exception is SqlException;
        }

        #endregion
    }

    #region TextWorker

    public static partial class MySQLHelper
    {
        public static class TextWorker
        {
            #region Const

            /// <summary>
            /// "\n" is what the code searches for when finding or counting lines, while CRLF is
            /// what it writes when it adds a line break.
            /// </summary>
            internal const string DetectLineEnd = "\n";
            internal const string CarrierReturn = "\r\n";

            #endregion

            #region Text methods

            //Looks for nontrivial expression in text skipping commented places. Returns position of the first
            public static int FindNonCommentedWordFirst(ref string sText, string sExpression)
            {
                // Starts at index 0 and ignores case.
                return FindNonCommentedWordFirst(ref sText, sExpression, 0, false);
            }

            public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex)
            {
                return FindNonCommentedWordFirst(ref sText, sExpression, nStartIndex, false);
            }

            /// <summary>
            /// Whole-word search: an occurrence with a word character directly before or after it
            /// is skipped. The SortedList is keyed by index, so key 0 is the earliest hit; -1 means
            /// there was none. sText is passed by ref but is not reassigned here.
            /// </summary>
            public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
            {
                if (sText == null || sExpression == null || nStartIndex < 0)
                {
                    throw new Exception("Wrong parameters in \"FindNonCommented\" function");
                }
                var sl = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, true);

                if (sl.Count == 0)
                {
                    return -1;
                }

                return (int)sl.GetKey(0);
            }

            //Looks for expression in text skipping commented places. Returns position of the first
            //occurence of expression entering commented place and the text itself
            public static int FindNonCommentedFirst(ref string sText, string sExpression)
            {
                // Starts at index 0 and ignores case; unlike FindNonCommentedWordFirst it also
                // accepts occurrences inside longer words.
                return FindNonCommentedFirst(ref sText, sExpression, 0, false);
            }

            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex)
            {
                return FindNonCommentedFirst(ref sText, sExpression, nStartIndex, false);
            }

            /// <summary>
            /// Same argument checks and result as FindNonCommentedWordFirst, but with whole-word
            /// matching turned off.
            /// </summary>
            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
            {
                if ((sText == null) || (sExpression == null) || (nStartIndex < 0))
                {
                    throw new Exception("Wrong parameters in \"FindNonCommented\" function");
                }

                var indexes = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, false);

                if (indexes.Count == 0)
                {
                    return -1;
                }

                return (int)indexes.GetKey(0);
            }

            //Looks for expression in text skipping commented places. Returns all positions of clean occurrence of expression in text.
            //It builds a single regular expression combining two parts: catch by "if" wrong entities, and catch by second regular expression match
            //wrong entities. And filter possition sorted list of found substrings according to maching group name.
            public static SortedList FindNonCommented(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive,
                                                             bool bMatchWholeWord)
            {
                // sExpression is used as a regular expression pattern, not as literal text.
                // nStartIndex only filters results; the whole text is still scanned from the
                // start, so comments opened before nStartIndex are still recognised.
                if (sText == null || sExpression == null || nStartIndex < 0)
                {
                    throw new Exception("Wrong parameters in \"FindNonCommented\" function");
                }

                var foundExprs = new SortedList();
                var options = (bCaseSensitive ? 0 : RegexOptions.IgnoreCase) | RegexOptions.Singleline;
                MatchCollection mc;

                try
                {
                    var rx = new Regex(@"(--.*?\n)|(--.*?\z)|(/\*.*?\*/)|('.*?')|((?<=\[)((.*?\]\].*?){2,}|(.+?))(?=\]))"
                                    + (bMatchWholeWord ? @"|(\w" + sExpression + @")|(" + sExpression + @"\w)" : string.Empty)
                                    + @"|(?<match>" + sExpression + @")", options);
                    mc = rx.Matches(sText);
                }
                catch
                {
                    // A pattern that fails to parse is reported with the offending expression in
                    // the message.
                    throw new Exception(@"Error: regular expression """ + sExpression + @""" is wrong");
                }

                foreach (Match m in mc)
                {
                    for (int i = 0; m.Groups[i].Length != 0; i++)
                    {
                        // Only the named match group is recorded, keyed by its start index, and
                        // only when it is not empty and starts at or after nStartIndex.
                        if (m.Groups["match"].Success && (m.Groups["match"].Value.Length != 0) && (m.Groups["match"].Index >= nStartIndex))
                        {
                            foundExprs.Add(m.Groups["match"].Index, m.Groups["match"].Value);
                        }
                    }
                }

                return foundExprs;
            }



            #endregion

            /// <summary>
            /// Initial capacity of a new StringBuilder, and the extra room added to the length
            /// estimate in ConvertToScriptLines.
            /// </summary>
            public static int DefaultScriptStringLength { get { return 1016; } }
            #region String blocks

            /// <summary>
            /// Pads whichever block has fewer "\n" characters with CRLFs until both have the same
            /// count: 3 against 1 appends two CRLFs to the second block. Each CRLF adds exactly one
            /// "\n", so the counts come out equal. Null blocks are replaced with empty strings
            /// first.
            /// </summary>
            public static void LevelBlocks(ref string string1, ref string string2)
            {
                if (string1 == null)
                {
                    string1 = string.Empty;
                }

                if (string2 == null)
                {
                    string2 = string.Empty;
                }

                var count1 = StringsCount(ref string1);
                var count2 = StringsCount(ref string2);
                if (count1 > count2)
                {
                    AppendEmptyStrings(ref string2, count1 - count2);
                    return;
                }

                if (count2 > count1)
                {
                    AppendEmptyStrings(ref string1, count2 - count1);
                }
            }



            #endregion

            #region Hex stuff

            public static string ConvertToHexLines(byte[] bytes, string sFirstPrefix, string sDivisionPostfix,
                                                                    int nOutWidthLimit, int nFirstRawDifference)
            {
                // Uses a round base of 0, so chunk widths are not rounded.
                return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, 0);
            }

            public static string ConvertToHexLines(byte[] bytes, string sFirstPrefix, string sDivisionPostfix,
                                                                    int nOutWidthLimit, int nFirstRawDifference, int nRoundBase)
            {
                // A null line break falls back to CRLF.
                return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, nRoundBase, null);
            }

            /// <summary>
            /// Writes the prefix, then the hex of the first chunk, then for each further chunk the
            /// postfix, a line break and that chunk's hex. No postfix follows the last chunk. bytes
            /// must not be null.
            /// </summary>
            public static string ConvertToHexLines(byte[] bytes, string sFirstPrefix, string sDivisionPostfix,
                                                                    int nOutWidthLimit, int nFirstRawDifference, int nRoundBase, string sCarrierReturn)
            {
                if (sFirstPrefix == null)
                {
                    sFirstPrefix = string.Empty;
                }

                if (sDivisionPostfix == null)
                {
                    sDivisionPostfix = string.Empty;
                }

                if (sCarrierReturn == null)
                {
                    sCarrierReturn = CarrierReturn;
                }

                var nItemHexWidth = 32;
                // + binds tighter than the shifts, so this is (prefix + postfix + nRoundBase) <<
                // nRoundBase >> nRoundBase. With prefix "0x", postfix "\" and round base 0 it
                // gives 3, which is below 32, so nItemHexWidth stays 32.
                var nLength = sFirstPrefix.Length + sDivisionPostfix.Length + nRoundBase << nRoundBase >> nRoundBase;
                if (nItemHexWidth < nLength)
                {
                    nItemHexWidth = nLength + nRoundBase;
                }

                // From here on nRoundBase is at least 0, so the shifts that round the chunk width
                // below use a non-negative count.
                if (nRoundBase < 0)
                {
                    nRoundBase = 0;
                }

                if (nOutWidthLimit <= nItemHexWidth)
                {
                    nOutWidthLimit = nItemHexWidth;
                }

                var sPostfixCarrierReturnCandidate = sDivisionPostfix + sCarrierReturn;

                var nOutLength = sFirstPrefix.Length;
                // Marshal.SizeOf(typeof(byte)) is 1, so every byte takes two hex characters.
                // nOutLength is only a capacity estimate for the StringBuilder.
                nOutLength += 2 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * bytes.Length;

                var nFirstWidthLimit = nOutWidthLimit - sDivisionPostfix.Length;
                if (nFirstWidthLimit < nItemHexWidth)
                {
                    nFirstWidthLimit = nItemHexWidth;
                }

                // Bytes per continuation chunk: half the character width, then rounded down to a
                // multiple of 2^nRoundBase. A width limit of 160 with a one-character postfix
                // gives 159 / 2 = 79 bytes, or 76 with round base 2.
                var nHexItemWidth = (nFirstWidthLimit) / (2 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)));
                nHexItemWidth = (nHexItemWidth >> nRoundBase) << nRoundBase;

                // The first chunk's size in bytes is the continuation size plus
                // nFirstRawDifference, floored at nItemHexWidth: 79 + (-10) = 69.
                var nFirstIndex = nHexItemWidth + nFirstRawDifference;

                if (nFirstIndex < nItemHexWidth)
                {
                    nFirstIndex = nItemHexWidth;
                }

                nOutLength += ((bytes.Length - nFirstIndex) / nHexItemWidth + 1) * sDivisionPostfix.Length;

                var sbScript = new System.Text.StringBuilder(sFirstPrefix, System.Math.Max(1, nOutLength));

                // The chunks that follow start at nFirstIndex and step by nHexItemWidth with end
                // index i + nHexItemWidth - 1, so ToHex's last argument is the inclusive end; here
                // it closes the first chunk at nFirstIndex - 1.
                var i = nFirstIndex - 1;
                sbScript.Append(StringHelper.HexProcessor.ToHex(bytes, false, 0, i));
                ++i;

                while (i < bytes.Length)
                {
                    sbScript.Append(sPostfixCarrierReturnCandidate);
                    sbScript.Append(StringHelper.HexProcessor.ToHex(bytes, false, i, i + nHexItemWidth - 1));
                    i += nHexItemWidth;
                }

                return sbScript.ToString();
            }

            #endregion

            public static string ConvertTextToScriptLines(ref string text, System.Text.StringBuilder sbText, string[] asOldSubstrs, string[] asNewSubstrs, string sFirstPrefix, string sDivisionPostfix, string sLastPostfix, int nOutWidthLimit, MultilineModes multilineMode, int nFirstRawDifference)
            {
                // Searches for "\n" as the line end, and a null line break falls back to CRLF.
                return ConvertTextToScriptLines(ref text, sbText, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilineMode, nFirstRawDifference, null, null);
            }

            /// <summary>
            /// Cuts text at each sLineEnd and passes every source line, with its line end included,
            /// to ConvertToScriptLines on one shared builder, so each line is wrapped on its own.
            /// The prefix and last postfix are written once, around the whole result. When sbText
            /// is supplied the output is appended to it and null is returned; otherwise a new
            /// string is returned.
            /// </summary>
            public static string ConvertTextToScriptLines(ref string text, System.Text.StringBuilder sbText, string[] asOldSubstrs, string[] asNewSubstrs, string sFirstPrefix, string sDivisionPostfix, string sLastPostfix, int nOutWidthLimit, MultilineModes multilinemode, int nFirstRawDifference, string sCarrierReturn, string sLineEnd)
            {
                if (sLineEnd == null)
                {
                    sLineEnd = DetectLineEnd;
                }
                var sb = sbText ?? new System.Text.StringBuilder(DefaultScriptStringLength);

                if (sFirstPrefix != string.Empty)
                {
                    sb.Append(sFirstPrefix);
                }

                var nTextLength = text.Length;

                if (nTextLength > 0)
                {
                    var nStartLine = 0;
                    // The search count stops one character short of the end, so a line end that is
                    // the very last character is not a split point. For "a\nb\n", "a\n" is cut at
                    // index 1, then only index 2 is searched, and the final call takes "b\n".
                    var nStartFindLines = text.IndexOf(sLineEnd, nStartLine, nTextLength - 1 - nStartLine, StringComparison.Ordinal);

                    var bFirstLine = true;
                    while (nStartFindLines >= 0)
                    {
                        // The length passed is the distance from the line start to just past its
                        // line end. Only the first source line gets nFirstRawDifference. Later
                        // lines get int.MinValue: under SetFirstLineLength it is not positive and
                        // is ignored, and under ShiftFirstLine it drives the first segment width
                        // negative, which is then raised back to nItemHexWidth.
                        MySQLHelper.TextWorker.ConvertToScriptLines(ref text, sb, nStartLine, nStartFindLines + sLineEnd.Length - 1 - nStartLine + 1, asOldSubstrs, asNewSubstrs, null, sDivisionPostfix, null, nOutWidthLimit, multilinemode, bFirstLine ? nFirstRawDifference : int.MinValue, sCarrierReturn);
                        bFirstLine = false;
                        nStartLine = nStartFindLines + sLineEnd.Length;
                        nStartFindLines = text.IndexOf(sLineEnd, nStartLine, nTextLength - 1 - nStartLine, StringComparison.Ordinal);
                    }

                    MySQLHelper.TextWorker.ConvertToScriptLines(ref text, sb, nStartLine, nTextLength - 1 - nStartLine + 1, asOldSubstrs, asNewSubstrs, null, sDivisionPostfix, null, nOutWidthLimit, multilinemode, bFirstLine ? nFirstRawDifference : int.MinValue, sCarrierReturn);
                }

                if (sLastPostfix != string.Empty)
                {
                    sb.Append(sLastPostfix);
                }

                return sbText == null ? sb.ToString() : null;
            }

            public static string ConvertToScriptLines(ref string sText, System.Text.StringBuilder sbText, int nStartPos, int nProcessLength, string[] asOldSubstrs, string[] asNewSubstrs, string sFirstPrefix, string sDivisionPostfix, string sLastPostfix, int nOutWidthLimit, MySQLHelper.TextWorker.MultilineModes multilinemode, int nFirstRawDifference, string sCarrierReturn)
            {
                // Copies the requested range out with Substring and wraps only that copy.
                return MySQLHelper.TextWorker.ConvertToScriptLines(
                    sText.Substring(nStartPos, nProcessLength), sbText, asOldSubstrs, asNewSubstrs,
                    sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilinemode, nFirstRawDifference, sCarrierReturn);
            }

            public static string ConvertToScriptLines(string sText, string[] asOldSubstrs, string[] asNewSubstrs,
                string sFirstPrefix, string sDivisionPostfix, string sLastPostfix, int nOutWidthLimit, MultilineModes multilinemode,
                int nFirstRawDifference)
            {
                // Returns a new string, using the default CRLF line break.
                return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs,
                    sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilinemode, nFirstRawDifference, null);
            }

            public static string ConvertToScriptLines(string sText, System.Text.StringBuilder sbText, string[] asOldSubstrs, string[] asNewSubstrs,
                string sFirstPrefix, string sDivisionPostfix, string lastPostfix, int nOutWidthLimit, MultilineModes multilinemode,
                int nFirstRawDifference)
            {
                // Uses the default CRLF line break; like the main overload, it returns null when
                // sbText is given.
                return ConvertToScriptLines(sText, sbText, asOldSubstrs, asNewSubstrs,
                    sFirstPrefix, sDivisionPostfix, lastPostfix, nOutWidthLimit, multilinemode, nFirstRawDifference, null);
            }

            public static string ConvertToScriptLines(string sText, string[] asOldSubstrs, string[] asNewSubstrs,
                string sFirstPrefix, string sDivisionPostfix, string sLastPostfix, int nOutWidthLimit, MultilineModes multilinemode,
                int nFirstRawDifference, string sCarrierReturn)
            {
                // Returns a new string using the given line break.
                return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs,
                    sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilinemode, nFirstRawDifference, sCarrierReturn);
            }

            /// <summary>
            /// Applies the replacements, then writes the text in segments: the first up to
            /// nFirstIndex characters, the rest up to nFirstWidthLimit. Segments are joined by the
            /// division postfix and a line break. GetScriptLineWithLength may shorten a segment so
            /// that no inserted replacement string is cut across two lines.
            /// </summary>
            public static string ConvertToScriptLines(string sText, System.Text.StringBuilder sbText, string[] asOldSubstrs, string[] asNewSubstrs,
                                                        string sFirstPrefix, string sDivisionPostfix, string lastPostfix, int nOutWidthLimit, MultilineModes multilinemode,
                                                        int nFirstRawDifference, string sCarrierReturn)
            {
                if (sFirstPrefix == null)
                {
                    sFirstPrefix = string.Empty;
                }

                if (sDivisionPostfix == null)
                {
                    sDivisionPostfix = string.Empty;
                }

                if (lastPostfix == null)
                {
                    lastPostfix = string.Empty;
                }

                if (sCarrierReturn == null)
                {
                    sCarrierReturn = CarrierReturn;
                }

                // A segment is never narrower than 32 characters, or than the prefix plus postfix
                // plus one when those are longer.
                int nItemHexWidth = 32;
                int nLength = sFirstPrefix.Length + sDivisionPostfix.Length;
                if (nItemHexWidth < nLength)
                {
                    nItemHexWidth = nLength + 1;
                }

                if (nOutWidthLimit <= nItemHexWidth)
                {
                    nOutWidthLimit = nItemHexWidth;
                }

                var sPostfixCarrierReturnCandidate = sDivisionPostfix + sCarrierReturn;

                var nOutLength = sFirstPrefix.Length;

                // Replacements run in array order, each on the output of the one before, so a
                // later pair can rewrite text an earlier pair produced. asOldSubstrs must not be
                // null, and asNewSubstrs needs at least as many entries.
                for (var i = 0; i < asOldSubstrs.Length; ++i)
                {
                    sText = sText.Replace(asOldSubstrs[i], asNewSubstrs[i]);
                }

                nOutLength += sText.Length + DefaultScriptStringLength;

                // Leaves room on each line for the postfix: a limit of 160 with postfix "\" allows
                // 159 characters per continuation segment.
                int nFirstWidthLimit = nOutWidthLimit - sDivisionPostfix.Length;
                if (nFirstWidthLimit < nItemHexWidth)
                {
                    nFirstWidthLimit = nItemHexWidth;
                }

                int nFirstIndex = nFirstWidthLimit;
                // ShiftFirstLine is tested first, so it wins when both flags are set. It adds the
                // difference, which may be negative: 159 + (-20) = 139. SetFirstLineLength instead
                // uses a positive difference as the first segment's exact length, such as 256 from
                // Settings. With neither flag the first segment is as wide as the others.
                if ((multilinemode & MultilineModes.ShiftFirstLine) != 0)
                {
                    nFirstIndex += nFirstRawDifference;
                }
                else if ((multilinemode & MultilineModes.SetFirstLineLength) != 0 && nFirstRawDifference > 0)
                {
                    nFirstIndex = nFirstRawDifference;
                }

                if (nFirstIndex < nItemHexWidth)
                {
                    nFirstIndex = nItemHexWidth;
                }

                System.Text.StringBuilder sbScript;
                if (sbText != null)
                {
                    sbScript = sbText;
                }
                else
                {
                    // Capacity is estimated only for a builder created here; a caller's builder is
                    // used as it is.
                    nOutLength += ((sText.Length - nFirstIndex) / nFirstWidthLimit + 1) * sDivisionPostfix.Length;
                    nOutLength += lastPostfix.Length;

                    sbScript = new System.Text.StringBuilder(nOutLength);
                }

                if (sFirstPrefix != string.Empty)
                {
                    sbScript.Append(sFirstPrefix);
                }

                int i1 = 0;
                // i1 counts the characters consumed so far, and each segment's actual length,
                // which may be shorter than asked, moves it on.
                string substr = GetScriptLineWithLength(ref sText, i1, nFirstIndex, asNewSubstrs);

                i1 = substr.Length;
                sbScript.Append(substr);

                while (i1 < sText.Length)
                {
                    sbScript.Append(sPostfixCarrierReturnCandidate);
                    substr = GetScriptLineWithLength(ref sText, i1, nFirstWidthLimit, asNewSubstrs);
                    i1 += substr.Length;
                    sbScript.Append(substr);
                }

                if (lastPostfix != string.Empty)
                {
                    sbScript.Append(lastPostfix);
                }

                return sbText != null ? null : sbScript.ToString();
            }

            /// <summary>
            /// Counts "\n" characters, so "abc" counts 0 and "a\r\nb" counts 1.
            /// </summary>
            private static int StringsCount(ref string stringBlock)
            {
                if (stringBlock == null || stringBlock.Length == 0)
                {
                    return 0;
                }

                return Regex.Matches(stringBlock, DetectLineEnd).Count;
            }

            /// <summary>
            /// Appends nCount CRLFs; a count of 0 or less appends nothing, and a null block is left
            /// null.
            /// </summary>
            private static void AppendEmptyStrings(ref string stringBlock, int nCount)
            {
                if (stringBlock == null)
                {
                    return;
                }

                for (int i = 0; i < nCount; ++i)
                {
                    stringBlock = stringBlock + CarrierReturn;
                }
            }

            /// <summary>
            /// Takes up to nSubstrLength characters from nStartPos, cut short at the end of the
            /// text. If a search string starts inside that range but runs past its end, the segment
            /// stops just before it. If such a string starts exactly at nStartPos, the whole string
            /// is returned even when it is longer than nSubstrLength, so a segment always makes
            /// progress. Empty search strings are skipped.
            /// </summary>
            private static string GetScriptLineWithLength(ref string sText, int nStartPos, int nSubstrLength, string[] asSubstrsToSearch)
            {
                var nEndPos = nStartPos + nSubstrLength - 1;
                if (nEndPos > sText.Length - 1)
                {
                    nEndPos = sText.Length - 1;
                }

                var nFinalSubstrLength = nEndPos - nStartPos + 1;
                var nMinLengthFound = int.MaxValue;
                foreach (var sSubstrToSearch in asSubstrsToSearch)
                {
                    if (sSubstrToSearch.Length == 0)
                    {
                        continue;
                    }

                    // The search window reaches up to length - 1 characters past the segment end,
                    // so an occurrence that straddles the boundary can still be found.
                    var nToProcessPos = nEndPos + sSubstrToSearch.Length - 1;
                    if (nToProcessPos > sText.Length - 1)
                    {
                        nToProcessPos = sText.Length - 1;
                    }

                    // Starts one string length before nStartPos so the first pass searches from
                    // nStartPos itself. The loop then skips occurrences that end before the
                    // segment end and stops at the first one that might cross it, or at -1.
                    var nCheckPos = nStartPos - sSubstrToSearch.Length;
                    do
                    {
                        nCheckPos += sSubstrToSearch.Length;
                        nCheckPos = sText.IndexOf(sSubstrToSearch, nCheckPos, nToProcessPos - nCheckPos + 1);
                    }
                    while (nCheckPos >= 0 && nCheckPos < nEndPos - (sSubstrToSearch.Length - 1));

                    // Trace with text "ab''cd", start 0, length 3 and search string "''". nEndPos
                    // is 2, and the string is found at 2 with its last character at 3, past 2. It
                    // does not start at 0, so the segment length becomes 2 and the segment is
                    // "ab".
                    if (nCheckPos >= 0 && nCheckPos + sSubstrToSearch.Length - 1 > nEndPos)
                    {
                        if (nCheckPos == nStartPos)
                        {
                            nMinLengthFound = sSubstrToSearch.Length;
                            nEndPos = nStartPos + sSubstrToSearch.Length - 1;
                            break;
                        }

                        nFinalSubstrLength = nCheckPos - nStartPos;
                    }
                    else
                    {
                        nFinalSubstrLength = nSubstrLength;
                    }

                    // The shortest cut over all search strings wins, so the segment splits none of
                    // them.
                    if (nMinLengthFound >= nFinalSubstrLength)
                    {
                        nMinLengthFound = nFinalSubstrLength;
                    }
                }

                // The final length is capped at the range that fits before nEndPos, which also
                // covers the case where no search string forced a cut.
                return sText.Substring(nStartPos, nMinLengthFound > nEndPos - nStartPos + 1 ? nEndPos - nStartPos + 1 : nMinLengthFound);
            }

            /// <summary>
            /// Flags that select how ConvertToScriptLines uses nFirstRawDifference to size the
            /// first segment.
            /// </summary>
            [Flags]
            public enum MultilineModes
            {
                None = 0x00,
                SetFirstLineLength = 0x01,
                ShiftFirstLine = 0x02
            }


        }

        #endregion

    }

    #region Settings

    public static partial class MySQLHelper
    {
        public static class Settings
        {
            public static string SQLCommandEnd
            {
                get
                {
                    // A GO line ended with CRLF, the batch separator line recognised by SQL Server
                    // tools.
                    return @"GO" + TextWorker.CarrierReturn;
                }
            }

            public static int BLOBOutWidthLimit
            {
                get
                {
                    return 160;
                }
            }

            public static int BLOBOutFirstLineLength
            {
                get
                {
                    return 256;
                }
            }


            public static string SQLLinesDelimiter
            {
                get
                {
                    return @"\";
                }
            }
        }
    }

    #endregion

    #region SQLValueProccessors

    public static partial class MySQLHelper
    {
        public static class ValueConverter
        {
            public static String SQLValueToString(object value, Int16 type)
            {
                // Defaults to SetFirstLineLength with BLOBOutFirstLineLength, so the first segment
                // is 256 characters.
                return SQLValueToString(value, type, TextWorker.MultilineModes.SetFirstLineLength, Settings.BLOBOutFirstLineLength);
            }

            public static string SQLValueToString(object value, Int16 type, int nFirstRawDifference)
            {
                // Sets the first segment length to nFirstRawDifference when it is positive.
                return SQLValueToString(value, type, TextWorker.MultilineModes.SetFirstLineLength, nFirstRawDifference);
            }

            public static string SQLValueToString(object value, Int16 type, TextWorker.MultilineModes multilinemode, int nFirstRawDifference)
            {
                return null;

            }
        }
    }
    #endregion

    #region SQLtypes

    public static partial class MySQLHelper
    {
        public static class Types
        {
            /// <summary>
            /// The descriptor table is created and filled by SystemTypeDeclarations.FillAll on
            /// first access. Lazy's default thread-safe mode means it is built only once, even with
            /// concurrent callers.
            /// </summary>
            static readonly Lazy<SystemTypeHelper<SystemTypeDescriptor>> _descriptors = new Lazy<SystemTypeHelper<SystemTypeDescriptor>>(() =>
            {
                var helper = new SystemTypeHelper<SystemTypeDescriptor>(type => type);
                SystemTypeDeclarations.FillAll(helper);
                return helper;
            });

            public static SystemTypeHelper<SystemTypeDescriptor> Descriptors { get { return _descriptors.Value; } }

            /// <summary>
            /// Every id up to and including 256 counts, zero and negative ids among them.
            /// </summary>
            public static bool IsSystemTypeIndex(int typeId)
            {
                return typeId <= 256;
            }
        }
    }

    #endregion

    #region SystemSchemas

    public static partial class MySQLHelper
    {
        public static class SystemSchemas
        {
            public const string Sys = "sys";
            public const string Dbo = "dbo";

            /// <summary>
            /// INFORMATION_SCHEMA is the standard SQL metadata schema.
            /// </summary>
            public const string InfoSchema = "INFORMATION_SCHEMA";
        }
    }
    #endregion
}
