/*
 * Decides whether a chat message asks to add standard artifacts, checks whether a turn already ran
 * the ensure tool successfully, and picks the entities a conversation is about that still lack
 * artifacts. IsEnsureArtifactsRequest needs both an action word and an artifact word in the
 * message. ResolveTargetEntityNames matches the last eight messages against non-system entity
 * names and display names. It then keeps only names that IsMissingStandardArtifacts still flags.
 * Artifacts are found by naming convention: a query named Name plus "Query", a wizard named Name
 * plus "Wizard", and a screen named exactly Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using DataObject = SolveLix.CodeCruiser.Data.DataObjects.DataObject;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Detects AI chat requests that ask to ensure standard artifacts for an entity.
/// </summary>
internal static class AiChatEnsureArtifactsIntentHelper
{
    /// <summary>
    /// These are matched as plain substrings, so a stem such as "добав" catches inflected forms,
    /// and "add" also matches inside longer words like "address".
    /// </summary>
    private static readonly string[] EnsureVerbs =
    {
        "добав",
        "создай",
        "сделай",
        "add",
        "create",
        "generate",
        "ensure",
        "setup",
        "set up"
    };

    private static readonly string[] ArtifactTerms =
    {
        "экран",
        "screen",
        "query",
        "queries",
        "квер",
        "wizard",
        "визард",
        "мастер",
        "crud",
        "для работы",
        "standard artifacts",
        "missing artifacts"
    };

    public static bool IsEnsureArtifactsRequest(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return false;
        }

        // Lowercasing once lets the ordinal Contains checks ignore case, because every term in
        // both arrays is already lowercase.
        string normalized = message.ToLowerInvariant();
        bool hasVerb = EnsureVerbs.Any(verb => normalized.AsSpan().Contains(verb.AsSpan(), StringComparison.Ordinal));
        bool hasArtifactWord = ArtifactTerms.Any(term => normalized.AsSpan().Contains(term.AsSpan(), StringComparison.Ordinal));

        // Both kinds of word are required: "create a screen for Orders" passes, while "create
        // Orders" alone does not.
        return hasVerb && hasArtifactWord;
    }

    /// <summary>
    /// Only a trace with exactly this tool name (in any case) that also reports Success counts, so
    /// a failed attempt still returns false.
    /// </summary>
    public static bool EnsureAlreadySucceeded(AiChatTurnResult result)
    {
        return result.ToolTraces.Any(
            trace => string.Equals(trace.ToolName, "cc_ensure_missing_entity_artifacts", StringComparison.OrdinalIgnoreCase)
                     && trace.Success);
    }

    public static IReadOnlyList<string> ResolveTargetEntityNames(Module module, IReadOnlyList<AiChatMessage> history)
    {
        var candidates = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Only the last eight messages are scanned; with 12 messages, Skip(4) keeps indexes 4 to
        // 11.
        IReadOnlyList<AiChatMessage> recentHistory = history.Count > 8
            ? history.Skip(history.Count - 8).ToArray()
            : history;

        foreach (AiChatMessage message in recentHistory)
        {
            if (string.IsNullOrWhiteSpace(message.Content))
            {
                continue;
            }

            foreach (DataObject entity in module.DataObjects.Where(entity => !entity.IsSystem))
            {
                // This is a substring match, so an entity named "Order" also matches a message
                // that mentions "OrderLine". The display name is checked only when it is not
                // blank.
                if (message.Content.AsSpan().Contains(entity.Name.AsSpan(), StringComparison.OrdinalIgnoreCase) ||
                    (!string.IsNullOrWhiteSpace(entity.DisplayName) &&
                     message.Content.AsSpan().Contains(entity.DisplayName.AsSpan(), StringComparison.OrdinalIgnoreCase)))
                {
                    // The set ignores case, so an entity matched in several messages is added only
                    // once.
                    candidates.Add(entity.Name);
                }
            }
        }

        if (candidates.Count == 0)
        {
            return Array.Empty<string>();
        }

        // The loop runs over a copy because removing from the set while enumerating it would
        // throw.
        foreach (string name in candidates.ToArray())
        {
            DataObject? entity = module.DataObjects.FirstOrDefault(
                item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
            // A name whose entity cannot be found again is kept rather than removed.
            if (entity is not null && !IsMissingStandardArtifacts(module, entity))
            {
                candidates.Remove(name);
            }
        }

        return candidates.OrderBy(name => name).ToArray();
    }

    private static bool IsMissingStandardArtifacts(Module module, DataObject entity)
    {
        string queryName = entity.Name + "Query";
        string wizardName = entity.Name + "Wizard";
        bool hasQuery = module.DataQueries.Any(
            query => string.Equals(query.Name, queryName, StringComparison.OrdinalIgnoreCase));
        bool hasWizard = module.Wizards.Any(
            wizard => string.Equals(wizard.Name, wizardName, StringComparison.OrdinalIgnoreCase));
        bool hasScreen = module.ScreenGroups.SelectMany(group => group.Screens).Any(
            screen => string.Equals(screen.Name, entity.Name, StringComparison.OrdinalIgnoreCase));

        // The entity counts as missing artifacts if any one of the query, wizard or screen is
        // absent.
        return !hasQuery || !hasWizard || !hasScreen;
    }
}
