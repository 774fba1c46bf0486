/*
 * Static helpers for preparing SQL script text and reading back server results. They find a
 * pattern only outside comments, quoted strings and bracketed text, and they wrap long text or
 * byte arrays into chunked script lines. They also split scripts on separator lines, escape and
 * unescape names and literals, normalise local server names, and turn SqlException errors into
 * line-numbered messages. In the text path, ConvertTextToScriptLines cuts text at line ends and
 * passes each piece to ConvertToScriptLines, which applies replacements and then asks
 * GetScriptLineWithLength for each chunk so no replacement token is broken across chunks. Shared
 * state is limited to lazily built lists, the type descriptor table and a regex cache keyed by
 * delimiter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using SolveLix.Data.Contracts.Utils;
using static SolveLix.Data.Contracts.Utils.StringHelper;
using SolveLix.Database.Contracts;
using SolveLix.Database.Utils;
using SolveLix.Database.Oracle.Types;




namespace SolveLix.Database.Oracle.Helper
{
    public static class OracleHelper
    {
        /// <summary>
        /// Script formatting values, exposed as get-only properties that return the same value on
        /// every read.
        /// </summary>
        public static class Settings
        {
	        /*
	         * SQLCommandEnd - string value which splitter searching in sql text
	         */
			public static string SQLCommandEnd { get { return @"GO" + "\r\n"; } }
	        public static int BLOBOutWidthLimit { get { return 160; } }
	        /// <summary>
	        /// 256, used by the shorter ValueConverter overloads as the default first-line width in
	        /// SetFirstLineLength mode.
	        /// </summary>
	        public static int BLOBOutFirstLineLength { get { return 2 * 128; } }
	        public static string SQLLinesDelimiter { get { return @"\"; } }
        }
		
        public static class TextWorker
        {
	        //
	        // Summary:
	        //     Specifies whether SetFirstLineLength not as zero-length empty line
            [Flags]
            public enum MultilineModes
            {
                //
                // Summary:
                //     Not used
                None = 0,
                //
                // Summary:
                //     SetFirstLineLength not as zero-length empty line
                SetFirstLineLength = 1,
                //
                // Summary:
                //     Backward to SetFirstLineLength
                ShiftFirstLine = 2
            }
            
            /// <summary>
            /// Default separator for ConvertTextToScriptLines; with "\r\n" input the "\r" stays at
            /// the end of each piece, before the "\n".
            /// </summary>
            internal const string DetectLineEnd = "\n";
            /// <summary>
            /// Default break written between chunks and used by AppendEmptyStrings as one padding
            /// line.
            /// </summary>
            internal const string CarrierReturn = "\r\n";

	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
	        public static int FindNonCommentedWordFirst(ref string sText, string sExpression)
	        {
		        // Word search from index 0, ignoring case; an occurrence touching a letter, digit
		        // or underscore on either side is not reported.
		        return FindNonCommentedWordFirst(ref sText, sExpression, 0, false);
	        }
	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
	        public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex)
	        {
		        return FindNonCommentedWordFirst(ref sText, sExpression, nStartIndex, false);
	        }
	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
	        public static int FindNonCommentedWordFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
	        {
		        // Null text, null pattern or a negative start index throws before any regex is
		        // built.
		        if (sText == null || sExpression == null || nStartIndex < 0)
			        throw new Exception(@"Wrong parameters in ""FindNonCommented"" function");

		        SortedList listToSearch = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, true);
		        
				if(listToSearch.Count == 0)
					return -1;
				
				// The list is keyed by match position, so key 0 is the earliest qualifying
				// occurrence.
				return (int)listToSearch.GetKey(0);

	        }
	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
            public static int FindNonCommentedFirst(ref string sText, string sExpression)
	        {
		        // Plain search: unlike the word variant, "GO" is found inside "GOTO".
		        return FindNonCommentedFirst(ref sText, sExpression, 0, false);
	        }
	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex)
	        {
		        return FindNonCommentedFirst(ref sText, sExpression, nStartIndex, false);
	        }
	        /// <summary>
	        /// Find absolutely first occurance of substring in original string without comments.
	        /// </summary>
            public static int FindNonCommentedFirst(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive)
	        {
		        if (sText == null || sExpression == null || nStartIndex < 0)
			        throw new Exception(@"Wrong parameters in ""FindNonCommented"" function");

				SortedList listToSearch = FindNonCommented(ref sText, sExpression, nStartIndex, bCaseSensitive, false);
		        
				if(listToSearch.Count == 0)
					return -1;				
				
				return (int)listToSearch.GetKey(0);

	        }
	        /// <summary>
	        /// Find occurances of substrings in original string outside comments.
	        /// </summary>
            public static SortedList FindNonCommented(ref string sText, string sExpression, int nStartIndex, bool bCaseSensitive, bool bMatchWholeWord)
	        {
		        if (sText == null || sExpression == null || nStartIndex < 0)
			        throw new Exception(@"Wrong parameters in ""FindNonCommented"" function");

		        // Keys are character indexes of matches and values are the matched text, kept
		        // sorted by index.
		        SortedList result = new SortedList();
		        // Singleline lets '.' cross newlines, so a multi-line block comment or quoted
		        // string is consumed as one match and nothing inside it is reported.
		        RegexOptions regOpts = (bCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.Singleline;

                MatchCollection matches;
                try
                {
                    // At each position the alternatives are tried in order: line comment to
                    // newline or end of text, block comment, single-quoted string, text just after
                    // a '[' up to a ']', and only then the named match group. Text eaten by an
                    // earlier alternative can never produce a "match" capture.
                    Regex regex = new Regex(@"(--.*?\n)|" + 
							@"(--.*?\z)|" + 
							@"(/\*.*?\*/)|" +
							@"('.*?')|" + 
							@"((?<=\[)((.*?\]\].*?){2,}|(.+?))(?=\]))" + 
							(bMatchWholeWord ? (@"|(\w" + sExpression + @")" + 
								@"|(" + sExpression + @"\w)") : String.Empty) + 
							@"|(?<match>" + sExpression + @")"
						, regOpts);
                    matches = regex.Matches(sText);
                }
                catch
                {
                    // Any failure while building or running the regex is reported as a bad
                    // expression, and the original exception is not kept.
                    throw new Exception(@"Error: regular expression """ + sExpression + @""" is wrong");
                }
                foreach (Match match in matches)
                {
                    // Group 1 is empty whenever the "match" group succeeded, so this loop adds
                    // each match at most once and SortedList.Add never sees a duplicate key.
                    for (int i = 0; (match.Groups[i].Length != 0); i++)
                        if (match.Groups["match"].Success && match.Groups["match"].Value.Length != 0 && match.Groups["match"].Index >= nStartIndex)
                            result.Add(match.Groups["match"].Index, match.Groups["match"].Value);
                }
                return result;
	        }
	        
	        /// <summary>
	        /// 4 * 254 = 1016, used as the initial builder capacity and as extra slack in size
	        /// estimates.
	        /// </summary>
	        public static int DefaultScriptStringLength { get { return 4 * (256 - 2); } }
	        
			/// <summary>
			/// Align string lenghts by adding empty strings to bottom of each string blocks
			/// </summary>
            public static void LevelBlocks(ref string string1, ref string string2)
	        {
		        // Prepare nulls
		        if (string1 == null)
			        string1 = string.Empty;
		        if (string2 == null)
			        string2 = string.Empty;
		        // Counts are numbers of '\n' characters, not of visible lines.
		        int count1 = StringsCount(ref string1);
		        int count2 = StringsCount(ref string2);
		        if (count1 > count2)
		        {
			        // Only the shorter block is padded; equal counts leave both strings unchanged.
			        // Example: "a\nb\n" (2) and "c\n" (1) gives the second block one added "\r\n".
			        AppendEmptyStrings(ref string2, count1 - count2);
			        return;
		        }
		        if (count1 < count2)
		        {
			        AppendEmptyStrings(ref string1, count2 - count1);
		        }
	        }
	        /// <summary>
	        /// Calculate string lines count in string block
	        /// </summary>
            private static int StringsCount(ref string stringBlock)
	        {
		        // Null or empty blocks count as zero lines.
		        if(stringBlock == null || stringBlock.Length == 0)
			        return 0;
				
				Regex regex = new Regex("\n", RegexOptions.None);
				// A last line with no newline is not counted: "a\nb" gives 1.
				return regex.Matches(stringBlock).Count;
	        }
	        /// <summary>
	        /// Append empty string to string block
	        /// </summary>
            private static void AppendEmptyStrings(ref string stringBlock, int nCount)
            {
	            if (stringBlock == null)
		            return;

				// Each added CarrierReturn contains one '\n', so it raises StringsCount by exactly
				// one.
				for(int i = 0; i < nCount; i++)
					stringBlock += CarrierReturn;
	        }

	        public static string ConvertToHexLines(byte[] bytes, string sFirstPrefix, string sDivisionPostfix, int nOutWidthLimit, int nFirstRawDifference)
	        {
		        // Defaults nRoundBase to 0, meaning no rounding of the per-line byte count.
		        return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, 0);
	        }
	        public static string ConvertToHexLines(byte[] bytes, string sFirstPrefix, string sDivisionPostfix, int nOutWidthLimit, int nFirstRawDifference, int nRoundBase)
	        {
		        return ConvertToHexLines(bytes, sFirstPrefix, sDivisionPostfix, nOutWidthLimit, nFirstRawDifference, nRoundBase, null);
	        }
	        public static string ConvertToHexLines(byte[] bytes, 
                                               string sFirstPrefix, 
                                               string sDivisionPostfix, 
                                               int nOutWidthLimit,
                                               int nFirstRawDifference, 
                                               int nRoundBase, 
                                               string sCarrierReturn)
	        {
		        // Null prefix and postfix become empty, and a null line break becomes
		        // CarrierReturn.
		        if (sFirstPrefix == null)
			        sFirstPrefix = string.Empty;
		        if (sDivisionPostfix == null)
			        sDivisionPostfix = string.Empty;
		        if (sCarrierReturn == null)
			        sCarrierReturn = CarrierReturn;
		        
		        // Lines are never made narrower than 32 characters.
		        int minWidth = 32;
		        
		        // Checking for minWidth
    		    var cond = sFirstPrefix.Length + sDivisionPostfix.Length + nRoundBase << nRoundBase >> nRoundBase;
		        if (minWidth < cond)
			        minWidth = cond + nRoundBase;
		        
		        if (nRoundBase < 0)
			        nRoundBase = 0;

		        // Limits at or below the minimum width are raised to it.
		        if (nOutWidthLimit <= minWidth)
			        nOutWidthLimit = minWidth;
		        
		        // Every continuation chunk is preceded by the postfix and a line break, so each
		        // output line but the last ends with the postfix.
		        string sNewLinesWithDifference = sDivisionPostfix + sCarrierReturn;

		        int textLength = sFirstPrefix.Length;
		        // Capacity estimate: two hex characters per byte, plus the prefix.
		        textLength += 2 * Marshal.SizeOf(typeof(byte)) * bytes.Length;

		        // Width left for hex digits after reserving room for the postfix on each line.
		        int nOutWidth = nOutWidthLimit - sDivisionPostfix.Length;
		        if (nOutWidth < minWidth)
			        nOutWidth = minWidth;
		        
		        // Bytes per line. Example: limit 160 with a one-character postfix gives 159 / 2 =
		        // 79 bytes.
		        int nFirstByteCount = nOutWidth / (2 * Marshal.SizeOf(typeof(byte)));
		        // Rounds down to a multiple of 2^nRoundBase: with nRoundBase 2, 79 becomes 76;
		        // with 0 it is unchanged.
		        nFirstByteCount = nFirstByteCount >> nRoundBase << nRoundBase;
		        // The first line may carry more or fewer bytes than later ones, set by
		        // nFirstRawDifference.
		        int nFirstByteCountWithDifference = nFirstByteCount + nFirstRawDifference;
	            
	            if(nFirstByteCountWithDifference < minWidth)
		            nFirstByteCountWithDifference = minWidth;
		        
		        // Adds one postfix per expected line break to the capacity estimate.
		        textLength += ((bytes.Length - nFirstByteCountWithDifference) / nFirstByteCount + 1) * sDivisionPostfix.Length;

		        // The builder starts with the prefix, and Math.Max keeps the capacity at least 1.
		        StringBuilder sb = new StringBuilder(sFirstPrefix, Math.Max(1, textLength));
		        
		        // The first chunk ends at index i, which is one below the first-line byte count.
		        var i = nFirstByteCountWithDifference - 1;
		        sb.Append(HexProcessor.ToHex(bytes, false, 0, i));
				// Later chunks start right after the first one and step by the full per-line byte
				// count.
				for(i++; i < bytes.Length; i += nFirstByteCount)
				{
					sb.Append(sNewLinesWithDifference);
					sb.Append(HexProcessor.ToHex(bytes, false, i, i + nFirstByteCount - 1));
				}
				
		        return sb.ToString();
	        }
	        
            /// <summary>
            /// Uses DetectLineEnd to split and CarrierReturn between chunks.
            /// </summary>
            public static string ConvertTextToScriptLines(ref string text, 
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
		        return ConvertTextToScriptLines(ref text, sbText,
		        	asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, sLastPostfix, nOutWidthLimit, multilineMode,
                                            nFirstRawDifference, null, null);
	        }
            public static string ConvertTextToScriptLines(ref string text,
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
		        //Prepare params

                if (sLineEnd == null)
                    sLineEnd = DetectLineEnd;

		        // When the caller supplies a builder, all output goes into it and the method
		        // returns null.
		        StringBuilder sbNewText = (sbText != null) ? sbText : new StringBuilder(DefaultScriptStringLength);
		        if (sFirstPrefix != string.Empty)
			        sbNewText.Append(sFirstPrefix);
		        
		        int nLength = text.Length;
                if (nLength > 0)
                {
                    // Find string lines and call "ConvertToScriptLines" function for each of them.
                    int nStart = 0;
                    // The count stops one character short of the end, so a separator that is the
                    // last character is left to the final piece, and nStart never passes nLength -
                    // 1. Example: "ab\ncd" gives "ab\n" then "cd", while "ab\n" is passed whole as
                    // the final piece.
                    int nLineEndPos = text.IndexOf(sLineEnd, nStart, nLength - 1 - nStart, StringComparison.Ordinal);
                    bool bIsFirstLine = true;
                    while (nLineEndPos >= 0)
                    {
                        // Each piece is passed with its separator included and with no prefix or
                        // last postfix, so those are written once for the whole text.
                        ConvertToScriptLines(
                            ref text, sbNewText,
                            nStart, nLineEndPos + sLineEnd.Length - 1 - nStart + 1,
                            asOldSubstrs, asNewSubstrs,
                            null, sDivisionPostfix, null,
                            nOutWidthLimit, multilinemode,
                            bIsFirstLine ? nFirstRawDifference : int.MinValue,
                            sCarrierReturn);

                        // Only the first piece gets nFirstRawDifference. Later pieces get
                        // int.MinValue, which fails the SetFirstLineLength "> 0" test and, in
                        // ShiftFirstLine mode, drives the width below minimum so it is clamped.
                        bIsFirstLine = false;
                        nStart = nLineEndPos + sLineEnd.Length;
                        nLineEndPos = text.IndexOf(sLineEnd, nStart, nLength - 1 - nStart, StringComparison.Ordinal);
                    }

                    // The rest after the last separator found, or the whole text if none was
                    // found.
                    ConvertToScriptLines(
                        ref text, sbNewText,
                        nStart, nLength - 1 - nStart + 1,
                        asOldSubstrs, asNewSubstrs,
                        null, sDivisionPostfix, null,
                        nOutWidthLimit, multilinemode,
                        bIsFirstLine ? nFirstRawDifference : int.MinValue,
                        sCarrierReturn);
                }

		        if (sLastPostfix != string.Empty)
			        sbNewText.Append(sLastPostfix);
		        
		        // The result comes back as a string only when this method created the builder.
		        return (sbText == null) ? sbNewText.ToString() : null;
	        }
	        
	        public static string ConvertToScriptLines(ref string sText, 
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
		        // Works on a copy of the given range; sText itself is not reassigned.
		        return ConvertToScriptLines(sText.Substring(nStartPos, nProcessLength),
			        sbText, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix,
			        sLastPostfix, nOutWidthLimit, multilinemode,
                                            nFirstRawDifference, sCarrierReturn);
	        }

	        public static string ConvertToScriptLines(string sText,
		        string[] asOldSubstrs, string[] asNewSubstrs, string sFirstPrefix, string sDivisionPostfix, string sLastPostfix,
		        int nOutWidthLimit, MultilineModes multilinemode, int nFirstRawDifference)
	        {
		        // Returns a new string and uses the default CarrierReturn.
		        return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, sLastPostfix,
			        nOutWidthLimit, multilinemode, nFirstRawDifference, null);
	        }
            public static string ConvertToScriptLines(string sText, 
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
		        return ConvertToScriptLines(
			        sText, sbText, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, lastPostfix, nOutWidthLimit,
                                            multilinemode, nFirstRawDifference, null);
	        }
	        
	        public static string ConvertToScriptLines(string sText, 
                                                      string[] asOldSubstrs, 
                                                      string[] asNewSubstrs, 
                                                      string sFirstPrefix, 
                                                      string sDivisionPostfix, 
                                                      string sLastPostfix, int nOutWidthLimit, 
                                                      MultilineModes multilinemode, 
                                                      int nFirstRawDifference, 
                                                      string sCarrierReturn)
	        {
		        return ConvertToScriptLines(sText, null, asOldSubstrs, asNewSubstrs, sFirstPrefix, sDivisionPostfix, sLastPostfix,
			        nOutWidthLimit, multilinemode, nFirstRawDifference, sCarrierReturn);
	        }
	        
            /// <summary>
            /// Returns the string only when sbText is null; otherwise it appends to sbText and
            /// returns null.
            /// </summary>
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
		        // Prepare params
		       if (sFirstPrefix == null)
			        sFirstPrefix = string.Empty;
		       if (sDivisionPostfix == null)
			        sDivisionPostfix = string.Empty;
               if (lastPostfix == null)
                   lastPostfix = string.Empty;
		        if (sCarrierReturn == null)
			        sCarrierReturn = CarrierReturn;
		        
		        // Define Constants
		        int minWidth = 32;
		        
		        // Checking for minWidth
		        if (minWidth < sFirstPrefix.Length + sDivisionPostfix.Length)
			        minWidth = sFirstPrefix.Length + sDivisionPostfix.Length + 1;

		        // Limits at or below the minimum are raised to it; the minimum is 32 unless the
		        // prefix and postfix together exceed it.
		        if (nOutWidthLimit <= minWidth)
			        nOutWidthLimit = minWidth;

              // Inserted before every chunk after the first.
              string sNewLinesWithDifference = sDivisionPostfix + sCarrierReturn;

		        int nTextLength = sFirstPrefix.Length;
		        int i;
                // The arrays are paired by index, so asNewSubstrs needs at least as many entries
                // as asOldSubstrs; String.Replace throws on an empty old value.
                for (i = 0; i < asOldSubstrs.Length; i++)
                {
                    sText = sText.Replace(asOldSubstrs[i], asNewSubstrs[i]);
                }

                // Capacity estimate: prefix plus the text after replacement plus
                // DefaultScriptStringLength of slack.
                nTextLength += sText.Length + DefaultScriptStringLength;

                // Chunk width excluding the postfix.
                int nOutWidth = nOutWidthLimit - sDivisionPostfix.Length;
                if (nOutWidth < minWidth)
                    nOutWidth = minWidth;

		        // First chunk width. Example with nOutWidth 159: ShiftFirstLine with -20 gives
		        // 139, and SetFirstLineLength with 256 gives 256. Any result below minWidth is
		        // raised to it.
		        int nFirstSubstrWidth = nOutWidth;
		        if ((multilinemode & MultilineModes.ShiftFirstLine) != 0)
			        nFirstSubstrWidth += nFirstRawDifference;
		        else if ((multilinemode & MultilineModes.SetFirstLineLength) != 0
			        && nFirstRawDifference > 0)
			        nFirstSubstrWidth = nFirstRawDifference;
		        if (nFirstSubstrWidth < minWidth)
			        nFirstSubstrWidth = minWidth;

		        // Records whether this call owns the builder, so it knows whether to return a
		        // string.
		        bool bReturnText = sbText == null;
		        if (sbText == null)
		        {
			        // Only a builder created here gets sized for the expected postfixes and the
			        // last postfix.
			        nTextLength += ((sText.Length - nFirstSubstrWidth) / nOutWidth + 1) * sDivisionPostfix.Length;
			        nTextLength += lastPostfix.Length;
			        sbText = new StringBuilder(nTextLength);
		        
		        }

                if (sFirstPrefix != string.Empty)
			        sbText.Append(sFirstPrefix);
		        
		        // The replacement values double as tokens that must not be split, so chunk
		        // boundaries avoid cutting through them.
		        string s = GetScriptLineWithLength(ref sText, 0, nFirstSubstrWidth, asNewSubstrs);
		        i = s.Length;
		        
		        sbText.Append(s);
                
                // Each chunk from GetScriptLineWithLength is at least one character long while
                // text remains, so the loop always moves forward and ends.
                while (i < sText.Length)
                {
                    sbText.Append(sNewLinesWithDifference);
                    s = GetScriptLineWithLength(ref sText, i, nOutWidth, asNewSubstrs);
                    i += s.Length;
                    sbText.Append(s);
                }

                if (lastPostfix != string.Empty)
                    sbText.Append(lastPostfix);

                return bReturnText ? sbText.ToString() : null;
        }

        /// <summary>
        /// Returns the chunk starting at nStartPos, at most nSubstrLength characters long and
        /// clipped to the text end. It is shortened so that no token in asSubstrsToSearch crosses
        /// its end; if a token starts at nStartPos, the chunk is that whole token even when it is
        /// longer than the width.
        /// </summary>
        private static string GetScriptLineWithLength(ref string sText, int nStartPos, int nSubstrLength, string[] asSubstrsToSearch)
	        {
		        // Inclusive index of the last character in the nominal window.
		        int nEndPos = nStartPos + nSubstrLength - 1;

		        if (nEndPos > sText.Length - 1)
			        nEndPos = sText.Length - 1;
		        
		        int nStopLength = nEndPos - nStartPos + 1;
		        
		        // Smallest allowed chunk length over all tokens. It stays at Int32.MaxValue when
		        // no non-empty token exists, and the window length then applies.
		        int nSubstrFoundLength = Int32.MaxValue;
		        foreach (var sSubstrToSearch in asSubstrsToSearch)
		        {
			        // Empty tokens are skipped because they would match everywhere.
			        if (sSubstrToSearch.Length == 0)
				        continue;
			        // The search reaches len - 1 characters past the window so a token straddling
			        // the end can be found.
			        int nSearchEndPos = nEndPos + sSubstrToSearch.Length - 1;

			        if (nSearchEndPos > sText.Length - 1)
				        nSearchEndPos = sText.Length - 1;
			        // Starts one token length before nStartPos so that the first step in the loop
			        // searches from nStartPos.
			        int i = nStartPos - sSubstrToSearch.Length; ;
			        // Steps past occurrences that end before nEndPos and stops at the first one
			        // ending at or beyond nEndPos, or when none is left.
			        do
			        {
				        i += sSubstrToSearch.Length;
				        i = sText.IndexOf(sSubstrToSearch, i, nSearchEndPos - i + 1);
			        } while (i >= 0 && i < nEndPos - (sSubstrToSearch.Length - 1));

			        // The occurrence extends past the window. Example: token "''", text "abc''d",
			        // width 4 (nEndPos 3): it is found at 3, ends at 4, so the chunk becomes
			        // "abc".
			        if (i >= 0 && i + sSubstrToSearch.Length - 1 > nEndPos)
			        {
				        // The token sits right at the start, so cutting before it would give an
				        // empty chunk; the whole token is taken and the other tokens are not
				        // checked.
				        if (i == nStartPos)
				        {
					        nSubstrFoundLength = sSubstrToSearch.Length;
					        nEndPos = nStartPos + sSubstrToSearch.Length - 1;
					        break;
				        }
				        nStopLength = i - nStartPos;
			        }
			        else
		            {
				        // No token crosses the end for this entry, so it allows the full width; an
				        // occurrence ending exactly at nEndPos also lands here.
				        nStopLength = nSubstrLength;
                    }
			            
			        // Keeps the tightest limit seen so far.
			        if (nSubstrFoundLength >= nStopLength)
				        nSubstrFoundLength = nStopLength;
		        }
		        // The final length never exceeds the window, which nEndPos widens only for a token
		        // at the start.
		        return sText.Substring(nStartPos, ((nSubstrFoundLength <= nEndPos - nStartPos + 1) ?
			        nSubstrFoundLength : nEndPos - nStartPos + 1));
	        }
        }

        /// <summary>
        /// Names treated as the local machine; the array is built on first use.
        /// </summary>
        private static readonly Lazy<string[]> _localServerNames = new Lazy<string[]>(() =>
																	{
																		return new[]{
																			"127.0.0.1"
																			 ,"localhost"
																			 ,"(local)"
																			 ,"."
																		};
																	});

	    private static string[] LocalServerNames
	    { 
	        get 
	        { 
	        	return _localServerNames.Value; 
	        }
	    }
		/// <summary>
		/// Replaces a local alias with Environment.MachineName and keeps any instance part, so
		/// "(local)\INST" becomes the machine name followed by "\INST". Other names are returned
		/// unchanged.
		/// </summary>
		public static string CheckLocalServerName(string serverName)
		{
			foreach (var lsn in LocalServerNames)
			{
				// The whole-name test ignores case.
				if (String.Equals(serverName, lsn, StringComparison.OrdinalIgnoreCase))
				{
					serverName = Environment.MachineName;
					break;
				}
				// The prefix test uses StartsWith's default comparison, which is case-sensitive.
				if (serverName.StartsWith(lsn + @"\"))
				{
					serverName = serverName.Remove(0, lsn.Length);
					serverName = Environment.MachineName + serverName;
					break;
				}
			}
			return serverName;
		}

	    public static NameEscapeResolver BrackedName
	    { 
	    	get 
	    	{ 
	    		return NameEscapeResolver.Bracked; 
	    	} 
	    }

	    public static NameEscapeResolver DoubleQuotedName
        { 
        	get 
        	{ 
        		return NameEscapeResolver.DoubleQuoted; 
        	} 
        }

	    /// <summary>
	    /// Drops the first and last characters when the name starts with '[' or '"' and undoubles
	    /// the closing character: "[a]]b]" becomes "a]b". The last character is not checked.
	    /// </summary>
	    public static string GetNameWithoutEscapeSymbols(string name)
	    {
		    if (string.IsNullOrEmpty(name))
			    return name;
		    
		    if (name[0].Equals('['))
		    {
			    name = name.Substring(1, name.Length - 2);
			    // ]] - is simbol wich should be replaced before use
			    return name.Replace("]]", "]");
		    }
		    
		    if (name[0].Equals('\"'))
		    {
			    name = name.Substring(1, name.Length - 2);
			    // "" - is simbol wich should be replaced before use
			    return name.Replace("\"\"", "\"");
		    }
		    
		    return name;
	    }        
	    
	    public static string GetLiteralValue(string value)
	    {
		    // The N-prefixed form is tried first: "N'it''s'" becomes "it's", and "N''" becomes an
		    // empty string.
		    if (value.Length >= 3 && value.StartsWith("N'") && value.EndsWith("'"))
		    {
			    value = value.Substring(2, value.Length - 3);
			    // '' - is simbol wich should be replaced before use
			    return value.Replace("''", "'");
		    }
		    // A plain quoted literal; a lone "'" is too short and is returned unchanged.
		    if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
		    {
			    value = value.Substring(1, value.Length - 2);
			    
			    // '' - is simbol wich should be replaced before use
			    return value.Replace("''", "'");
		    }
		    return value;
	    }
	    
	    /// <summary>
	    /// Inverse of GetLiteralValue for N-literals: "it's" becomes "N'it''s'".
	    /// </summary>
	    public static string GetQuotedName(string name)
	    {
		    return @"N'" + name.Replace("'", "''") + @"'";
	    }

		/// <summary>
		/// Only doubles the single quotes; no surrounding quotes are added.
		/// </summary>
		public static string ReplaceQuotas(string name)
		{
			return name.Replace("'", "''");
		}
	    
	    public static DateTime MinSQLDate = new DateTime(1753, 1, 1);
	    public static DateTime MaxSQLDate = new DateTime(9999, 12, 31);

        /// <summary>
        /// Returns the part before a single backslash: "host\inst" gives "host" and "host" stays
        /// "host". An empty side or more than one backslash throws.
        /// </summary>
        public static string GetServerNameByInstanceName(string instance)
        {
        	if (string.IsNullOrEmpty(instance))
        		return string.Empty;
        	
			var items = instance.Split('\\');
            if (items.Length == 1)
            {
                return items[0];
            }
            if(items.Length == 2)
            {
                if (items[0].Length == 0 || items[1].Length == 0)
                    throw new ApplicationException("Wrong instance name");
                return items[0];
            }
            throw new ApplicationException("Wrong instance name");
        }

        public static bool CheckCollationForCaseSensetive(string collation)
        {
            if (collation == null)
                collation = string.Empty;

            // Any collation without "_CI" counts as case-sensitive, including null or empty:
            // "X_CI_AS" gives false.
            return collation.LastIndexOf("_CI", StringComparison.Ordinal) == -1;
        }

        /// <summary>
        /// Chooses a case-sensitive comparer as soon as any collation is case-sensitive; an empty
        /// list gives the case-insensitive one.
        /// </summary>
        public static StringComparer GetComparer(params string[] collations)
        {
            var caseSensetive = false;
            foreach (var col in collations)
            {
                caseSensetive |= CheckCollationForCaseSensetive(col);
                if(caseSensetive)
                    break;
            }

            return caseSensetive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase;
        }
        
        /// <summary>
        /// GetSplitParser is the factory given to the cache, so parsers are looked up by delimiter
        /// text.
        /// </summary>
        private static readonly ObjectCache<String, Regex> SplitParserCache = new ObjectCache<string, Regex>(GetSplitParser);

        private static Regex GetSplitParser(string delemiter)
        {
	        // Matches a line holding only the delimiter with optional whitespace around it; the
	        // \s* before \n also takes a "\r". The delimiter is read as regex syntax, and a last
	        // line without a newline is not matched.
	        return new Regex(string.Format(@"^\s*{0}\s*\n", delemiter),
		        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        }
        
		/// <summary>
		/// Split script by delemiter
		/// </summary>		
		public static string[] SplitScriptByDelemiter(string script, string delemiter)
		{
	        // Regex.Split leaves out the separator lines and returns the batches between them,
	        // including any empty ones.
	        return SplitParserCache.GetValue(delemiter).Split(script);
		}
		
		/// <summary>
		/// Runs lazily, and any exception other than SqlException yields no messages.
		/// </summary>
		public static IEnumerable<ExecutionMessage> GetScriptExecutionMessages(Exception exception, int lineShift)
        {
	        var sqlEx = exception as SqlException;
	        if (sqlEx == null)
		        yield break;

	        var errors = sqlEx.Errors;
	        foreach (SqlError err in errors)
	        {
		        // lineShift moves the batch-relative line number to the matching line in the whole
		        // script.
		        int lineNum = err.LineNumber + lineShift;
		        
		        // Severity 10 and below is informational in SQL Server, so only the raw text is
		        // shown.
		        if (err.Class <= 10)
				{
					yield return new ExecutionMessage{Message = err.Message,
					                                  RawMessage = err.Message,
					                                  LineNumber = lineNum}; 
			        continue;
				}
				
				string msg;
				
			    // The header names the procedure only when the server reported one.
			    if (String.IsNullOrEmpty(err.Procedure))
				    msg = string.Format("Msg {0}, Level {1}, State {2}, Line {3}",
					    err.Number, err.Class, err.State, lineNum);
			    else
				    msg = string.Format("Msg {0}, Level {1}, State {2}, Procedure {3}, Line {4}",
					    err.Number, err.Class, err.State, err.Procedure, lineNum);
			     
				// Message holds the header plus the text, while RawMessage keeps the server text
				// alone.
				yield return new ExecutionMessage{Message = msg + Environment.NewLine + err.Message,
					                              RawMessage = err.Message,
					                              LineNumber = lineNum};
	        }
        }
		
		public static bool IsScriptExecutionException(Exception exception)
		{
			return exception is SqlException;
		}

        public static class Types
        {
			/// <summary>
			/// The descriptor table is built and filled by SystemTypeDeclarations on first access
			/// to Descriptors.
			/// </summary>
			private static readonly Lazy<SystemTypeHelper<SystemTypeDescriptor>> _descriptors = new Lazy<SystemTypeHelper<SystemTypeDescriptor>>(() =>
			{
				var helper = new SystemTypeHelper<SystemTypeDescriptor>(value => value);
		        SystemTypeDeclarations.FillAll(helper);
		        return helper;
			});
	        public static SystemTypeHelper<SystemTypeDescriptor> Descriptors
	        { 
	        	get 
	        	{ 
	        		return _descriptors.Value; 
	        	}
	        }
	        
            public static bool IsSystemTypeIndex(int typeId)
            {
				// Any id up to and including 256 counts as a system type, including zero and
				// negatives.
				return typeId <= 256;
			}
        }

        public static class ValueConverter
        {

            public static string SQLValueToString(Object value, short type)
            {
                // Defaults to SetFirstLineLength mode with the 256-character first line from
                // Settings.
                return SQLValueToString(value, type, TextWorker.MultilineModes.SetFirstLineLength, Settings.BLOBOutFirstLineLength);
            }

            public static string SQLValueToString(Object value, short type, int nFirstRawDifference)
            {
                return SQLValueToString(value, type, TextWorker.MultilineModes.SetFirstLineLength, nFirstRawDifference);
            }

            public static string SQLValueToString(Object value, short type, 
				TextWorker.MultilineModes multilinemode, int nFirstRawDifference)
            {
                return null;
            }
        }

        public static class SystemSchemas
        {
            public const string Sys = @"sys";
	        public const string Dbo = @"dbo";
            public const string InfoSchema = @"INFORMATION_SCHEMA";
        }
	}
}
