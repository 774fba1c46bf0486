/*
 * Checks an object's name against identifier rules and file-name rules chosen by NameErrors flags,
 * and adds one FluentValidation failure per problem. NameErrorValidator registers a single custom
 * rule on the whole instance and hands its Name to NameValidator. NameValidator holds the value,
 * flags, context and property name for one run, collects messages from seven checks in a fixed
 * order, then records them all. A null, empty or whitespace name yields only "Cannot be empty",
 * because every other check returns nothing for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.DatatypeSystem.Contracts;
namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    public abstract class NameErrorValidator<TInput> : ErrorValidator<TInput> where TInput : INamedObject
    {
        protected NameErrorValidator(ISolutionService solutionService, NameErrors nameErrors) : base(solutionService) => RuleFor(x => x).Custom((data, context) => NameValidator<TInput>.Validate(data.Name, nameErrors, context));
    }
    internal class NameValidator<T>
    {
        private readonly string _value;
        private readonly NameErrors _nameErrors;
        private readonly ValidationContext<T> _context;
        private readonly string _propertyName;
        /// <summary>
        /// The first character must be a letter or underscore, or '@' when AtSignAllowed is set. A
        /// new Regex is built on each access.
        /// </summary>
        private System.Text.RegularExpressions.Regex TypeAllowedStartCharacters => new System.Text.RegularExpressions.Regex("[_A-Za-z" + (_nameErrors.HasFlag(NameErrors.AtSignAllowed) ? "@" : string.Empty) + "]");
        /// <summary>
        /// Middle characters also allow digits, and '.' when FullPointAllowed is set.
        /// </summary>
        private System.Text.RegularExpressions.Regex TypeAllowedMiddleCharacters => new System.Text.RegularExpressions.Regex("[_A-Za-z0-9" + (_nameErrors.HasFlag(NameErrors.FullPointAllowed) ? @"\." : string.Empty) + "]");
        /// <summary>
        /// No flag widens this rule, so a name can never end with '@' or '.'.
        /// </summary>
        private static System.Text.RegularExpressions.Regex TypeAllowedEndCharacters => new System.Text.RegularExpressions.Regex("[_A-Za-z0-9]");
        /// <summary>
        /// Flags any of &lt; &gt; : " / \ | ? * as a file-name character.
        /// </summary>
        private static System.Text.RegularExpressions.Regex FilenameNotAllowedCharacters => new System.Text.RegularExpressions.Regex("[<>:\"/\\\\|?*]");
        private NameValidator(string value, NameErrors nameErrors, ValidationContext<T> context, string propertyName)
        {
            _value = value;
            _nameErrors = nameErrors;
            _context = context;
            _propertyName = propertyName;
        }
        /// <summary>
        /// Static entry point. propertyName defaults to "Name", the key under which every failure
        /// is recorded.
        /// </summary>
        public static void Validate(string value, NameErrors nameErrors, ValidationContext<T> context, string propertyName = "Name") => new NameValidator<T>(value, nameErrors, context, propertyName).Validate();
        private void Validate()
        {
            var messages = new List<string>();
            messages.AddRange(ValidateNotEmpty());
            messages.AddRange(ValidateTypeReservedWord());
            messages.AddRange(ValidateTypeAllowedStartCharacters());
            messages.AddRange(ValidateTypeAllowedMiddleCharacters());
            messages.AddRange(ValidateTypeAllowedEndCharacters());
            messages.AddRange(ValidateFilenameReservedWord());
            messages.AddRange(ValidateFilenameAllowedCharacters());
            // Messages are added in check order, and repeats are kept. For example, with Type set,
            // "a--b" adds two middle-character failures for '-'.
            Array.ForEach(messages.ToArray(), message => _context.AddFailure(_propertyName, message));
        }
        private IEnumerable<string> ValidateNotEmpty()
        {
            if (!string.IsNullOrWhiteSpace(_value)) yield break;
            yield return "Cannot be empty";
        }
        private IEnumerable<string> ValidateTypeReservedWord()
        {
            // The Type flag gates the reserved-word check and all three character-position checks.
            if (!_nameErrors.HasFlag(NameErrors.Type)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            if (!ReservedWords.IsDotNetReservedWord(_value)) yield break;
            yield return "Cannot be a reserved word";
        }
        private IEnumerable<string> ValidateTypeAllowedStartCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            var firstCharacter = _value[0].ToString();
            if (!TypeAllowedStartCharacters.Match(firstCharacter).Success) yield return "Cannot start with the character '" + firstCharacter + "'";
        }
        private IEnumerable<string> ValidateTypeAllowedMiddleCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            // Take(Length - 1).Skip(1) keeps only the characters strictly between the first and
            // last. For "a$b" only '$' is checked, and names of one or two characters have no
            // middle.
            foreach (var middleCharacter in _value.Take(_value.Length - 1).Skip(1).Select(c => c.ToString()))
                if (!TypeAllowedMiddleCharacters.Match(middleCharacter).Success) yield return "Cannot contain the character '" + middleCharacter + "' in the middle";
        }
        private IEnumerable<string> ValidateTypeAllowedEndCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Type)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            // A one-character name is checked by both the start and end rules. For example, "@"
            // with AtSignAllowed passes the start rule but fails the end rule.
            var lastCharacter = _value[_value.Length - 1].ToString();
            if (!TypeAllowedEndCharacters.Match(lastCharacter).Success) yield return "Cannot end with the character '" + lastCharacter + "'";
        }
        private IEnumerable<string> ValidateFilenameReservedWord()
        {
            if (!_nameErrors.HasFlag(NameErrors.Filename)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            // When both Type and Filename are set, a name reserved in both lists gets "Cannot be a
            // reserved word" twice.
            if (!ReservedWords.IsFilenameReservedWord(_value)) yield break;
            yield return "Cannot be a reserved word";
        }
        private IEnumerable<string> ValidateFilenameAllowedCharacters()
        {
            if (!_nameErrors.HasFlag(NameErrors.Filename)) yield break;
            if (string.IsNullOrWhiteSpace(_value)) yield break;
            // Checks every character, including the first and last, and adds one message per
            // occurrence.
            foreach (var character in _value.Select(c => c.ToString()))
                if (FilenameNotAllowedCharacters.Match(character).Success) yield return "Cannot contain the character '" + character + "'";
        }
    }
    /// <summary>
    /// Flags combine. For example, Type | FullPointAllowed is 9. AtSignAllowed and FullPointAllowed
    /// only change checks that run when Type is set.
    /// </summary>
    [Flags]
    public enum NameErrors
    {
        Type = 0x00000001,
        Filename = 0x00000002,
        AtSignAllowed = 0x00000004,
        FullPointAllowed = 0x00000008
    }
}
