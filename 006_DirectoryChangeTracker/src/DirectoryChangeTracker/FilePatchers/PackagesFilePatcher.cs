/*
 * Diffs and merges NuGet packages.config files as text. PackageRegex finds each self-closing
 * package element, and PackageLine parses its attributes while comparing elements by their exact
 * text. ExtractPatch writes to the patch file the edited file's package lines that don't appear
 * verbatim in the origin. ApplyPatch merges those lines into a project's file, replacing entries
 * with the same id and warning when version or target framework differ. SavePackages rebuilds the
 * whole document from package lines alone, so anything else in the target file is dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Utils;

namespace DirectoryChangeTracker.FilePatchers
{
    public sealed class PackagesFilePatcher : BaseFilePatcher
    {
        /// <summary>
        /// The \s+ after "package" keeps the &lt;packages&gt; root from matching. Singleline lets
        /// an element span line breaks, ending at the first "/&gt;" after its start.
        /// </summary>
        private static readonly Regex PackageRegex = new Regex("<package\\s+.+?/>", 
            RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        private sealed class PackageLine : IEquatable<PackageLine>
        {
            /// <summary>
            /// Captures only double-quoted, non-empty values; single-quoted or empty attributes are
            /// not recorded.
            /// </summary>
            private static readonly Regex AttributeRegex = new Regex("(\\w+)\\s*=\\s*\"(.+?)\"",
                RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

            public PackageLine(string line)
            {
                Line = line;

                Attributes = new List<PackageAttribute>();

                foreach (Match attributeMatch in AttributeRegex.Matches(line))
                {
                    Attributes.Add(new PackageAttribute(attributeMatch.Groups[1].Value, attributeMatch.Groups[2].Value));
                }

                // First throws if id or version is missing, so any package element without both
                // makes parsing fail. targetFramework is optional and is null when absent.
                Id = Attributes.First(a => a.Name == "id").Value;
                Version = Attributes.First(a => a.Name == "version").Value;
                TargetFramework = Attributes.FirstOrDefault(a => a.Name == "targetFramework")?.Value;
            }

            public string Id { get; private set; }

            public string Version { get; private set; }

            public string TargetFramework { get; private set; }

            public string Line { get; private set; }

            public List<PackageAttribute> Attributes { get; private set; }

            /// <summary>
            /// Equality and hash use the raw matched text, so the same package written with other
            /// spacing or attribute order counts as different.
            /// </summary>
            public bool Equals(PackageLine other)
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                return string.Equals(Line, other.Line);
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                return obj is PackageLine && Equals((PackageLine) obj);
            }

            public override int GetHashCode()
            {
                return Line.GetHashCode();
            }

            public override string ToString()
            {
                return Line;
            }
        }

        private sealed class PackageAttribute
        {
            public PackageAttribute(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }

            public string Value { get; private set; }
        }

        /// <summary>
        /// Exact, case-sensitive match on the file name.
        /// </summary>
        public override bool Supported(string file)
        {
            return Path.GetFileName(file) == "packages.config";
        }

        /// <summary>
        /// Returns true even when no patch file is written. Only lines that are new or textually
        /// changed are recorded; packages removed from the edited file are not carried into the
        /// patch.
        /// </summary>
        public override bool? ExtractPatch(string projectFile, string originFile, string patchFile)
        {
            var malformedPackages = GetParseLines(File.ReadAllText(projectFile)).ToArray();
            var originPackages = GetParseLines(File.ReadAllText(originFile)).ToArray();

            var resultPackages = new List<PackageLine>();

            foreach (var malformedPackage in malformedPackages)
            {
                if (!originPackages.Contains(malformedPackage))
                {
                    resultPackages.Add(malformedPackage);
                }
            }

            if (resultPackages.Count != 0)
            {
                SavePackages(resultPackages, patchFile);
            }
            
            return true;
        }

        /// <summary>
        /// Example: the project has Foo 1.0 and the patch has Foo 2.0. A version warning is logged,
        /// the 1.0 line is removed and the 2.0 line is appended at the end.
        /// </summary>
        public override bool ApplyPatch(IFileChangeTrackerLogger logger, string projectFile, string patchFile)
        {
            var projectPackages = GetParseLines(File.ReadAllText(projectFile)).ToList();
            var patchPackages = GetParseLines(File.ReadAllText(patchFile)).ToArray();

            for (var i = 0; i < patchPackages.Length; i++)
            {
                var patchPackage = patchPackages[i];

                if (projectPackages.Contains(patchPackage))
                {
                    continue;
                }

                // Ids are compared ordinally and case-sensitively, whereas versions below are
                // compared ignoring case.
                var packageInProject = projectPackages.FirstOrDefault(p => p.Id == patchPackage.Id);

                if (packageInProject == null)
                {
                    projectPackages.Add(patchPackage);
                    continue;
                }

                if (string.Compare(packageInProject.Version, patchPackage.Version, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    logger.Write(LogSeverity.Warning, $"Package '{packageInProject.Id}' has different versions", null);
                }

                // Ordinal comparison in which two absent frameworks count as equal.
                if (packageInProject.TargetFramework != patchPackage.TargetFramework)
                {
                    logger.Write(LogSeverity.Warning, $"Package '{packageInProject.Id}' has different targetFrameworks", null);
                }

                // The replacement is appended instead of put in place, so replaced packages move
                // to the end of the file.
                projectPackages.Remove(packageInProject);

                projectPackages.Add(patchPackage);
            }

            SavePackages(projectPackages, projectFile);

            return true;
        }

        /// <summary>
        /// Creates the target directory first and writes UTF-8 with a byte-order mark, two-space
        /// indented, one element per line.
        /// </summary>
        private static void SavePackages(IEnumerable<PackageLine> packages, string file)
        {
            var builder = new StringBuilder();
            builder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            builder.AppendLine("<packages>");

            foreach (var packageLine in packages)
            {
                builder.AppendLine("  " + packageLine.Line);
            }

            builder.AppendLine("</packages>");

            PathHelper.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, builder.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Lazy: a PackageLine that throws does so during enumeration, and callers force the
        /// sequence once with ToArray or ToList.
        /// </summary>
        private static IEnumerable<PackageLine> GetParseLines(string text)
        {
            foreach (Match match in PackageRegex.Matches(text))
            {
                yield return new PackageLine(match.Value);
            }
        }
    }
}
