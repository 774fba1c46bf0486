/*
 * Decides whether two entity names mean the same thing. A match is an equal name ignoring case,
 * one name ending with the other, or equal non-empty "core" names. NormalizeCoreName builds the
 * core by keeping only letters and digits. It then repeatedly strips one affix word from the start
 * or end and lowercases the result.
 */
using System;
using System.Text;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Shared entity name matching for AI chat verification and ensure-artifacts workflows.
/// </summary>
internal static class AiChatEntityNameMatching
{
    private static readonly string[] AffixTokens =
    {
        "Process",
        "Template",
        "Instance",
        "Default"
    };

    internal static bool NamesMatch(string expected, string actual)
    {
        if (string.IsNullOrWhiteSpace(expected) || string.IsNullOrWhiteSpace(actual))
        {
            return false;
        }

        if (string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // Suffix matching lets "Order" match "SalesOrder" in either argument order.
        if (actual.EndsWith(expected, StringComparison.OrdinalIgnoreCase) ||
            expected.EndsWith(actual, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        string expectedCore = NormalizeCoreName(expected);
        string actualCore = NormalizeCoreName(actual);
        // Empty cores never match, for example when both names are made only of punctuation.
        return expectedCore.Length > 0
               && actualCore.Length > 0
               && string.Equals(expectedCore, actualCore, StringComparison.Ordinal);
    }

    internal static string NormalizeCoreName(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        string core = NormalizeIdentifier(value);
        bool hasAffix = true;
        // The loop repeats while a strip happened, so stacked affixes peel off. For example,
        // "DefaultOrderTemplate" becomes "DefaultOrder", then "Order", which is returned as
        // "order".
        while (hasAffix && core.Length > 0)
        {
            hasAffix = false;
            foreach (string token in AffixTokens)
            {
                // The length guard leaves at least three characters. "ProcessLog" (10 > 9) becomes
                // "Log", but "ProcessId" (9) stays whole.
                if (core.StartsWith(token, StringComparison.OrdinalIgnoreCase) && core.Length > token.Length + 2)
                {
                    core = core.Substring(token.Length);
                    hasAffix = true;
                    break;
                }

                if (core.EndsWith(token, StringComparison.OrdinalIgnoreCase) && core.Length > token.Length + 2)
                {
                    core = core.Substring(0, core.Length - token.Length);
                    hasAffix = true;
                    break;
                }
            }
        }

        // Lowercasing here lets NamesMatch compare cores with an ordinal comparison.
        return core.ToLowerInvariant();
    }

    private static string NormalizeIdentifier(string value)
    {
        var builder = new StringBuilder(value.Length);
        foreach (char ch in value)
        {
            // This drops spaces, underscores and punctuation, so "Sales_Order" becomes
            // "SalesOrder". Unicode letters and digits are kept.
            if (char.IsLetterOrDigit(ch))
            {
                builder.Append(ch);
            }
        }

        return builder.ToString();
    }
}
