/*
 * Finds the total number of domain objects that an assistant's product plan states, then
 * reconciles it with a generation manifest to get an expected entity count of at most 35.
 * FindPlanMessageContent picks the newest assistant message that looks like a plan.
 * TryReadStatedDomainObjectTotal scans that text with the pattern table and prefers matches that
 * follow the last totals heading. ResolveExpectedEntityCount weighs the stated total against the
 * manifest's entity names and declared count, and uses ManifestNamesLookInflated to decide when
 * the name list is too long to trust.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.AiChat;

internal static class AiChatPlanConsistency
{
    /// <summary>
    /// These are total-line phrasings in English and Russian, and each one captures its number in
    /// the group "count". The scan tries patterns in array order and lets later positive matches
    /// overwrite earlier ones. The value kept therefore comes from the last pattern in this array
    /// that matches, not from the match that appears last in the text.
    /// </summary>
    private static readonly Regex[] StatedTotalPatterns =
    [
        new(@"-\s*Entities:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"^\s*Entities:\s*(?<count>\d+)\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"-\s*Entities\s*/\s*Dictionaries\s*/\s*SubEntities:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"Estimated total domain objects:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"estimated total is\s*(?<count>\d+)\s*domain objects?", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"Total domain objects:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"-\s*Total domain objects:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"Всего\s+доменных\s+объектов\s*:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"Всего\s+сущностей\s*:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"-\s*Всего\s+сущностей\s*:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new(@"Всего\s+объектов[^:\n]*:\s*(?<count>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
    ];

    internal static string? FindPlanMessageContent(IReadOnlyList<AiChatMessage> history)
    {
        // Walking backward makes the most recent plan win. An empty history, or one with no
        // plan-like assistant message, gives null.
        for (var i = history.Count - 1; i >= 0; i--)
        {
            var message = history[i];
            if (message.Role != AiChatRole.Assistant)
            {
                continue;
            }

            if (AiChatNewProjectWorkflowHelper.LooksLikeProductPlan(message.Content))
            {
                return message.Content;
            }
        }

        return null;
    }

    internal static int? TryReadStatedDomainObjectTotal(string? planText)
    {
        if (string.IsNullOrWhiteSpace(planText))
        {
            return null;
        }

        int? totalsValue = null;
        // Searching only after the last totals heading first keeps per-section "Entities: N" lines
        // earlier in the plan from being taken as the overall total.
        var totalsIndex = FindTotalsSectionStart(planText);
        if (totalsIndex >= 0)
        {
            var totalsSection = planText.Substring(totalsIndex);
            foreach (var pattern in StatedTotalPatterns)
            {
                foreach (Match match in pattern.Matches(totalsSection))
                {
                    if (match.Success
                        && int.TryParse(match.Groups["count"].Value, out var count)
                        && count > 0)
                    {
                        // Zero, and counts that fail to parse (for example digit runs too large
                        // for int), are skipped rather than ending the search.
                        totalsValue = count;
                    }
                }
            }
        }

        if (totalsValue is not null)
        {
            return totalsValue;
        }

        // This fallback runs over the whole text when there is no totals heading or that section
        // holds no positive count. It returns null if nothing matches.
        int? lastValue = null;
        foreach (var pattern in StatedTotalPatterns)
        {
            foreach (Match match in pattern.Matches(planText))
            {
                if (match.Success
                    && int.TryParse(match.Groups["count"].Value, out var count)
                    && count > 0)
                {
                    lastValue = count;
                }
            }
        }

        return lastValue;
    }

    private static int FindTotalsSectionStart(string planText)
    {
        var markers = new[]
        {
            "Totals for this single-phase generation",
            "Totals for this phase",
            "Totals for this generation",
            "Totals for this plan",
            "Суммарные итоги",
            "Итого",
        };

        // The result is the largest LastIndexOf across all markers, so the latest heading of any
        // kind wins. It is -1 when no marker occurs.
        var best = -1;
        foreach (var marker in markers)
        {
            var idx = planText.LastIndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (idx > best)
            {
                best = idx;
            }
        }

        return best;
    }

    /// <summary>
    /// Resolves how many domain objects the plan declared vs extracted from prose.
    /// </summary>
    internal static int ResolveExpectedEntityCount(
        AiGenerationManifest? manifest,
        int? statedDomainObjectTotal)
    {
        var names = manifest?.EntityNames ?? Array.Empty<string>();

        // Too many manifest names plus a known stated total means the stated total is used. For
        // example, 40 names with a stated total of 20 gives 20.
        if (ManifestNamesLookInflated(names, statedDomainObjectTotal) && statedDomainObjectTotal is { } statedInflated)
        {
            return statedInflated;
        }

        // A positive stated total returns here when the names are within three of it (stated 12
        // with 15 names gives 12). Together with the check above, any positive stated total has
        // returned by this point, so the candidates below come from the manifest alone.
        if (statedDomainObjectTotal is > 0 && (names.Count == 0 || names.Count <= statedDomainObjectTotal.Value + 3))
        {
            return statedDomainObjectTotal.Value;
        }

        var declared = manifest?.DeclaredEntityCount;
        var stated = statedDomainObjectTotal ?? 0;

        var declaredCount = 0;
        if (declared is not null)
        {
            // A declared count of 35 or more with fewer than 35 names falls back to the names. For
            // example, declared 40 with 20 names gives 20.
            if (declared.Value >= 35 && names.Count > 0 && names.Count < 35)
            {
                declaredCount = names.Count;
            }
            else if (names.Count == 0 || declared.Value <= names.Count * 2)
            {
                declaredCount = Math.Max(declared.Value, names.Count);
            }
            else
            {
                declaredCount = names.Count;
            }
        }

        var candidates = new List<int>();
        if (names.Count > 0)
        {
            candidates.Add(names.Count);
        }

        if (declaredCount > 0)
        {
            candidates.Add(declaredCount);
        }

        if (stated > 0)
        {
            candidates.Add(stated);
        }

        // The largest known candidate is used, capped at 35, or 0 when nothing is known.
        return candidates.Count == 0
            ? 0
            : Math.Min(candidates.Max(), 35);
    }

    /// <summary>
    /// Returns true when there are more than 35 names whatever the stated total, or more than three
    /// names above the stated total (stated 10: 14 names is inflated, 13 is not). Returns false for
    /// an empty list, and for 35 or fewer names with no stated total.
    /// </summary>
    internal static bool ManifestNamesLookInflated(IReadOnlyList<string> names, int? statedTotal)
    {
        if (names.Count == 0)
        {
            return false;
        }

        if (names.Count > 35)
        {
            return true;
        }

        if (statedTotal is null)
        {
            return false;
        }

        return names.Count > statedTotal.Value + 3;
    }
}
