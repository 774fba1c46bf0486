/*
 * Turns free-form plan text, in English or Russian markdown, into named screen groups that each
 * list screen or entity names. Every parser first cuts the text at the earliest later-phase
 * marker, so only the first phase is read. ParseStructure tries three line formats in turn and
 * keeps the first that yields groups. ParseExpectedEntities is a separate line-by-line state
 * machine over group anchors, entity headers and bullets. BuildEntityGroupMap runs the entity
 * parser and falls back to ParseStructure when it finds nothing. All names go through
 * SanitizeIdentifier, and names are compared case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Stateless helper: the only static fields are compiled regexes and a marker array, so its methods
/// can be called in any order.
/// </summary>
internal static class AiChatConfirmedPlanBatchBuilder
{
    /// <summary>
    /// Returns the text before the earliest later-phase marker, with trailing whitespace trimmed,
    /// or the whole text if no marker appears; null or whitespace input gives an empty string.
    /// Calling it on its own result changes nothing, because the cut prefix holds no full marker.
    /// That lets the parsers below call it again on text that has already been cut.
    /// </summary>
    internal static string ExtractActivePlanPhaseText(string? planText)
    {
        if (string.IsNullOrWhiteSpace(planText))
        {
            return string.Empty;
        }

        // Starts past the end so that "no marker found" is the cutIndex >= Length case below.
        var cutIndex = planText.Length;
        // Each marker is a plain case-insensitive substring search, not a heading match. So "Phase
        // 2 —" inside an ordinary sentence also cuts the text there. The smallest index wins
        // whatever the marker's position in the array.
        foreach (string marker in LaterPhaseSectionMarkers)
        {
            int idx = planText.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (idx >= 0 && idx < cutIndex)
            {
                cutIndex = idx;
            }
        }

        // Example: "A\n- X\n\n## Phase 2\n- Y" is cut at the "##" and trimmed to "A\n- X".
        return cutIndex >= planText.Length
            ? planText
            : planText.Substring(0, cutIndex).TrimEnd();
    }

    internal static IReadOnlyList<PlanScreenGroup> ParseStructure(string planText)
    {
        // Each strategy scans its own lines, so this cut applies the same phase limit to all
        // three.
        planText = ExtractActivePlanPhaseText(planText);
        List<PlanScreenGroup> hashCodeCruiserGroups = ParseMarkdownStructure(planText);
        if (hashCodeCruiserGroups.Count > 0)
        {
            return hashCodeCruiserGroups;
        }

        // Reached only when no "ScreenGroup `Name`" line produced a group with screens; this tries
        // "1. Group" headings followed by dash bullets.
        List<PlanScreenGroup> numbered = ParseNumberedStructure(planText);
        if (numbered.Count > 0)
        {
            return numbered;
        }

        // Last fallback: "#" headings followed by dash bullets. It may return an empty list.
        return ParseHashStructure(planText);
    }

    /// <summary>
    /// Walks the cut text line by line and collects entity names per group. Anchor lines
    /// ("ScreenGroup: X", "Screen Group 2: X", "1) Screen Group: X", "2) Sales") switch the current
    /// group. Entity header lines such as "Entity: Order" or "3) Order — Entity" add one entity to
    /// the current group, or to "Uncategorized" if there is none yet. Top-level dash bullets under
    /// a group add one entity each. The checks run in a fixed order, and the first one that matches
    /// decides the line. Groups left with no entities are dropped from the result.
    /// </summary>
    internal static IReadOnlyList<PlanScreenGroup> ParseExpectedEntities(string planText)
    {
        planText = ExtractActivePlanPhaseText(planText);

        var groups = new List<PlanScreenGroup>();
        // Group that new entities go to; null outside a listing, so bullets are ignored until an
        // anchor or heading sets it again.
        PlanScreenGroup? currentGroup = null;
        // Indent of the first accepted bullet in the current group; deeper bullets are treated as
        // nested detail of that entity.
        int? entityBulletIndent = null;
        // True only between a group anchor or entity header and the next section end.
        var inEntityListing = false;
        // Stays false until the first anchor or entity header, so subsection and heading lines
        // before it are skipped and bullets get no group.
        var hasScreenGroupAnchor = false;
        // Tracks a Fields/Relations/Tabs heading under an entity; while set, bullets are not read
        // as entities.
        var subsection = EntityDetailSubsection.None;

        // Split on '\n' only; NormalizePlanLine removes any trailing '\r'.
        foreach (string rawLine in planText.Split('\n'))
        {
            // The normalized line has asterisks removed and is trimmed, so "**Entity: Order**"
            // matches the same as "Entity: Order". Bullet indentation is read from rawLine further
            // down, because trimming here drops it.
            string line = NormalizePlanLine(rawLine);
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            // Checked before every anchor pattern. IsEntityListingSectionEnd itself returns false
            // for header and numbered group lines, so those still reach their own branches below.
            if (IsEntityListingSectionEnd(line))
            {
                currentGroup = null;
                entityBulletIndent = null;
                inEntityListing = false;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            // Exact section titles such as "Roles" or "Workflows" close the listing the same way.
            // hasScreenGroupAnchor stays true, so a later heading can reopen one.
            if (IsNonEntitySection(line))
            {
                currentGroup = null;
                entityBulletIndent = null;
                inEntityListing = false;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            // The three anchor patterns cover "ScreenGroup: X", "Screen Group 2: X" and "1) Screen
            // Group: X". Each reuses a group with the same name, matched case-insensitively, so
            // sections under repeated anchors merge.
            Match screenGroupLineMatch = ScreenGroupLinePattern.Match(line);
            if (screenGroupLineMatch.Success)
            {
                hasScreenGroupAnchor = true;
                string groupName = SanitizeIdentifier(screenGroupLineMatch.Groups["group"].Value);
                currentGroup = GetOrAddGroup(groups, groupName);
                entityBulletIndent = null;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            Match numberedScreenGroupMatch = ScreenGroupNumberedPattern.Match(line);
            if (numberedScreenGroupMatch.Success)
            {
                hasScreenGroupAnchor = true;
                string groupName = SanitizeIdentifier(numberedScreenGroupMatch.Groups["group"].Value);
                currentGroup = GetOrAddGroup(groups, groupName);
                entityBulletIndent = null;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            Match numberedScreenGroupColonMatch = NumberedScreenGroupColonPattern.Match(line);
            if (numberedScreenGroupColonMatch.Success)
            {
                hasScreenGroupAnchor = true;
                string groupName = SanitizeIdentifier(numberedScreenGroupColonMatch.Groups["group"].Value);
                currentGroup = GetOrAddGroup(groups, groupName);
                entityBulletIndent = null;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            // Entity header branches add the entity straight away and leave entityBulletIndent as
            // it is. They must come before NumberedSectionGroupPattern: "3) Order — Entity (main)"
            // does not end in a type word, so that pattern would otherwise take it as a group
            // named from the whole line.
            Match hashEntityMarkerMatch = PlanEntityHashMarkerPattern.Match(line);
            if (hashEntityMarkerMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                // An entity header with no preceding anchor goes to a group named "Uncategorized".
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(hashEntityMarkerMatch.Groups["name"].Value));
                continue;
            }

            Match entityTypeColonMatch = PlanEntityTypeColonHeaderPattern.Match(line);
            if (entityTypeColonMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(entityTypeColonMatch.Groups["name"].Value));
                continue;
            }

            Match parenNumberedMatch = PlanEntityParenNumberHeaderPattern.Match(line);
            if (parenNumberedMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(parenNumberedMatch.Groups["name"].Value));
                continue;
            }

            Match hashParenMatch = PlanEntityHashParenNumberHeaderPattern.Match(line);
            if (hashParenMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(hashParenMatch.Groups["name"].Value));
                continue;
            }

            // "Screen Group: X" with a space, checked after the entity headers; it resets the
            // group state like the other anchors.
            Match screenGroupColonMatch = ScreenGroupColonPattern.Match(line);
            if (screenGroupColonMatch.Success)
            {
                hasScreenGroupAnchor = true;
                string groupName = SanitizeIdentifier(screenGroupColonMatch.Groups["group"].Value);
                currentGroup = GetOrAddGroup(groups, groupName);
                entityBulletIndent = null;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            Match numberedHeaderMatch = PlanEntityNumberedHeaderPattern.Match(line);
            if (numberedHeaderMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(numberedHeaderMatch.Groups["name"].Value));
                continue;
            }

            Match singleNumberMatch = PlanEntitySingleNumberHeaderPattern.Match(line);
            if (singleNumberMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(singleNumberMatch.Groups["name"].Value));
                continue;
            }

            Match decimalNumberMatch = PlanEntityDecimalNumberHeaderPattern.Match(line);
            if (decimalNumberMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(decimalNumberMatch.Groups["name"].Value));
                continue;
            }

            Match spaceTypeMatch = PlanEntitySpaceTypeHeaderPattern.Match(line);
            if (spaceTypeMatch.Success)
            {
                hasScreenGroupAnchor = true;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                if (currentGroup == null)
                {
                    currentGroup = GetOrAddGroup(groups, "Uncategorized");
                }

                AddEntityToGroup(currentGroup, SanitizeIdentifier(spaceTypeMatch.Groups["name"].Value));
                continue;
            }

            // Any "N) text" line not ending in Entity, SubEntity or Dictionary opens a group.
            // Example: "2) Sales" gives the group "Sales". Because it is checked after the
            // entity-header patterns, "4) Order Entity" is taken as an entity instead.
            Match sectionGroupMatch = NumberedSectionGroupPattern.Match(line);
            if (sectionGroupMatch.Success)
            {
                hasScreenGroupAnchor = true;
                string groupName = SanitizeIdentifier(sectionGroupMatch.Groups["group"].Value);
                currentGroup = GetOrAddGroup(groups, groupName);
                entityBulletIndent = null;
                inEntityListing = true;
                subsection = EntityDetailSubsection.None;
                continue;
            }

            // Without an anchor, preamble text such as project description bullets is never read
            // as an entity.
            if (!hasScreenGroupAnchor)
            {
                continue;
            }

            // "Fields:", "Relations", "Tabs" or "Layout" lines set the subsection, so the bullets
            // after them are skipped until the next header or anchor.
            if (IsEntityDetailSubsectionHeading(line, out EntityDetailSubsection detailSubsection))
            {
                subsection = detailSubsection;
                continue;
            }

            // A line made only of a name, optionally after "#" marks and a number, is a generic
            // heading. It opens a group only if IsEntityGroupHeading accepts it. Any match still
            // ends processing of the line, so rejected headings such as "Roles" change no state.
            Match headingMatch = PlanGroupHeadingPattern.Match(line);
            if (headingMatch.Success && !line.StartsWith("-", StringComparison.Ordinal))
            {
                string groupName = SanitizeIdentifier(headingMatch.Groups["group"].Value);
                if (IsEntityGroupHeading(groupName))
                {
                    currentGroup = GetOrAddGroup(groups, groupName);
                    entityBulletIndent = null;
                    inEntityListing = true;
                    subsection = EntityDetailSubsection.None;
                }

                continue;
            }

            // Lines after a section end, or before any group is set, are dropped here.
            if (!inEntityListing || currentGroup == null)
            {
                continue;
            }

            // Skip bullets that belong to Fields/Relations/Tabs sub-lists under an entity.
            if (subsection != EntityDetailSubsection.None)
            {
                continue;
            }

            // rawLine keeps its leading spaces, which the indent check needs. Asterisks are not
            // stripped here, so a bullet like "- **Order**" does not match this pattern.
            Match bulletMatch = PlanBulletPattern.Match(rawLine.TrimEnd('\r'));
            if (!bulletMatch.Success)
            {
                continue;
            }

            // Example: "- Order" at indent 0 is accepted and sets the indent to 0. "  - Amount" at
            // indent 2 is then skipped as nested, and "- Customer" at indent 0 is accepted.
            int bulletIndent = bulletMatch.Groups["indent"].Value.Length;
            if (entityBulletIndent.HasValue && bulletIndent > entityBulletIndent.Value)
            {
                continue;
            }

            string entityName = SanitizeIdentifier(bulletMatch.Groups["name"].Value);
            // Rejects bullets whose sanitized name is empty, looks like a field ("CustomerId",
            // "Status"), or reads like prose or a relation arrow.
            if (string.IsNullOrWhiteSpace(entityName) ||
                IsLikelyFieldName(entityName) ||
                IsLikelyNonEntityBullet(line, entityName))
            {
                continue;
            }

            // Only accepted bullets fix the reference indent, so a skipped field bullet never
            // becomes the nesting level.
            entityBulletIndent = bulletIndent;
            AddEntityToGroup(currentGroup, entityName);
        }

        // Groups created by an anchor or heading that received no entities are removed here.
        return groups
            .Where(group => group.Screens.Count > 0)
            .ToList();
    }

    /// <summary>
    /// Deduplicates case-insensitively within one group only; the same name can still appear under
    /// two groups.
    /// </summary>
    private static void AddEntityToGroup(PlanScreenGroup group, string entityName)
    {
        if (string.IsNullOrWhiteSpace(entityName))
        {
            return;
        }

        if (group.Screens.Any(screen => string.Equals(screen, entityName, StringComparison.OrdinalIgnoreCase)))
        {
            return;
        }

        group.Screens.Add(entityName);
    }

    /// <summary>
    /// Reads lines like "Sales (Orders, Customers, Orders)". It yields group "Sales" with screens
    /// "Orders" and "Customers", because duplicates are dropped case-insensitively and the first
    /// spelling is kept. It does not cut later phases. Lines whose group name or screen list
    /// sanitizes to empty are skipped.
    /// </summary>
    internal static IReadOnlyList<PlanScreenGroup> ParseGroupParenStructure(string text)
    {
        var groups = new List<PlanScreenGroup>();
        MatchCollection matches = GroupParenPattern.Matches(text);

        foreach (Match match in matches)
        {
            string groupName = SanitizeIdentifier(match.Groups["group"].Value);
            if (string.IsNullOrWhiteSpace(groupName))
            {
                continue;
            }

            // Splits on commas only, so a screen name containing ")" ends the list early because
            // the pattern stops at the first ")".
            List<string> screens = match.Groups["screens"].Value
                .Split(',')
                .Select(screen => SanitizeIdentifier(screen.Trim()))
                .Where(screen => !string.IsNullOrWhiteSpace(screen))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            if (screens.Count == 0)
            {
                continue;
            }

            // Each matching line makes a new group; same-named lines are not merged here, unlike
            // GetOrAddGroup.
            groups.Add(new PlanScreenGroup(groupName) { Screens = screens });
        }

        return groups;
    }

    /// <summary>
    /// Finds backtick- or quote-wrapped names anywhere in a line, e.g. "ScreenGroup `Sales`"
    /// followed by "Entity/Screen `Orders`". Lines are not normalized and screens are not
    /// deduplicated.
    /// </summary>
    private static List<PlanScreenGroup> ParseMarkdownStructure(string planText)
    {
        var groups = new List<PlanScreenGroup>();
        PlanScreenGroup? currentGroup = null;

        foreach (string rawLine in planText.Split('\n'))
        {
            // A group line is checked first, so a line with both a group and a screen only opens
            // the group.
            Match groupMatch = MarkdownGroupPattern.Match(rawLine);
            if (groupMatch.Success)
            {
                currentGroup = new PlanScreenGroup(SanitizeIdentifier(groupMatch.Groups["group"].Value));
                groups.Add(currentGroup);
                continue;
            }

            // Screens before the first group line are dropped because currentGroup is still null.
            Match screenMatch = MarkdownScreenPattern.Match(rawLine);
            if (!screenMatch.Success || currentGroup == null)
            {
                continue;
            }

            string screenName = SanitizeIdentifier(screenMatch.Groups["screen"].Value);
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                currentGroup.Screens.Add(screenName);
            }
        }

        return groups.Where(group => group.Screens.Count > 0).ToList();
    }

    /// <summary>
    /// Handles "1. Sales" headings followed by "- Orders" bullets. The regex's (?!\d) stops "1.2 X"
    /// from counting as a group heading.
    /// </summary>
    private static List<PlanScreenGroup> ParseNumberedStructure(string planText)
    {
        var groups = new List<PlanScreenGroup>();
        PlanScreenGroup? currentGroup = null;

        foreach (string rawLine in planText.Split('\n'))
        {
            string line = NormalizePlanLine(rawLine);
            Match groupMatch = NumberedGroupPattern.Match(line);
            // A numbered line containing any '-' is not a group heading. "1. Sales - overview" is
            // neither a group nor a bullet, so it is ignored.
            if (groupMatch.Success && !line.Contains('-'))
            {
                string groupName = SanitizeIdentifier(groupMatch.Groups["group"].Value);
                if (!string.IsNullOrWhiteSpace(groupName))
                {
                    currentGroup = new PlanScreenGroup(groupName);
                    groups.Add(currentGroup);
                }

                continue;
            }

            // The colon form is tried first, so "- Orders List: shows all orders" gives "Orders
            // List". The plain bullet form then handles "- Orders" and "- Orders (main)".
            Match screenMatch = ScreenBulletColonNamePattern.Match(line);
            if (!screenMatch.Success)
            {
                screenMatch = ScreenBulletPattern.Match(line);
            }

            if (!screenMatch.Success || currentGroup == null)
            {
                continue;
            }

            string screenName = SanitizeIdentifier(screenMatch.Groups["screen"].Value);
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                currentGroup.Screens.Add(screenName);
            }
        }

        // Headings with no bullets under them are dropped, so a plan with only headings returns an
        // empty list and ParseStructure moves on.
        return groups.Where(group => group.Screens.Count > 0).ToList();
    }

    /// <summary>
    /// Handles "# Sales" or "## 2) Sales" headings followed by dash bullets; every heading makes a
    /// new group even if the name repeats.
    /// </summary>
    private static List<PlanScreenGroup> ParseHashStructure(string planText)
    {
        var groups = new List<PlanScreenGroup>();
        PlanScreenGroup? currentGroup = null;

        foreach (string rawLine in planText.Split('\n'))
        {
            string line = NormalizePlanLine(rawLine);

            // The heading check comes first; a line that is both a heading and a bullet is
            // impossible because the heading needs a leading '#'.
            Match groupMatch = HashGroupPattern.Match(line);
            if (groupMatch.Success)
            {
                currentGroup = new PlanScreenGroup(SanitizeIdentifier(groupMatch.Groups["group"].Value));
                groups.Add(currentGroup);
                continue;
            }

            Match screenMatch = ScreenBulletPattern.Match(line);
            if (!screenMatch.Success || currentGroup == null)
            {
                continue;
            }

            string screenName = SanitizeIdentifier(screenMatch.Groups["screen"].Value);
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                currentGroup.Screens.Add(screenName);
            }
        }

        return groups.Where(group => group.Screens.Count > 0).ToList();
    }

    /// <summary>
    /// Example: "  **1. Sales**\r" becomes "1. Sales". Every run of '*' is removed, including ones
    /// inside names.
    /// </summary>
    private static string NormalizePlanLine(string rawLine)
    {
        string trimmed = rawLine.TrimEnd('\r').Trim();
        if (trimmed.Length == 0)
        {
            return trimmed;
        }

        // Strip markdown bold/italic markers.
        return Regex.Replace(trimmed, @"\*+", string.Empty).Trim();
    }

    /// <summary>
    /// Values with non-ASCII letters are first passed to McpArtifactNamingRules for conversion. If
    /// the result is empty or not accepted as an ASCII identifier, the name is rebuilt from the
    /// original value's ASCII letter and digit runs, each with its first character uppercased. For
    /// example, "order items", if rejected, becomes "OrderItems", and "2) Sales &amp; CRM" becomes
    /// "2SalesCRM". A value with no ASCII letters or digits then yields an empty string, which
    /// callers treat as "no name".
    /// </summary>
    private static string SanitizeIdentifier(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        string? normalized = McpArtifactNamingRules.ContainsNonAsciiLetter(value)
            ? McpArtifactNamingRules.ToAsciiTechnicalIdentifier(value, string.Empty)
            : value;
        if (string.IsNullOrWhiteSpace(normalized) ||
            !McpArtifactNamingRules.IsAsciiIdentifier(normalized))
        {
            // Splits the original value, not the converted one, so any conversion output is
            // discarded on this path.
            string[] parts = Regex.Split(value, @"[^A-Za-z0-9]+");
            string[] filtered = parts
                .Where(part => !string.IsNullOrWhiteSpace(part)
                    && part.All(ch => ch is >= 'A' and <= 'Z' or >= 'a' and <= 'z' or >= '0' and <= '9'))
                .Select(part => char.ToUpperInvariant(part[0]) + part.Substring(1))
                .ToArray();
            normalized = filtered.Length == 0
                ? string.Empty
                : string.Concat(filtered);
        }

        return normalized;
    }

    /// <summary>
    /// Case-insensitive reuse keeps "Sales" and "SALES" anchors in one group, under the first
    /// spelling seen; an empty name maps to "Uncategorized".
    /// </summary>
    private static PlanScreenGroup GetOrAddGroup(List<PlanScreenGroup> groups, string groupName)
    {
        if (string.IsNullOrWhiteSpace(groupName))
        {
            groupName = "Uncategorized";
        }

        PlanScreenGroup? existing = groups.FirstOrDefault(group =>
            string.Equals(group.Group, groupName, StringComparison.OrdinalIgnoreCase));
        if (existing != null)
        {
            return existing;
        }

        var created = new PlanScreenGroup(groupName);
        groups.Add(created);
        return created;
    }

    /// <summary>
    /// Rejects known structural headings (plan title, project name, roles, relationships,
    /// workflows, agents and similar) in their sanitized, lower-cased form. Any other non-empty
    /// name counts as an entity group.
    /// </summary>
    private static bool IsEntityGroupHeading(string groupName)
    {
        if (string.IsNullOrWhiteSpace(groupName))
        {
            return false;
        }

        string normalized = groupName.ToLowerInvariant();
        return normalized is not ("applicationplan" or "планприложения"
            or "projectname" or "namespacemodulename" or "screengroupsandentities" or "groupsandentities" or "группыэкранов"
            or "роли" or "roles" or "relationships" or "связи" or "workflows" or "workflow" or "processes" or "процессы" or "рабочиепроцессы"
            or "agents" or "agent" or "агенты" or "агент" or "digitalworkers" or "digitalworker" or "цифровыеработники");
    }

    /// <summary>
    /// The whole line is sanitized and compared exactly, so "Roles" matches but "Roles and
    /// permissions" does not.
    /// </summary>
    private static bool IsNonEntitySection(string line)
    {
        string normalized = SanitizeIdentifier(line).ToLowerInvariant();
        return normalized is "roles" or "agent" or "агент" or "роли" or "группыэкранов" or "digitalworker" or "screengroups"
            or "рекомендации"
            or "groupsandentities" or "цифровыеработники" or "screegroupsandentities"
            or "workflows" or "processes" or "workflow" or "процессы" or "рабочиепроцессы"
            or "recommendations" or "agents" or "агенты" or "digitalworkers" or "screenrecommendations" or "рекомендациипоэкранам";
    }

    /// <summary>
    /// Decides whether a line closes the current entity listing. Entity headers, "---" rules and
    /// numbered group anchors never do. Lines numbered "3)" to "9)" that reach the regex check do.
    /// Otherwise the sanitized line must start with one of the listed section prefixes.
    /// </summary>
    private static bool IsEntityListingSectionEnd(string line)
    {
        if (IsPlanEntityHeaderLine(line))
        {
            return false;
        }

        // Horizontal rules often separate entities inside one listing, so they must not reset the
        // state.
        if (line.StartsWith("---", StringComparison.Ordinal))
        {
            return false;
        }

        if (ScreenGroupNumberedPattern.IsMatch(line) || NumberedScreenGroupColonPattern.IsMatch(line))
        {
            return false;
        }

        if (NumberedSectionGroupPattern.IsMatch(line))
        {
            return false;
        }

        // Runs only after the group and entity patterns above have declined the line, so a valid
        // "3) Sales" group anchor returns false earlier.
        if (Regex.IsMatch(line, @"^\s*[3-9]\)\s", RegexOptions.CultureInvariant))
        {
            return true;
        }

        // Prefix match, so "Summary of screens" and "Totals" both end the listing.
        string normalized = SanitizeIdentifier(line).ToLowerInvariant();
        return normalized.StartsWith("генерируемыеэкраны", StringComparison.Ordinal)
            || normalized.StartsWith("generatedscreens", StringComparison.Ordinal)
            || normalized.StartsWith("generatedqueries", StringComparison.Ordinal)
            || normalized.StartsWith("relationshipsummary", StringComparison.Ordinal)
            || normalized.StartsWith("запросы", StringComparison.Ordinal)
            || normalized.StartsWith("queries", StringComparison.Ordinal)
            || normalized.StartsWith("мастера", StringComparison.Ordinal)
            || normalized.StartsWith("wizards", StringComparison.Ordinal)
            || normalized.StartsWith("логикаlayout", StringComparison.Ordinal)
            || normalized.StartsWith("layoutlogic", StringComparison.Ordinal)
            || normalized.StartsWith("ключевыебизнес", StringComparison.Ordinal)
            || normalized.StartsWith("keybusiness", StringComparison.Ordinal)
            || normalized.StartsWith("итого", StringComparison.Ordinal)
            || normalized.StartsWith("summary", StringComparison.Ordinal)
            || normalized.StartsWith("total", StringComparison.Ordinal)
            || normalized.StartsWith("workflows", StringComparison.Ordinal)
            || normalized.StartsWith("workflow", StringComparison.Ordinal)
            || normalized.StartsWith("processes", StringComparison.Ordinal)
            || normalized.StartsWith("процессы", StringComparison.Ordinal)
            || normalized.StartsWith("рабочиепроцессы", StringComparison.Ordinal)
            || normalized.StartsWith("agents", StringComparison.Ordinal)
            || normalized.StartsWith("агент", StringComparison.Ordinal)
            || normalized.StartsWith("digitalworkers", StringComparison.Ordinal)
            || normalized.StartsWith("цифровыеработники", StringComparison.Ordinal)
            || normalized.StartsWith("recommendations", StringComparison.Ordinal)
            || normalized.StartsWith("рекомендации", StringComparison.Ordinal);
    }

    /// <summary>
    /// Tabs also covers the layout headings recognized in IsEntityDetailSubsectionHeading.
    /// </summary>
    private enum EntityDetailSubsection
    {
        None,
        Fields,
        Relations,
        Tabs,
    }

    /// <summary>
    /// Matches the whole sanitized line exactly, so "Fields:" and "**Fields**" match but "Fields of
    /// Order" does not.
    /// </summary>
    private static bool IsEntityDetailSubsectionHeading(string line, out EntityDetailSubsection subsection)
    {
        string normalized = SanitizeIdentifier(line).ToLowerInvariant();
        if (normalized is "поля" or "fields")
        {
            subsection = EntityDetailSubsection.Fields;
            return true;
        }

        if (normalized is "связи" or "relations" or "relationships")
        {
            subsection = EntityDetailSubsection.Relations;
            return true;
        }

        if (normalized is "вкладки" or "tabs" or "screenlayout" or "screenslayout" or "layout")
        {
            subsection = EntityDetailSubsection.Tabs;
            return true;
        }

        subsection = EntityDetailSubsection.None;
        return false;
    }

    /// <summary>
    /// Combines every entity-header pattern, so IsEntityListingSectionEnd never closes a listing on
    /// a line that ParseExpectedEntities would read as an entity.
    /// </summary>
    private static bool IsPlanEntityHeaderLine(string line)
    {
        return PlanEntityHashMarkerPattern.IsMatch(line)
            || PlanEntityTypeColonHeaderPattern.IsMatch(line)
            || PlanEntitySpaceTypeHeaderPattern.IsMatch(line)
            || PlanEntityParenNumberHeaderPattern.IsMatch(line)
            || PlanEntityHashParenNumberHeaderPattern.IsMatch(line)
            || PlanEntitySingleNumberHeaderPattern.IsMatch(line)
            || PlanEntityDecimalNumberHeaderPattern.IsMatch(line)
            || PlanEntityNumberedHeaderPattern.IsMatch(line);
    }

    /// <summary>
    /// Maps each entity name to its group, case-insensitively, with the first group seen kept for
    /// duplicates. ParseStructure is used only when ParseExpectedEntities yields no entities, and
    /// the two results are never mixed.
    /// </summary>
    internal static IReadOnlyDictionary<string, string> BuildEntityGroupMap(string? planText)
    {
        if (string.IsNullOrWhiteSpace(planText))
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (PlanScreenGroup group in ParseExpectedEntities(planText))
        {
            foreach (string entity in group.Screens)
            {
                if (!map.ContainsKey(entity))
                {
                    map[entity] = group.Group;
                }
            }
        }

        // Example: a plan with only "1. Sales" and "- Orders" has no anchor for
        // ParseExpectedEntities. The numbered fallback then maps Orders to Sales.
        if (map.Count == 0)
        {
            foreach (PlanScreenGroup group in ParseStructure(planText))
            {
                foreach (string entity in group.Screens)
                {
                    if (!map.ContainsKey(entity))
                    {
                        map[entity] = group.Group;
                    }
                }
            }
        }

        return map;
    }

    /// <summary>
    /// The "id" suffix check catches "CustomerId", but it also catches any other name ending in
    /// those letters, such as "Grid".
    /// </summary>
    private static bool IsLikelyFieldName(string name)
    {
        string normalized = name.ToLowerInvariant();
        return normalized.EndsWith("id", StringComparison.Ordinal)
            || normalized is "name" or "type" or "date" or "description" or "status"
                or "amount" or "quantity" or "filepath" or "location" or "outcomes"
                or "value" or "title" or "steps" or "general" or "actions" or "outcome"
                or "parameters" or "conditions" or "documents" or "decisions" or "participants";
    }

    /// <summary>
    /// Works on the normalized line and the sanitized name; any one of the checks is enough to skip
    /// the bullet.
    /// </summary>
    private static bool IsLikelyNonEntityBullet(string line, string entityName)
    {
        // "->" marks a relation line such as "- Order -> Customer".
        if (line.AsSpan().Contains("->", StringComparison.Ordinal))
        {
            return true;
        }

        // Checked on the sanitized length, after spaces and symbols are removed.
        if (entityName.Length > 48)
        {
            return true;
        }

        // Phrases like "Orders list view" or "Sales dashboard" describe screens, not entities. "
        // list " needs spaces on both sides, while " timeline" and " dashboard" match as prefixes
        // of a word.
        if (line.AsSpan().Contains(" with ", StringComparison.OrdinalIgnoreCase)
            || line.AsSpan().Contains(" by ", StringComparison.OrdinalIgnoreCase)
            || line.AsSpan().Contains(" list ", StringComparison.OrdinalIgnoreCase)
            || line.AsSpan().Contains(" timeline", StringComparison.OrdinalIgnoreCase)
            || line.AsSpan().Contains(" dashboard", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// "N." followed by a non-digit, then the rest of the line as the group name; used only by
    /// ParseNumberedStructure.
    /// </summary>
    private static readonly Regex NumberedGroupPattern = new(
        @"^\s*\d+\.(?!\d)\s*(?<group>.+?)\s*$",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The whole line must be a name, after optional '#' marks and "N." or "N)". A trailing colon
    /// or parenthesis makes it fail, so "Sales:" is not a heading.
    /// </summary>
    private static readonly Regex PlanGroupHeadingPattern = new(
        @"^\s*(?:#+\s*)?(?:\d+[\.)]\s*)?(?<group>[A-Za-zА-Яа-я][A-Za-zА-Яа-я0-9 _/&-]*)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Captures the indent and a name that ends at "(" or end of line. "  - Order (main document)"
    /// gives indent 2 and "Order". "- Order — doc" fails because the dash character is not allowed
    /// in a name.
    /// </summary>
    private static readonly Regex PlanBulletPattern = new(
        @"^(?<indent>\s*)-\s*(?<name>[A-Za-zА-Яа-я][A-Za-zА-Яа-я0-9 _/&-]*?)\s*(?:\(|$)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// ASCII-only name, ended lazily by "(", ":" or end of line, so "- Orders: list" gives
    /// "Orders".
    /// </summary>
    private static readonly Regex ScreenBulletPattern = new(
        @"^\s*-\s*(?<screen>[A-Za-z][A-Za-z0-9 _/&-]*?)\s*(?:\(|:\s*|$)",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Needs whitespace after the colon, so "- Time:12" does not match here.
    /// </summary>
    private static readonly Regex ScreenBulletColonNamePattern = new(
        @"^\s*-\s*(?<screen>[A-Za-z][A-Za-z0-9 _/&-]+)\s*:\s+",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Anchored to whole lines via Multiline; the screen list cannot contain ")".
    /// </summary>
    private static readonly Regex GroupParenPattern = new(
        @"^\s*(?<group>[A-Za-z][A-Za-z0-9 _/&-]*)\s*\(\s*(?<screens>[^)]+)\s*\)\s*$",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Requires at least one '#'; an optional "N." or "N)" after it is not part of the name.
    /// </summary>
    private static readonly Regex HashGroupPattern = new(
        @"^\s*#+\s*(?:\d+[\.)]\s*)?(?<group>[A-Za-z][A-Za-z0-9 _/&-]*)\s*$",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Matches "ScreenGroup: Sales", written without a space and case-insensitive; the group is the
    /// rest of the line.
    /// </summary>
    private static readonly Regex ScreenGroupLinePattern = new(
        @"^\s*ScreenGroup\s*:\s*(?<group>.+?)\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Only a literal "#Entity:" prefix, case-sensitive, with the name ending at "(", a dash, "*"
    /// or end of line.
    /// </summary>
    private static readonly Regex PlanEntityHashMarkerPattern = new(
        @"^\s*#Entity:\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\s*(?:\(|—|-|\*|$)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "Entity: Order", "1.2 SubEntity: Line" or "# Dictionary: Status", case-insensitive. The name
    /// ends at a word boundary, so trailing text is allowed.
    /// </summary>
    private static readonly Regex PlanEntityTypeColonHeaderPattern = new(
        @"^\s*#?\s*(?:\d+(?:\.\d+)*[\.)]?\s*)?(?:Entity|SubEntity|Dictionary)\s*:\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "1) Screen Group: Sales", with any number before ")".
    /// </summary>
    private static readonly Regex NumberedScreenGroupColonPattern = new(
        @"^\s*\d+\)\s*Screen\s+Group\s*:\s*(?<group>.+?)\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "# 1.2 Order" with nothing after the name.
    /// </summary>
    private static readonly Regex PlanEntityNumberedHeaderPattern = new(
        @"^\s*#\s*\d+\.\d+\s+(?<name>[A-Za-z][A-Za-z0-9_]*)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "# 3. Order — Entity"; the type word is case-sensitive here.
    /// </summary>
    private static readonly Regex PlanEntitySingleNumberHeaderPattern = new(
        @"^\s*#\s*\d+\.\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\s*(?:—|-)\s*(?:Entity|SubEntity|Dictionary)\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "2.1 Order - Dictionary" without a leading '#'.
    /// </summary>
    private static readonly Regex PlanEntityDecimalNumberHeaderPattern = new(
        @"^\s*\d+\.\d+\s+(?<name>[A-Za-z][A-Za-z0-9_]*)\s*(?:—|-)\s*(?:Entity|SubEntity|Dictionary)\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "4) Order Entity" with the type word last and separated only by spaces.
    /// </summary>
    private static readonly Regex PlanEntitySpaceTypeHeaderPattern = new(
        @"^\s*\d+\)\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\s+(?:Entity|SubEntity|Dictionary)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The lookahead rejects any "N) ..." line that ends in a type word, so "4) Order Entity" is
    /// not taken as a group.
    /// </summary>
    private static readonly Regex NumberedSectionGroupPattern = new(
        @"^\s*\d+\)\s*(?<group>(?!.*\b(?:Entity|SubEntity|Dictionary)\s*$).+?)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "3) Order — Entity", also with a plain hyphen; text may follow the type word.
    /// </summary>
    private static readonly Regex PlanEntityParenNumberHeaderPattern = new(
        @"^\s*\d+\)\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\s*(?:—|-)\s*(?:Entity|SubEntity|Dictionary)\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Same as the paren form but after a '#': "# 3) Order — Entity".
    /// </summary>
    private static readonly Regex PlanEntityHashParenNumberHeaderPattern = new(
        @"^\s*#\s*\d+\)\s*(?<name>[A-Za-z][A-Za-z0-9_]*)\s*(?:—|-)\s*(?:Entity|SubEntity|Dictionary)\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "Screen Group: Sales" with a space between the words.
    /// </summary>
    private static readonly Regex ScreenGroupColonPattern = new(
        @"^\s*Screen\s+Group\s*:\s*(?<group>.+?)\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// "Screen Group 2: Sales"; the number is not part of the group name.
    /// </summary>
    private static readonly Regex ScreenGroupNumberedPattern = new(
        @"^\s*Screen\s+Group\s+\d+\s*:\s*(?<group>.+?)\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Not anchored, so the screen name may sit anywhere in the line between matching quote or
    /// backtick characters.
    /// </summary>
    private static readonly Regex MarkdownScreenPattern = new(
        @"Entity/Screen\s+[`'""](?<screen>[^`'""]+)[`'""]",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Paired with MarkdownScreenPattern in ParseMarkdownStructure.
    /// </summary>
    private static readonly Regex MarkdownGroupPattern = new(
        @"ScreenGroup\s+[`'""](?<group>[^`'""]+)[`'""]",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Any of these strings appearing anywhere in the plan cuts off everything from that point on.
    /// </summary>
    private static readonly string[] LaterPhaseSectionMarkers =
    [
        "## Phase 2",
        "## Этап 2",
        "### Phase 2",
        "### Этап 2",
        "## Subsequent phases",
        "## Later phases",
        "## Future phases",
        "## Дальнейшие этапы",
        "## Следующие этапы",
        "## Последующие этапы",
        "## Outline of later phases",
        "## Краткий план следующих этапов",
        "Later phases outline",
        "Phase 2 —",
        "Phase 3 —",
        "### Phase 2",
        "### Этап 2",
    ];
}
