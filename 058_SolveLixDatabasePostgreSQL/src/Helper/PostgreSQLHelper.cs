using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using SolveLix.Data.Contracts.Utils;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.Database.Utils;

namespace SolveLix.Database.PostgreSQL.Helper
{
    /// <summary>
    /// Summary description for PostgreSQLHelper.
    /// </summary>
    public static class PostgreSQLHelper
    {
      private static readonly Lazy<string[]> _localServerNames =
        new Lazy<string[]>(() => new[] { @"127.0.0.1", @"localhost", @"(local)", @"." });
      private static string[] LocalServerNames { get { return _localServerNames.Value; } }

        /// <summary>
        /// Minimal SQL date value
        /// </summary>
        public static DateTime MinSQLDate = new DateTime(1753, 1, 1);

        /// <summary>
        /// Maximal SQL date value
        /// </summary>
        public static DateTime MaxSQLDate = new DateTime(9999, 12, 31);

        private static readonly ObjectCache<string, Regex> SplitParserCache = new ObjectCache<string, Regex>(GetSplitParser);
        
        /// <summary>
        /// Function of the checking local server names and replacing on the natural local server name
        /// </summary>
        public static string CheckLocalServerName(string serverName)
        {
            foreach (var localServerName in LocalServerNames)
            {
                // Exact local aliases become the machine name; "alias\instance" keeps its instance
                // suffix, for example "localhost\X" becomes machine name plus "\X". Prefix
                // matching is case sensitive.
                if (string.Equals(serverName, localServerName, StringComparison.OrdinalIgnoreCase))
                {
                    serverName = Environment.MachineName;
                    break;
                }
                if (serverName.StartsWith(localServerName + "\\"))
                {
                    serverName = serverName.Remove(0, localServerName.Length);
                    serverName = Environment.MachineName + serverName;

                    break;
                }
            }
            return serverName;
        }

        /// <summary>
        /// Used for escaping of 'disallowed' names (i.e. reserved words)
        /// </summary>
        public static NameEscapeResolver BrackedName
        {
            get
            {
                return NameEscapeResolver.Bracked;
            }
        }

        /// <summary>
        /// Used for escaping of 'disallowed' names (i.e. reserved words)
        /// </summary>
        public static NameEscapeResolver DoubleQuotedName
        {
            get
            {
                return NameEscapeResolver.DoubleQuoted;
            }
        }

        /// <summary>
        /// Gets the name of the quote.
        /// </summary>
        /// <param name="name">Original name of database object.</param>
        /// <returns>String represented escaped name.</returns>
        public static string GetQuotedName(String name)
        {
            // Doubles single quotes so the name can sit in an N'...' literal; a null name throws.
            return "N'" + name.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Replaces the quotas.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static string ReplaceQuotas(string name)
        {
            return name.Replace("'", "''");
        }

        /// <summary>
        /// Returns the SQL Server name from the SQL Server instance name.
        /// </summary>
        /// <param name="instance">The SQL Server instance name (in the "localhost\NetSDK" format).</param>
        /// <returns>The SQL Server name.</returns>
        public static string GetServerNameByInstanceName(string instance)
        {
            if (string.IsNullOrEmpty(instance))
                return string.Empty;

            var names = instance.Split('\\');

            if (names.Length == 1)
                return names[0];

            // Exactly one backslash with non-empty parts is accepted; more backslashes or an empty
            // side throws.
            if (names.Length == 2)
            {
                if (names[0].Length == 0 || names[1].Length == 0)
                    throw new ApplicationException("Wrong instance name");

                return names[0];
            }

            throw new ApplicationException("Wrong instance name");
        }

        /// <summary>
        /// Gets the name without escape symbols.
        /// </summary>
        /// <param name="name">String value of the name.</param>
        /// <returns>System.String.</returns>
        public static string GetNameWithoutEscapeSymbols(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            // Assumes the name also ends with the matching closing character; the last character
            // is dropped without being checked.
            if (name[0].Equals('['))
            {
                name = name.Substring(1, name.Length - 2);
                return name.Replace("]]", "]");
            }
            if (name[0].Equals('"'))
            {
                name = name.Substring(1, name.Length - 2);
                return name.Replace("\"\"", "\"");
            }
            return name;
        }

        //====================================================
        /// <summary>
        /// Gets the String value without literal encloses.
        /// </summary>
        public static string GetLiteralValue(string value)
        {
            // The N'' form is tested first so its prefix is not mistaken for part of a plain '...'
            // literal.
            if (value.Length >= 3 && value.StartsWith("N'") && value.EndsWith("'"))
                return value.Substring(2, value.Length - 3).Replace("''", "'");

            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                return value.Substring(1, value.Length - 2).Replace("''", "'");

            return value;
        }

        /// <summary>
        /// Gets the scripted comparer, depends on collation.
        /// </summary>
        /// <param name="collations">The collations for comparison.</param>
        /// <returns>StringComparer.</returns>
        public static StringComparer GetComparer(params string[] collations)
        {
            var isCaseSensetive = false;

            foreach (var collation in collations)
            {
                // One case-sensitive collation makes the whole comparison case sensitive; no
                // collations at all gives the case-insensitive comparer.
                isCaseSensetive |= CheckCollationForCaseSensetive(collation);

                if (isCaseSensetive)
                    break;
            }

            return isCaseSensetive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase;
        }

        /// <summary>
        /// Checks the collation for case sensetive.
        /// </summary>
        /// <param name="collation">The collation.</param>
        /// <returns>System.Boolean.</returns>
        public static bool CheckCollationForCaseSensetive(String collation)
        {
            if (collation == null)
                collation = string.Empty;

            // Any collation lacking "_CI", including null or empty, counts as case sensitive.
            return collation.LastIndexOf("_CI", StringComparison.Ordinal) == -1;
        }

        private static Regex GetSplitParser(string delemiter)
        {
            // The delimiter is inserted as a regex pattern and must stand alone on a line ending
            // in "\n"; Split drops those lines. Parsers are cached per delimiter.
            return new Regex(string.Format(@"^\s*{0}\s*\n", delemiter),
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Splits the script into parts by the delimiter lines.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="delemiter">The delimiter.</param>
        /// <returns>Script parts.</returns>
        public static string[] SplitScriptByDelemiter(string script, string delemiter)
        {
            return SplitParserCache.GetValue(delemiter).Split(script);
        }

        /// <summary>
        /// Gets the execution messages of the failed script.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="lineShift">The line shift.</param>
        /// <returns>Execution messages.</returns>
        public static IEnumerable<ExecutionMessage> GetScriptExecutionMessages(Exception exception, int lineShift)
        {
            var sqlException = exception as SqlException;
            if (sqlException == null)
                yield break;

            foreach (SqlError error in sqlException.Errors)
            {
                // lineShift maps the server line, counted within the sent batch, back to the line
                // in the full script.
                var lineNumber = error.LineNumber + lineShift;
                // Class 10 or below is informational and passed through unchanged; higher classes
                // get a header with number, level, state and shifted line.
                if (error.Class <= 10)
                {
                    yield return new ExecutionMessage { Message = error.Message, RawMessage = error.Message, LineNumber = lineNumber };
                }
                else
                {
                    var header = string.IsNullOrEmpty(error.Procedure)
                        ? string.Format("Msg {0}, Level {1}, State {2}, Line {3}", error.Number, error.Class, error.State, lineNumber)
                        : string.Format("Msg {0}, Level {1}, State {2}, Procedure {3}, Line {4}", error.Number, error.Class, error.State, error.Procedure, lineNumber);

                    yield return new ExecutionMessage { Message = header + Environment.NewLine + error.Message, RawMessage = error.Message, LineNumber = lineNumber };
                }
            }
        }

        /// <summary>
        /// Determines whether the exception is a script execution exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns><c>true</c> if the exception comes from script execution; otherwise, <c>false</c>.</returns>
        public static bool IsScriptExecutionException(Exception exception)
        {
            return exception is SqlException;
        }

        #region Settings
        /// <summary>
        /// Settings for PostgreSQLHelper static class
        /// </summary>
        public static class Settings
        {
            /// <summary>
            /// PostgreSQL command end word
            /// </summary>
            public static string SQLCommandEnd { get { return @"GO" + TextWorker.CarrierReturn; } }

            /// <summary>
            /// Define limit of BLOB fields (images, binaries) strings representation length
            /// </summary>
            public static int BLOBOutWidthLimit { get { return 0xA0; } }

            /// <summary>
            /// Define width of first BLOB row
            /// </summary>
            public static int BLOBOutFirstLineLength { get { return 0x100; } }

            /// <summary>
            /// Line end delimiter
            /// </summary>
            public static string SQLLinesDelimiter { get { return @"\"; } }
        }
        #endregion

        #region TextWorker
        /// <summary>
        /// Worker for strings
        /// </summary>
        public static class TextWorker
        {
            #region Constants
            internal const string DetectLineEnd = "\n";
            internal const string CarrierReturn = "\r\n";
            #endregion

            #region SearchingFunctions
            /// <summary>
            /// Return first occurrence of not commented word in sText, beetwen 0 and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <returns>Position of first occurrence of not commented word</returns>
            public static int FindNonCommentedWordFirst(ref string sText, string sExpression)
            {
                return FindNonCommentedWordFirst(ref sText, sExpression, 0, false);
            }

            /// <summary>
            /// Return first occurrence of not commented word in sText, beetwen nStartIndex and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <param name="nStartIndex">Start position of text to search occurrences</param>
            /// <returns>Position of first occurrence of not commented word</returns>
            public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex)
            {
                return FindNonCommentedWordFirst(ref sText, sExpression, nStartIndex, false);
            }

            /// <summary>
            /// Return first occurrence of not commented word in sText, beetwen nStartIndex and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <param name="nStartIndex">Start position of text to search occurrences</param>
            /// <param name="bCaseSensitive">Flag of case sensivity of the search</param>
            /// <returns>Position of first occurrence of not commented word</returns>
            public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
            {
                if (sText == null || sExpression == null || nStartIndex < 0)
                    throw (new Exception("Wrong parameters in \"FindNonCommented\" function"));

                var commented = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, true);

                if (commented.Count == 0)
                    return -1;

                // The list is sorted by index, so key 0 is the earliest occurrence at or after
                // nStartIndex.
                return (int)commented.GetKey(0);
            }

            /// <summary>
            /// Return first occurrence of not commented expression in sText, beetwen 0 and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <returns>Position of first occurrence of not commented expression</returns>
            public static int FindNonCommentedFirst(ref string sText, string sExpression)
            {
                return FindNonCommentedFirst(ref sText, sExpression, 0, false);
            }

            /// <summary>
            /// Return first occurrence of not commented expression in sText, beetwen nStartIndex and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <param name="nStartIndex">Start position of text to search occurrences</param>
            /// <returns>Position of first occurrence of not commented word</returns>
            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex)
            {
                return FindNonCommentedFirst(ref sText, sExpression, nStartIndex, false);
            }

            /// <summary>
            /// Return first occurrence of not commented expression in sText, beetwen nStartIndex and sText length - 1
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <param name="nStartIndex">Start position of text to search occurrences</param>
            /// <param name="bCaseSensitive">Flag of case sensivity of the search</param>
            /// <returns>Position of first occurrence of not commented expression</returns>
            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
            {
                if (sText == null || sExpression == null || nStartIndex < 0)
                    throw (new Exception("Wrong parameters in \"FindNonCommented\" function"));

                var commented = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, false);
                if (commented.Count == 0)
                    return -1;

                return (int)commented.GetKey(0);
            }

            /// <summary>
            /// Search all commented blocks of SQL source code and pass over them
            /// </summary>
            /// <param name="sText">Text, in which occurrence will search</param>
            /// <param name="sExpression">Expression to search</param>
            /// <param name="nStartIndex">Start position of text to search occurrences</param>
            /// <param name="bCaseSensitive">Flag of case sensivity of the search</param>
            /// <param name="bMatchWholeWord">Flag, determines search with inclusion or without inclusion surrounding symbols</param>
            /// <returns>Sorted list of occurrence positions and them values</returns>
            public static SortedList FindNonCommented(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive, bool bMatchWholeWord)
            {
                if (sText == null || sExpression == null || nStartIndex < 0)
                    throw (new Exception("Wrong parameters in \"FindNonCommented\" function"));

                var commented = new SortedList();
                var regexOptions = (bCaseSensitive ? 0 : RegexOptions.IgnoreCase) | RegexOptions.Singleline;

                MatchCollection mc;
                try
                {
                    // Alternatives are tried left to right at each position, so a comment, quoted
                    // string or bracketed part is consumed whole before the expression can match
                    // inside it; only the named group "match" is reported.
                    var sq = new Regex(
                          @"(--.*?\n)" //searching comments with line ends //Example - "--some #EXEC##END# characters\n"
                        + @"|(--.*?\z)" //searching comments without line ends //Example - "--some #EXEC# #BEGIN# #END#characters"
                        + @"|(/\*.*?\*/)" //searching comment blocks //Example - "[slash]*these #RETURN##BEGIN# variables are commented *[slash]"
                        + @"|('.*?')" //searching strings //Example - "'these #RETURN# #BEGIN#\n#END#variables are commented'"
                        + @"|((?<=\[)((.*?\]\].*?){2,}|(.+?))(?=\]))" //searching bracked parts //Example - "[these #RETURN# #BEGIN#\n#END# [[[variables are ]]commented[[[[[]"

                        + (bMatchWholeWord ? @"|(\w" + sExpression + ")|(" + sExpression + @"\w)" : string.Empty)
                        //--------and if whole word key has determined, search all non commented and not attributed as a one word expressions------------

                        + "|(?<match>" + sExpression + ")",
                          regexOptions);

                    mc = sq.Matches(sText);
                }
                catch (Exception)
                {
                    // sExpression is inserted as a regex pattern, not literal text, so a bad
                    // pattern surfaces here as this exception.
                    throw (new Exception("Error: regular expression \"" + sExpression + "\" is wrong"));
                }

                // The inner loop only re-checks the same match, so each match adds at most once;
                // positions before nStartIndex are still scanned so that comments starting earlier
                // are skipped correctly.
                foreach (Match m in mc)
                    for (var k = 0; m.Groups[k].Length != 0; k++)
                    {
                        if (!m.Groups["match"].Success || m.Groups["match"].Value.Length == 0) continue;
                        if (m.Groups["match"].Index >= nStartIndex)
                            commented.Add(m.Groups["match"].Index, m.Groups["match"].Value);
                    }

                return commented;
            }
            #endregion

            #region FormatingFunctions
            /// <summary>
            /// Default length of script string
            /// </summary>
            public static int DefaultScriptStringLength { get { return 0x3F8; } }

            /// <summary>
            /// Level down two strings by amount blocks count
            /// </summary>
            /// <param name="string1">First string to level</param>
            /// <param name="string2">Second string to level</param>
            public static void LevelBlocks(ref string string1, ref string string2)
            {
                if (string1 == null) string1 = string.Empty;
                if (string2 == null) string2 = string.Empty;

                var str1 = StringsCount(ref string1);
                var str2 = StringsCount(ref string2);

                if (str1 > str2)
                    AppendEmptyStrings(ref string2, str1 - str2);
                else
                    if (str2 > str1)
                        AppendEmptyStrings(ref string1, str2 - str1);
            }

            /// <summary>
            /// Convert byte array with first row special case (rows outWidthLimit and after) 
            /// to string representation with operator || for BLOB types
            /// </summary>
            /// <param name="bytes">The bytes.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToHexLines(
                byte[] bytes,
                string sFirstPrefix,
                string sDivisionPostfix,
                int nOutWidthLimit,
                int nFirstRawDifference)
            {
                return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, 0);
            }

            /// <summary>
            /// Convert byte array with first row special case (rows outWidthLimit and after) 
            /// to string representation with operator || for BLOB types for using in one row
            /// </summary>
            public static string ConvertToHexLines(
                byte[] bytes,
                string sFirstPrefix,
                string sDivisionPostfix,
                int nOutWidthLimit,
                int nFirstRawDifference,
                int nRoundBase)
            {
                return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, nRoundBase, null);
            }

            /// <summary>
            /// Convert byte array with first row special case (rows outWidthLimit and after) 
            /// to string representation with operator || for BLOB types
            /// </summary>
            public static string ConvertToHexLines(
                byte[] bytes,
                string sFirstPrefix,
                string sDivisionPostfix,
                int nOutWidthLimit,
                int nFirstRawDifference,
                int nRoundBase,
                string sCarrierReturn)
            {
                if (sFirstPrefix == null) sFirstPrefix = string.Empty;
                if (sDivisionPostfix == null) sDivisionPostfix = string.Empty;
                if (sCarrierReturn == null) sCarrierReturn = CarrierReturn;

                var miniResultLength = 32;
                // Shifts bind looser than addition: this is (prefix + postfix + nRoundBase) with
                // its top nRoundBase bits cleared. With 5 + 3 + 2 = 10 and nRoundBase 2 the value
                // stays 10.
                var subStrmini = sFirstPrefix.Length + sDivisionPostfix.Length + nRoundBase << nRoundBase >> nRoundBase;

                if (miniResultLength < subStrmini)
                    miniResultLength = subStrmini + nRoundBase;

                if (nRoundBase < 0)
                    nRoundBase = 0;

                if (nOutWidthLimit <= miniResultLength)
                    nOutWidthLimit = miniResultLength;

                var nextLinePostfix = sDivisionPostfix + sCarrierReturn;

                var resultCapacity = sFirstPrefix.Length;
                resultCapacity += bytes.Length * 2 * Marshal.SizeOf(typeof(byte));

                var nStringLimitWithoutDivision = nOutWidthLimit - sDivisionPostfix.Length;
                if (nStringLimitWithoutDivision < miniResultLength)
                    nStringLimitWithoutDivision = miniResultLength;

                // Each byte takes two hex characters, so a 160-character limit with a 3-character
                // postfix gives 157 / 2 = 78 bytes per row.
                var rawMaxBytes = nStringLimitWithoutDivision / (2 * Marshal.SizeOf(typeof(byte)));

                // Rounds the row byte count down to a multiple of 2^nRoundBase, for example 78
                // with nRoundBase 2 becomes 76.
                rawMaxBytes = rawMaxBytes >> nRoundBase << nRoundBase;

                // The first row carries nFirstRawDifference extra bytes, but never fewer than
                // miniResultLength bytes.
                var firstRowWidht = rawMaxBytes + nFirstRawDifference;

                if (firstRowWidht < miniResultLength)
                    firstRowWidht = miniResultLength;

                // Only a capacity hint; it may be negative for short input, which is why Math.Max
                // below keeps it at least 1.
                resultCapacity += (((bytes.Length - firstRowWidht) / rawMaxBytes) + 1) * sDivisionPostfix.Length;

                var result = new StringBuilder(sFirstPrefix, Math.Max(1, resultCapacity));

                // ToHex is given inclusive start and end byte indexes, so the first row covers
                // bytes 0 to firstRowWidht - 1.
                var resultPos = firstRowWidht - 1;
                result.Append(
                    StringHelper.HexProcessor.ToHex(bytes, false, 0, resultPos));
                resultPos++;

                // Every later row is prefixed with the division postfix plus line break, so no
                // postfix follows the last row.
                while (resultPos < bytes.Length)
                {
                    result.Append(nextLinePostfix);
                    result.Append(
                        StringHelper.HexProcessor.ToHex(bytes, false, resultPos, resultPos + rawMaxBytes - 1));

                    resultPos += rawMaxBytes;
                }

                return result.ToString();
            }

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <param name="sbText">The sb text.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs">Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="sLastPostfix">The s last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilineMode">The multiline mode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <returns>System.String.</returns>
            public static string ConvertTextToScriptLines(
                ref string text,
                StringBuilder sbText,
                string[] asOldSubstrs,
                string[] asNewSubstrs,
                string sFirstPrefix,
                string sDivisionPostfix,
                string sLastPostfix,
                int nOutWidthLimit,
                MultilineModes multilineMode,
                int nFirstRawDifference)
            {
                return ConvertTextToScriptLines(ref text, sbText, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilineMode, nFirstRawDifference, null, null);
            }

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <param name="sbText">The sb text.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs">Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="sLastPostfix">The s last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <param name="sCarrierReturn">The s carrier return.</param>
            /// <param name="sLineEnd">The s line end.</param>
            /// <returns>System.String.</returns>
            public static string ConvertTextToScriptLines(
                ref string text, 
                StringBuilder sbText, 
                string[] asOldSubstrs, 
                string[] asNewSubstrs,
                string sFirstPrefix,
                string sDivisionPostfix,
                string sLastPostfix,
                int nOutWidthLimit,
                MultilineModes multilinemode, 
                int nFirstRawDifference,
                string sCarrierReturn,
                string sLineEnd)
            {
                if (sLineEnd == null) sLineEnd = DetectLineEnd;

                var result = sbText ?? new StringBuilder(DefaultScriptStringLength);

                if (sFirstPrefix != string.Empty)
                    result.Append(sFirstPrefix);

                // Each source line, including its line-end text, is wrapped separately so original
                // line breaks stay at row boundaries; only the first piece gets
                // nFirstRawDifference.
                var length = text.Length;
                if (length > 0)
                {
                    var startPos = 0;
                    // The search stops one character short of the end, so a line end that is the
                    // final character is not split off and goes with the last piece.
                    var newLinePos = text.IndexOf(sLineEnd, startPos, length - 1 - startPos, StringComparison.Ordinal);
                    var firstTime = true;

                    while (newLinePos >= 0)
                    {
                        ConvertToScriptLines(ref text, result,
                          startPos,
                          newLinePos + sLineEnd.Length - 1 - startPos + 1,
                          asOldSubstrs, asNewSubstrs, null, sDivisionPostfix, null,
                          nOutWidthLimit, multilinemode,
                          firstTime ? nFirstRawDifference : int.MinValue,
                          sCarrierReturn);
                        firstTime = false;

                        startPos = newLinePos + sLineEnd.Length;
                        newLinePos = text.IndexOf(sLineEnd, startPos, length - 1 - startPos, StringComparison.Ordinal);
                    }

                    ConvertToScriptLines(ref text, result,
                              startPos,
                              length - 1 - startPos + 1,
                              asOldSubstrs, asNewSubstrs, null, sDivisionPostfix, null,
                              nOutWidthLimit, multilinemode,
                              firstTime ? nFirstRawDifference : int.MinValue,
                              sCarrierReturn);
                }
                if (sLastPostfix != string.Empty)
                    result.Append(sLastPostfix);

                // When the caller supplies a builder, output is appended to it and null is
                // returned.
                return sbText == null ? result.ToString() : null;
            }

            /// <summary>
            /// Converts to script lines.
            /// </summary>
            /// <param name="sText">The s text.</param>
            /// <param name="sbText">The sb text.</param>
            /// <param name="nStartPos">The n start pos.</param>
            /// <param name="nProcessLength">Length of the n process.</param>
            /// <param name="asOldSubstrs">As old substrs.</param>
            /// <param name="asNewSubstrs">As new substrs.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="sLastPostfix">The s last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <param name="sCarrierReturn">The s carrier return.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToScriptLines(
                ref string sText,
                StringBuilder sbText,
                int nStartPos,
                int nProcessLength,
                string[] asOldSubstrs,
                string[] asNewSubstrs,
                string sFirstPrefix,
                string sDivisionPostfix,
                string sLastPostfix,
                int nOutWidthLimit,
                MultilineModes multilinemode,
                int nFirstRawDifference,
                string sCarrierReturn)
            {
                return ConvertToScriptLines(sText.Substring(nStartPos, nProcessLength),
                    sbText, asOldSubstrs, asNewSubstrs,
                    sFirstPrefix, sDivisionPostfix, sLastPostfix,
                    nOutWidthLimit, multilinemode, nFirstRawDifference, sCarrierReturn);
            }

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row.
            /// </summary>
            /// <param name="sText">Source text string.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs">Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="sLastPostfix">The s last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToScriptLines(string sText, string[] asOldSubstrs, string[] asNewSubstrs,
              string sFirstPrefix, string sDivisionPostfix, string sLastPostfix,
              int nOutWidthLimit, MultilineModes multilinemode, int nFirstRawDifference)
            {
                return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs,
                  sFirstPrefix, sDivisionPostfix, sLastPostfix,
                  nOutWidthLimit, multilinemode, nFirstRawDifference, null);
            }

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row. 
            /// </summary>
            /// <param name="sText">.</param>
            /// <param name="sbText">.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs">Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="lastPostfix">The last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToScriptLines(
                string sText,
              StringBuilder sbText,
                string[] asOldSubstrs,
                string[] asNewSubstrs,
                string sFirstPrefix,
                string sDivisionPostfix,
                string lastPostfix,
                int nOutWidthLimit,
                MultilineModes multilinemode,
                int nFirstRawDifference)
            {
                return ConvertToScriptLines(sText, sbText, asOldSubstrs, asNewSubstrs,
                  sFirstPrefix, sDivisionPostfix, lastPostfix,
                  nOutWidthLimit, multilinemode, nFirstRawDifference, null);
            } 

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row.
            /// </summary>
            /// <param name="sText">Source text string.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs"> Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="sLastPostfix">The s last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <param name="sCarrierReturn">The s carrier return.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToScriptLines(string sText, string[] asOldSubstrs, string[] asNewSubstrs,
              string sFirstPrefix, string sDivisionPostfix, string sLastPostfix,
              int nOutWidthLimit, MultilineModes multilinemode, int nFirstRawDifference,
              string sCarrierReturn)
            {
                return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs,
                  sFirstPrefix, sDivisionPostfix, sLastPostfix,
                  nOutWidthLimit, multilinemode, nFirstRawDifference,
                  sCarrierReturn);
            }

            /// <summary>
            /// Convert sText to text-string by rows with output width without windows return addings and
            /// with operator + after each division by words, except leading substrings and after last row.
            /// </summary>
            /// <param name="sText">.</param>
            /// <param name="sbText">.</param>
            /// <param name="asOldSubstrs">Substings to search.</param>
            /// <param name="asNewSubstrs">Substrings to replace.</param>
            /// <param name="sFirstPrefix">The s first prefix.</param>
            /// <param name="sDivisionPostfix">The s division postfix.</param>
            /// <param name="lastPostfix">The last postfix.</param>
            /// <param name="nOutWidthLimit">The n out width limit.</param>
            /// <param name="multilinemode">The multilinemode.</param>
            /// <param name="nFirstRawDifference">The n first raw difference.</param>
            /// <param name="sCarrierReturn">The s carrier return.</param>
            /// <returns>System.String.</returns>
            public static string ConvertToScriptLines(string sText,
              StringBuilder sbText,
              string[] asOldSubstrs,
              string[] asNewSubstrs,
              string sFirstPrefix,
              string sDivisionPostfix,
              string lastPostfix,
              int nOutWidthLimit,
              MultilineModes multilinemode,
              int nFirstRawDifference,
              string sCarrierReturn)
            {

                if (sFirstPrefix == null) sFirstPrefix = string.Empty;
                if (sDivisionPostfix == null) sDivisionPostfix = string.Empty;
                if (lastPostfix == null) lastPostfix = string.Empty;
                if (sCarrierReturn == null) sCarrierReturn = CarrierReturn;

                var miniResultLength = 32;
                var subStrmini = sFirstPrefix.Length + sDivisionPostfix.Length;

                if (miniResultLength < subStrmini)
                    miniResultLength = subStrmini + 1;

                if (nOutWidthLimit <= miniResultLength)
                    nOutWidthLimit = miniResultLength;

                var nextLinePostfix = sDivisionPostfix + sCarrierReturn;

                var resultCapacity = sFirstPrefix.Length;

                var i = 0;
                // Replacements run in array order on the whole text before wrapping; asNewSubstrs
                // must be at least as long as asOldSubstrs. The new values are also what wrapping
                // keeps unbroken.
                for (; i < asOldSubstrs.Length; i++)
                    sText = sText.Replace(asOldSubstrs[i], asNewSubstrs[i]);

                resultCapacity += sText.Length + DefaultScriptStringLength;

                var nStringLimitWithoutDivision = nOutWidthLimit - sDivisionPostfix.Length;
                if (nStringLimitWithoutDivision < miniResultLength)
                    nStringLimitWithoutDivision = miniResultLength;

                var rawMaxBytes = nStringLimitWithoutDivision;

                // ShiftFirstLine adds nFirstRawDifference to the first-row width;
                // SetFirstLineLength replaces it only when positive. Both are then floored at
                // miniResultLength.
                if ((multilinemode & MultilineModes.ShiftFirstLine) != 0)
                    rawMaxBytes += nFirstRawDifference;
                else if ((multilinemode & MultilineModes.SetFirstLineLength) != 0 && nFirstRawDifference > 0)
                    rawMaxBytes = nFirstRawDifference;

                if (rawMaxBytes < miniResultLength)
                    rawMaxBytes = miniResultLength;

                resultCapacity += (((sText.Length - rawMaxBytes) / nStringLimitWithoutDivision) + 1) * sDivisionPostfix.Length;
                resultCapacity += lastPostfix.Length;

                var result = sbText ?? new StringBuilder(resultCapacity);

                if (sFirstPrefix != string.Empty)
                    result.Append(sFirstPrefix);

                var line = GetScriptLineWithLength(ref sText, 0, rawMaxBytes, asNewSubstrs);

                i = line.Length;
                result.Append(line);

                // Later rows use the plain width; each row after the first is preceded by the
                // division postfix and line break.
                while (i < sText.Length)
                {
                    result.Append(nextLinePostfix);

                    line = GetScriptLineWithLength(ref sText, i, nStringLimitWithoutDivision, asNewSubstrs);
                    i += line.Length;

                    result.Append(line);
                }


                if (lastPostfix != string.Empty)
                    result.Append(lastPostfix);

                return sbText == null ? result.ToString() : null;
            }
            #endregion

            /// <summary>
            /// Counts "\n" only, so a final line without one is not counted; LevelBlocks pads the
            /// block with fewer line breaks by "\r\n" until the counts match.
            /// </summary>
            private static int StringsCount(ref string stringBlock)
            {
                if (stringBlock == null || stringBlock.Length == 0)
                    return 0;

                return Regex.Matches(stringBlock, "\n", RegexOptions.None).Count;
            }

            private static void AppendEmptyStrings(ref string stringBlock, int nCount)
            {
                if (stringBlock == null)
                    return;

                for (var i = 0; i < nCount; i++)
                    stringBlock = stringBlock + CarrierReturn;
            }

            /// <summary>
            /// Returns the next row starting at nStartPos, at most nSubstrLength long, shortened so
            /// that no occurrence of a listed substring is cut by the row end.
            /// </summary>
            private static string GetScriptLineWithLength(ref string sText, int nStartPos, int nSubstrLength, string[] asSubstrsToSearch)
            {
                var rowEnd = nStartPos + nSubstrLength - 1;
                if (rowEnd > sText.Length - 1) rowEnd = sText.Length - 1;

                var prefixLen = rowEnd - nStartPos + 1;

                var min = int.MaxValue;
                foreach (var substr in asSubstrsToSearch)
                {
                    if (substr.Length == 0) continue;
                    var findingEnd = rowEnd + substr.Length - 1;
                    if (findingEnd > sText.Length - 1) findingEnd = sText.Length - 1;

                    var pos = nStartPos - substr.Length;

                    do
                    {
                        pos += substr.Length;
                        pos = sText.IndexOf(substr, pos, findingEnd - pos + 1);
                    } while (pos >= 0 && pos < rowEnd - (substr.Length - 1));

                    if (pos >= 0 && pos + substr.Length - 1 > rowEnd)
                    {
                        // An occurrence crossing the end that starts right at the row start cannot
                        // be moved, so the row becomes exactly that occurrence.
                        if (pos == nStartPos)
                        {
                            min = substr.Length;
                            rowEnd = nStartPos + substr.Length - 1;
                            break;
                        }
                        else
                            prefixLen = pos - nStartPos;
                    }
                    else
                        prefixLen = nSubstrLength;

                    if (min >= prefixLen)
                        min = prefixLen;
                }

                // Clamped to the characters left, so the last row may be shorter than the limit.
                return sText.Substring(
                    nStartPos,
                    min > rowEnd - nStartPos + 1 ? rowEnd - nStartPos + 1 : min);
            }

            #region Nested type: MultilineModes
            /// <summary>
            /// Multiline script modes
            /// </summary>
            [Flags]
            public enum MultilineModes
            {
                /// <summary>
                /// No mode
                /// </summary>
                None = 0,

                /// <summary>
                /// Mode of set length for first line
                /// </summary>
                SetFirstLineLength = 1,

                /// <summary>
                /// Mode of shift length for first line
                /// </summary>
                ShiftFirstLine = 2
            }
            #endregion
        }
        #endregion

        #region CommonData
        /// <summary>
        /// Class containing general data types info
        /// </summary>
        public static class Types
        {
            private static readonly Lazy<SystemTypeHelper<SystemTypeDescriptor>> _descriptors = new Lazy<SystemTypeHelper<SystemTypeDescriptor>>(()=>
            {
                var helper = new SystemTypeHelper<SystemTypeDescriptor>((value) => value);
                SystemTypeDeclarations.FillAll(helper);

                return helper;
            });

            /// <summary>
            /// Gets the system types descriptors
            /// </summary>
            public static SystemTypeHelper<SystemTypeDescriptor> Descriptors
            {
                get { return _descriptors.Value; }
            }

            /// <summary>
            /// Determines whether index value corresponds to system types list
            /// </summary>
            /// <param name="typeId">The type id.</param>
            /// <returns><c>true</c> if [is system type index] [the specified type id]; otherwise, <c>false</c>.</returns>
            public static bool IsSystemTypeIndex(int typeId)
            {
                // Ids up to and including 256 are treated as system types.
                return typeId <= 256;
            }
        }
        #endregion

        #region ValueConverter
        /// <summary>
        /// Class with methods converting SQL variables of different types to PostgreSQL strings functions
        /// </summary>
        public static class ValueConverter
        {
            /// <summary>
            /// Converts SQL value with type defined by type argument to PostgreSQL var string representation. Uses default first line shift parameter.
            /// </summary>
            public static string SQLValueToString(Object value, short type)
            {
                // By default the first line is set to BLOBOutFirstLineLength characters.
                return SQLValueToString(value, type, PostgreSQLHelper.TextWorker.MultilineModes.SetFirstLineLength, Settings.BLOBOutFirstLineLength);
            }

            /// <summary>
            /// Converts SQL value with type defined by type argument to PostgreSQL var string representation.
            /// </summary>
            /// <param name="value">SQL value to convert</param>
            /// <param name="type">Value user type </param>
            /// <param name="nFirstRawDifference">First line width</param>
            /// <returns>String with PostgreSQL representation of value</returns>
            public static string SQLValueToString(Object value, short type, int nFirstRawDifference)
            {
                return SQLValueToString(value, type, PostgreSQLHelper.TextWorker.MultilineModes.SetFirstLineLength, nFirstRawDifference);
            }

            /// <summary>
            /// Converts SQL value with type defined by type argument to PostgreSQL var string representation
            /// </summary>
            /// <param name="value">SQL value to convert</param>
            /// <param name="type">Value user type </param>
            /// <param name="multilinemode">Creates script in multiline or in the single line mode</param>
            /// <param name="nFirstRawDifference">First line width</param>
            /// <returns>String with SQL representation of value</returns>
            public static string SQLValueToString(Object value, short type, TextWorker.MultilineModes multilinemode, int nFirstRawDifference)
            {

                return null;
            }
        }
        #endregion

        #region SystemSquemes
        /// <summary>
        /// System tables declarations
        /// </summary>
        public static class SystemSchemas
        {
            /// <summary>
            /// For sys.* user tables
            /// </summary>
            public const string Sys = "sys";

            /// <summary>
            /// For dbo.* user tables
            /// </summary>
            public const string Dbo = "dbo";


            /// <summary>
            /// The info schema
            /// </summary>
            public const string InfoSchema = "INFORMATION_SCHEMA";
        }
        #endregion
    }
}
