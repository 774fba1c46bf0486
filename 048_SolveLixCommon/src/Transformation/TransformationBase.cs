/*
 * Builds generated text in a StringBuilder that is created on first use, adding the current indent
 * at the start of each line. Write remembers whether the last text ended with a newline, so a
 * finished line's indent is only added when the next text arrives. WriteLine and WriteLines build
 * on Write. PushIndent and PopIndent keep a stack of the pushed lengths, so CurrentIndent can be
 * cut back by exactly what each push added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SolveLix.Common.Transformation
{
    /// <summary>
    /// Base of the text templates: collects written text in <see cref="GenerationEnvironment"/>
    /// and puts the current indent in front of every new line.
    /// </summary>
    public abstract class TransformationBase
    {
        private StringBuilder _generationEnvironment;
        private readonly List<int> _indentLengths = new List<int>();
        /// <summary>
        /// True when the last write ended a line, so the next Write must start with the indent.
        /// </summary>
        private bool _endsWithNewline;

        public abstract string TransformText();

        protected StringBuilder GenerationEnvironment
        {
            get => _generationEnvironment ??= new StringBuilder();
            set => _generationEnvironment = value;
        }

        public string CurrentIndent { get; private set; } = string.Empty;

        public ToStringInstanceHelper ToStringHelper { get; } = new ToStringInstanceHelper();

        /// <summary>
        /// Appends text, indenting the start of each line that begins within it.
        /// </summary>
        public void Write(string textToAppend)
        {
            if (string.IsNullOrEmpty(textToAppend)) return;
            // With no indent the text goes in as is, but the newline flag is still updated so that
            // a later PushIndent indents the next line.
            if (CurrentIndent.Length == 0)
            {
                GenerationEnvironment.Append(textToAppend);
                _endsWithNewline = textToAppend.EndsWith(Environment.NewLine, StringComparison.Ordinal);
                return;
            }

            // The indent goes only at the very start of the output or after a finished line; text
            // that continues a line gets none.
            if (GenerationEnvironment.Length == 0 || _endsWithNewline)
                GenerationEnvironment.Append(CurrentIndent);
            _endsWithNewline = textToAppend.EndsWith(Environment.NewLine, StringComparison.Ordinal);
            // The trailing newline is cut off before the replace, so no indent follows it yet; the
            // next Write adds that indent. Example: indent "  " and text "a\nb\n" append "  a\n
            // b\n" and set the flag to true.
            if (_endsWithNewline)
                textToAppend = textToAppend.Substring(0, textToAppend.Length - Environment.NewLine.Length);
            GenerationEnvironment.Append(textToAppend.Replace(Environment.NewLine, Environment.NewLine + CurrentIndent));
            if (_endsWithNewline) GenerationEnvironment.Append(Environment.NewLine);
        }

        public void WriteLine(string textToAppend)
        {
            Write(textToAppend);
            // AppendLine writes Environment.NewLine, the same newline that Write looks for.
            GenerationEnvironment.AppendLine();
            _endsWithNewline = true;
        }

        public void WriteLine(string format, params object[] args)
        {
            WriteLine(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Writes each text on a line of its own.
        /// </summary>
        public void WriteLines(IEnumerable<string> lines)
        {
            if (lines == null) return;
            foreach (var line in lines) WriteLine(line);
        }

        public void PushIndent(string indent)
        {
            indent ??= string.Empty;
            CurrentIndent += indent;
            _indentLengths.Add(indent.Length);
        }

        /// <summary>
        /// Removes the last pushed indent and returns it; empty when none is left.
        /// </summary>
        public string PopIndent()
        {
            if (_indentLengths.Count == 0) return string.Empty;
            var length = _indentLengths[_indentLengths.Count - 1];
            _indentLengths.RemoveAt(_indentLengths.Count - 1);
            // Example: pushing "  " and then "\t" gives CurrentIndent "  \t" and lengths [2, 1];
            // popping removes the last 1 character and returns "\t".
            var popped = CurrentIndent.Substring(CurrentIndent.Length - length);
            CurrentIndent = CurrentIndent.Substring(0, CurrentIndent.Length - length);
            return popped;
        }

        public void ClearIndent()
        {
            _indentLengths.Clear();
            CurrentIndent = string.Empty;
        }

        /// <summary>
        /// Turns template expression values into text in the invariant culture.
        /// </summary>
        public sealed class ToStringInstanceHelper
        {
            public IFormatProvider FormatProvider { get; set; } = CultureInfo.InvariantCulture;

            public string ToStringWithCulture(object objectToConvert)
            {
                if (objectToConvert == null) throw new ArgumentNullException(nameof(objectToConvert));
                // IConvertible values such as numbers and dates use FormatProvider, so 1.5 becomes
                // "1.5" whatever the thread culture is; other values use their own ToString.
                return objectToConvert is IConvertible convertible
                    ? convertible.ToString(FormatProvider)
                    : objectToConvert.ToString();
            }
        }
    }
}
