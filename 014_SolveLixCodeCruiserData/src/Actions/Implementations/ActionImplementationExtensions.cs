/*
 * Extension helpers that list an action's data types, filter its parameters by usage flag, and
 * check and format its confirm and wait messages. Messages use {name} placeholders, matched
 * against the CodeName of the message parameters. GetFormattedMessage turns each known placeholder
 * into a positional {index}. ValidateMessage reuses that pass to collect the names that match no
 * message parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations;

public static  class ActionImplementationExtensions
{
    public static IEnumerable<DataTypeHandle> GetUsedDataTypes(this IActionImplementation implementation)
    {
        // The result type comes first, and only when present. Then each parameter's type follows
        // in order, with duplicates kept.
        if(implementation.HasResultDataType)
            yield return implementation.ResultDataType;
        
        foreach (var p in implementation.Parameters) 
            yield return p.DataType;
    }

    public static IEnumerable<DataTypeHandle> GetUsedDataTypes(this IActionImplementationService service) => 
        service.Implementations.SelectMany(GetUsedDataTypes);
    
    /// <summary>
    /// Uses HasFlag, so a parameter carrying several usage flags appears in each matching list.
    /// </summary>
    public static IEnumerable<IActionImplementationParameter> GetMessageParameters(this IActionImplementation implementation) =>
        implementation.Parameters.Where(p=>p.Usage.HasFlag(ActionParameterUsingType.Message));
    
    public static IEnumerable<IActionImplementationParameter> GetActionParameters(this IActionImplementation implementation) =>
        implementation.Parameters.Where(p=>p.Usage.HasFlag(ActionParameterUsingType.Action));
    
    public static IEnumerable<IActionImplementationParameter> GetClauseParameters(this IActionImplementation implementation) =>
        implementation.Parameters.Where(p=>p.Usage.HasFlag(ActionParameterUsingType.Clause));

    #region Confirm Messages

        public static bool HasConfirmMessage(this IActionImplementation implementation) =>
            !string.IsNullOrEmpty(implementation.ConfirmMessage);

        public static bool HasWaitMessage(this IServerActionImplementation implementation)
            => !string.IsNullOrEmpty(implementation.WaitMessage);

        public static bool IsConfirmMessageHasPlaceHolders(this IActionImplementation implementation) =>
            HasPlaceHolders(implementation.ConfirmMessage);

        public static bool IsWaitMessageHasPlaceHolders(this IServerActionImplementation implementation) =>
            HasPlaceHolders(implementation.WaitMessage);

    /// <summary>
    /// Matches only word characters inside braces, so "{}" and "{ a }" are not placeholders.
    /// </summary>
    private static readonly Regex CompiledMessageRegex = new(@"\{(\w+)\}", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static bool HasPlaceHolders(string message) => 
        !string.IsNullOrEmpty(message) && CompiledMessageRegex.IsMatch(message);

    #region Message Formatting

    public static string GetFormattedMessage(
        this IActionImplementation implementation,
        string message)
        => GetFormattedMessage(implementation, message, out _);

    public static bool ValidateMessage(
        this IActionImplementation implementation,
        string message,
        out List<string> unknownParameters)
    {
        _ = GetFormattedMessage(implementation, message, out unknownParameters);
        // unknownParameters is null only for an empty message, which therefore counts as valid.
        return unknownParameters == null || unknownParameters.Count == 0;
    }

    public static string GetFormattedMessage(
        this IActionImplementation implementation,
        string message,
        out List<string> unknownParameters)
    {
        if (string.IsNullOrEmpty(message))
        {
            unknownParameters = null;
            return string.Empty;
        }

        // Indexes count only the message parameters. With parameters a (Action), b (Message) and c
        // (Message), "{c}" becomes "{1}".
        var parameters =
            implementation.GetMessageParameters()
                .Select(i => i.CodeName)
                .ToList();
        var unknown = new List<string>();

        var result = CompiledMessageRegex.Replace(message, match =>
        {
            var name = match.Groups[1].Value;
            var index = parameters.IndexOf(name);
            if (index >= 0)
                return $"{{{index}}}";

            // Each unknown name is recorded once, however often it appears.
            if (!unknown.Contains(name))
                unknown.Add(name);
            // Replaces the unknown placeholder with text holding a #error line that names the
            // input, instead of an index.
            return $"\" + #error Unknown input name {name} + \"";
        });
        unknownParameters = unknown;
        return result;
    }

    #endregion

    #endregion
}
