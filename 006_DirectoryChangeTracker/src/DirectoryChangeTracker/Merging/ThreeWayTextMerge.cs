/*
 * Three-way merge by lines: each side is diffed against the base with DiffPlex, keeping line
 * endings, and the changes of both sides are sorted by base position. Overlapping changes are
 * grouped; a group from one side is taken as it is, and a group touching both sides is taken only
 * when both sides produce the same lines. Base lines between groups are copied unchanged, and
 * TryMergeFiles writes the result file only when the merge succeeds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiffPlex;
using DiffPlex.Chunkers;

namespace DirectoryChangeTracker.Merging
{
    /// <summary>
    /// Line based three-way merge: the changes of both sides against the common base are applied
    /// together; where both sides change the same lines differently the merge fails.
    /// </summary>
    public static class ThreeWayTextMerge
    {
        private sealed class Change
        {
            /// <summary>
            /// 0 for mine, 1 for theirs.
            /// </summary>
            public int Side;
            /// <summary>
            /// Start and End are a half-open range of base line indexes that Lines replace; for an
            /// insertion Start equals End.
            /// </summary>
            public int Start;
            public int End;
            public string[] Lines;
        }

        public static bool TryMergeFiles(string baseFile, string changesFile, string originFile, string resultFile, out string failure)
        {
            string merged;
            if (!TryMerge(File.ReadAllText(baseFile), File.ReadAllText(changesFile), File.ReadAllText(originFile), out merged, out failure))
            {
                return false;
            }

            File.WriteAllText(resultFile, merged);
            return true;
        }

        public static bool TryMerge(string baseText, string mine, string theirs, out string merged, out string failure)
        {
            var chunker = new LineEndingsPreservingChunker();
            var baseLines = chunker.Chunk(baseText).ToArray();
            // Sorting by start, then by end, lets the loop sweep the groups from left to right.
            var changes = GetChanges(0, baseText, mine, chunker).Concat(GetChanges(1, baseText, theirs, chunker))
                .OrderBy(c => c.Start).ThenBy(c => c.End).ToList();

            var result = new List<string>();
            int position = 0;
            for (int i = 0; i < changes.Count;)
            {
                int groupStart = changes[i].Start;
                int groupEnd = changes[i].End;
                int next = i + 1;
                while (next < changes.Count && changes[next].Start <= groupEnd)
                {
                    groupEnd = System.Math.Max(groupEnd, changes[next].End);
                    next++;
                }

                var group = changes.GetRange(i, next - i);
                // Copies the untouched base lines between the previous group and this one.
                result.AddRange(baseLines.Skip(position).Take(groupStart - position));
                // Each side's version of the group's base range, with only that side's changes
                // applied.
                var mineLines = Apply(baseLines, group.Where(c => c.Side == 0), groupStart, groupEnd);
                var theirLines = Apply(baseLines, group.Where(c => c.Side == 1), groupStart, groupEnd);
                if (group.All(c => c.Side == 0))
                {
                    result.AddRange(mineLines);
                }
                else if (group.All(c => c.Side == 1) || mineLines.SequenceEqual(theirLines))
                {
                    // Also taken when both sides rewrote the group to the same lines, so an
                    // identical edit appears once.
                    result.AddRange(theirLines);
                }
                else
                {
                    merged = null;
                    // Reports the start of the conflicting group as a one-based line number.
                    failure = $"conflicting changes at line {groupStart + 1}";
                    return false;
                }

                // The base lines up to the end of the group are now used up and are not copied
                // again.
                position = groupEnd;
                i = next;
            }

            // Copies the base lines after the last group; with no changes at all this is the whole
            // base text.
            result.AddRange(baseLines.Skip(position));
            // The chunks keep their line endings, so joining them without a separator restores the
            // text.
            merged = string.Concat(result);
            failure = null;
            return true;
        }

        private static IEnumerable<Change> GetChanges(int side, string baseText, string text, IChunker chunker)
        {
            var diff = Differ.Instance.CreateDiffs(baseText, text, false, false, chunker);
            // Maps each diff block to the base range it deletes and the lines of the new side it
            // inserts.
            return diff.DiffBlocks.Select(b => new Change
            {
                Side = side,
                Start = b.DeleteStartA,
                End = b.DeleteStartA + b.DeleteCountA,
                Lines = diff.PiecesNew.Skip(b.InsertStartB).Take(b.InsertCountB).ToArray()
            }).ToList();
        }

        /// <summary>
        /// Rebuilds the base range from start to end with one side's changes in their sorted order,
        /// copying the base lines that lie between them.
        /// </summary>
        private static List<string> Apply(IReadOnlyList<string> baseLines, IEnumerable<Change> changes, int start, int end)
        {
            var lines = new List<string>();
            int position = start;
            foreach (var change in changes)
            {
                lines.AddRange(baseLines.Skip(position).Take(change.Start - position));
                lines.AddRange(change.Lines);
                position = change.End;
            }

            // Copies the base lines after the last change, up to the end of the group.
            lines.AddRange(baseLines.Skip(position).Take(end - position));
            return lines;
        }
    }
}
