/*
 * Checks a name against rules chosen by NameErrors flags and records each broken rule as a failure
 * on a FluentValidation context. The static Validate builds an instance and runs seven checks in a
 * fixed order; each check yields zero or more messages. Only the empty check ignores the flags:
 * Type drives the reserved-word and character-position checks, and Filename drives the filename
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    internal class NameValidator
    {
        private readonly string _value;
        private readonly NameErrors _nameErrors;
        private readonly ValidationContext<object> _context;
        private readonly string _propertyName;



        private Regex TypeAllowedStartCharacters
        {
            get { return new Regex("[_A-Za-z" + (_nameErrors.HasFlag(NameErrors.AtSignAllowed) ? "@" : string.Empty) + "]"); }
        }

        private Regex TypeAllowedMiddleCharacters
        {
            // With FullPointAllowed a dot is added, so "My.Name" passes. The end class never
            // includes the dot, so "Name." still fails at the end.
            get { return new Regex("[_A-Za-z0-9" + (_nameErrors.HasFlag(NameErrors.FullPointAllowed) ? @"\." : string.Empty) + "]"); }
        }

        private static Regex TypeAllowedEndCharacters
        {
            get { return new Regex("[_A-Za-z0-9]"); }
        }

        /// <summary>
        /// Matches any of &lt; &gt; : " / \ | ? *, and a match means the character is rejected.
        /// </summary>
        private static Regex FilenameNotAllowedCharacters
        {
            get { return new Regex(@"[<>:""/\\|?*]"); }
        }



        private NameValidator(string value, NameErrors nameErrors, ValidationContext<object> context, string propertyName)
        {
            _value = value;
            _nameErrors = nameErrors;
            _context = context;
            _propertyName = propertyName;
        }



        /// <summary>
        /// The propertyName defaults to "Name" and is the key that every failure is recorded under.
        /// </summary>
        public static void Validate(string value, NameErrors nameErrors, ValidationContext<object> context, string propertyName = "Name") { new NameValidator(value, nameErrors, context, propertyName).Validate(); }



        private void Validate()
        {
            var messages = new List<string>();

            // Failures reach the context ordered by rule and, within a rule, by character
            // position.
            messages.AddRange(ValidateNotEmpty());
            messages.AddRange(ValidateTypeReservedWord());
            messages.AddRange(ValidateTypeAllowedStartCharacters());
            messages.AddRange(ValidateTypeAllowedMiddleCharacters());
            messages.AddRange(ValidateTypeAllowedEndCharacters());
            messages.AddRange(ValidateFilenameReservedWord());
            messages.AddRange(ValidateFilenameAllowedCharacters());

            // Each message becomes a separate failure and repeats are kept, so "a<b<c" with
            // Filename set records the '<' message twice.
            Array.ForEach(messages.ToArray(), message => _context.AddFailure(_propertyName, message));
        }



        private IEnumerable<string> ValidateNotEmpty()
        {
            // Whitespace-only strings count as empty, and every other check skips them, so this is
            // their only message.
            if (!string.IsNullOrWhiteSpace(_value))
                yield break;

            yield return "Cannot be empty";
        }

        private IEnumerable<string> ValidateTypeReservedWord()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            // The filename reserved-word check uses the same text, so with Type and Filename both
            // set a name may get this message twice.
            if (!ReservedWords.IsDotNetReservedWord(_value))
                yield break;

            yield return "Cannot be a reserved word";
        }

        private IEnumerable<string> ValidateTypeAllowedStartCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            // Only the first character is tested. A one-character name such as "x" is checked here
            // and by the end check, never by the middle check.
            var c = _value[0].ToString();

            if (!TypeAllowedStartCharacters.Match(c).Success)
                yield return "Cannot start with the character '" + c + "'";
        }

        private IEnumerable<string> ValidateTypeAllowedMiddleCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            // The first and last characters are dropped. For "a-b" only '-' is tested, and names
            // of one or two characters have no middle.
            foreach (var c in _value.Take(_value.Length - 1).Skip(1).Select(c => c.ToString()))
            {
                if (!TypeAllowedMiddleCharacters.Match(c).Success)
                    yield return "Cannot contain the character '" + c + "' in the middle";
            }
        }

        private IEnumerable<string> ValidateTypeAllowedEndCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            var c = _value[_value.Length - 1].ToString();

            if (!TypeAllowedEndCharacters.Match(c).Success)
                yield return "Cannot end with the character '" + c + "'";
        }

        private IEnumerable<string> ValidateFilenameReservedWord()
        {
            if (!_nameErrors.HasFlag(NameErrors.Filename))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            if (!ReservedWords.IsFilenameReservedWord(_value))
                yield break;

            yield return "Cannot be a reserved word";
        }

        private IEnumerable<string> ValidateFilenameAllowedCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Filename))
                yield break;

            if (string.IsNullOrWhiteSpace(_value))
                yield break;

            // Unlike the Type checks, every character is tested here, including the first and
            // last.
            foreach (var c in _value.Select(c => c.ToString()))
            {
                if (FilenameNotAllowedCharacters.Match(c).Success)
                    yield return "Cannot contain the character '" + c + "'";
            }
        }
    }
}
