/*
 * Detects whether a chat message asks to delete something and turns it into an
 * ArtifactDeletionRequest. IsDeleteRequest checks for a delete verb. BuildRequest starts with the
 * raw message as the hint and lets ArtifactDeletionAuthoring fill keywords and names from it. It
 * then adds every non-system data object whose name, display name or domain group appears in the
 * message or matches a keyword. HasAnySelector and PlanHasDeletions let the caller check that a
 * request selects something and that a plan removes anything.
 */
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.AiChat;

internal static class AiChatDeleteIntentHelper
{
    /// <summary>
    /// A verb counts where it starts a word, so "удалите" or "deleted" count, while "drop" before
    /// "down" ("dropdown", "drop-down") does not.
    /// </summary>
    private static readonly string[] DeleteVerbs =
    {
        "удали", "удалить", "убери", "убрать",
        "remove", "delete", "uninstall", "drop"
    };

    /// <summary>
    /// Lower-cases invariantly, then tests each verb with a word-boundary regex; in .NET, \b treats
    /// Cyrillic letters as word characters, so the Russian verbs get the same check. Example: "drop
    /// the orders table" matches.
    /// </summary>
    public static bool IsDeleteRequest(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
            return false;

        var normalized = message.ToLowerInvariant();

        return DeleteVerbs.Any(verb => Regex.IsMatch(normalized, $@"\b{Regex.Escape(verb)}(?![- ]?down)"));
    }

    public static ArtifactDeletionRequest BuildRequest(Module module, string userMessage)
    {
        var request = new ArtifactDeletionRequest
        {
            Hint = userMessage
        };

        ArtifactDeletionAuthoring.EnrichRequestFromHint(request, userMessage);

        // Case-insensitive set, so a name found both by hint parsing and by the scans below is
        // stored once.
        var entityNames = new HashSet<string>(
            request.EntityNames ?? Array.Empty<string>(),
            StringComparer.OrdinalIgnoreCase);

        foreach (var entity in module.DataObjects.Where(entity => !entity.IsSystem))
        {
            if (MessageReferencesArtifact(userMessage, entity.Name, entity.DisplayName, entity.DomainGroup?.Name))
                entityNames.Add(entity.Name);
        }

        var keywords = request.Keywords ?? Array.Empty<string>();

        // Matching is two-way containment: keyword "order" matches entity "Orders", and keyword
        // "customer orders" matches an entity named "Orders".
        foreach (var entity in module.DataObjects.Where(entity => !entity.IsSystem))
        {
            if (keywords.Any(keyword => MatchesArtifactName(entity.Name, keyword)) ||
                keywords.Any(keyword => MatchesArtifactName(entity.DisplayName, keyword)) ||
                keywords.Any(keyword => MatchesArtifactName(entity.DomainGroup?.Name, keyword)))
            {
                entityNames.Add(entity.Name);
            }
        }

        // EntityNames is replaced only when something was found, sorted with the default string
        // comparer; otherwise the value set by EnrichRequestFromHint is left as it was.
        if (entityNames.Count > 0)
        {
            request.EntityNames = entityNames
                .OrderBy(name => name)
                .ToArray();
        }

        return request;
    }

    /// <summary>
    /// BuildRequest sets Hint to the user message, so any request built from a non-blank message
    /// passes this check.
    /// </summary>
    public static bool HasAnySelector(ArtifactDeletionRequest request)
        => request.EntityNames?.Count > 0
           || request.Keywords?.Count > 0
           || !string.IsNullOrWhiteSpace(request.NamePrefix)
           || !string.IsNullOrWhiteSpace(request.Hint);

    public static bool PlanHasDeletions(ArtifactDeletionPlan plan)
        => plan.Entities.Count > 0
           || plan.Queries.Count > 0
           || plan.Wizards.Count > 0
           || plan.Screens.Count > 0;

    /// <summary>
    /// Plain case-insensitive substring test with no word boundary; blank labels are skipped.
    /// </summary>
    private static bool MessageReferencesArtifact(string userMessage, params string[] artifactLabels)
    {
        foreach (var label in artifactLabels)
        {
            if (string.IsNullOrWhiteSpace(label))
                continue;

            if (userMessage.Contains(label, StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    private static bool MatchesArtifactName(string name, string keyword)
        => !string.IsNullOrWhiteSpace(name)
           && !string.IsNullOrWhiteSpace(keyword)
           && (name.Contains(keyword, StringComparison.OrdinalIgnoreCase)
               || keyword.Contains(name, StringComparison.OrdinalIgnoreCase));
}
