/*
 * Tests how hand edits travel from one generated export to the next. ExtractChangesManager
 * compares a project with the origin it was generated from and writes the differences into a
 * changes folder. ApplyChangesManager later replays them onto a copy of a new origin. Each test
 * lays out its folders inside one TempFolder, runs Extract and then Apply, and checks file
 * contents and the severities collected by a ListLogger.
 */
using DirectoryChangeTracker;
using DirectoryChangeTracker.ChangesManagers;
using DirectoryChangeTracker.Logging;

namespace CodeCruiser.Tests.DirectoryChangeTracker;

public class ChangeTrackingTests
{
    /// <summary>
    /// Keeps every message in order so tests can assert on severity and text.
    /// </summary>
    private sealed class ListLogger : BaseFileChangeTrackerLogger
    {
        public List<LoggerMessage> Messages { get; } = [];
        public override void Write(LoggerMessage message) => Messages.Add(message);
        public override void Dispose() { }
    }

    private const string Packages = "<?xml version=\"1.0\"?>\n<packages>\n  <package id=\"A\" version=\"1.0\" targetFramework=\"net48\" />\n</packages>\n";
    private const string ExtraPackage = "<package id=\"B\" version=\"2.0\" targetFramework=\"net48\" />";

    /// <summary>
    /// Extract takes the project, changes and origin folders, while Apply takes regenerated,
    /// changes and neworigin, so the changes folder is the only link between the two runs.
    /// </summary>
    private static void Extract(TempFolder t, ListLogger logger) =>
        new ExtractChangesManager(new FileComparer(), logger, null, DefaultFilePatchers.Patchers)
            .Run(t.Combine("project"), t.Combine("changes"), t.Combine("origin"), [], [], []);

    /// <summary>
    /// The regenerated project starts as a copy of the new origin, as a new export does.
    /// </summary>
    private static void Apply(TempFolder t, ListLogger logger)
    {
        // Each path is cut to its part under neworigin and re-rooted under regenerated, so
        // neworigin/src/a.cs becomes regenerated/src/a.cs before Apply patches it in place.
        foreach (var file in Directory.GetFiles(t.Combine("neworigin"), "*", SearchOption.AllDirectories))
            t.Write("regenerated" + file.Substring(t.Combine("neworigin").Length), File.ReadAllText(file));
        new ApplyChangesManager(new FileComparer(), logger, DefaultFilePatchers.Patchers)
            .Run(t.Combine("regenerated"), t.Combine("changes"), t.Combine("neworigin"));
    }

    [Fact]
    public void EditsExtractedFromAnExportAreAppliedToTheNextExport()
    {
        using var t = new TempFolder();
        t.Write("origin/src/a.cs", "one\ntwo\nthree\n");
        t.Write("origin/packages.config", Packages);
        t.Write("project/src/a.cs", "one\ntwo edited\nthree\n");
        t.Write("project/src/added.cs", "mine\n");
        t.Write("project/packages.config", Packages.Replace("</packages>", "  " + ExtraPackage + "\n</packages>"));
        var logger = new ListLogger();

        Extract(t, logger);

        // Extraction leaves a base copy of the edited a.cs and a patch for packages.config in the
        // changes folder.
        Assert.True(File.Exists(t.Combine("changes", "src", "a.cc-base.cs")));
        Assert.True(File.Exists(t.Combine("changes", "packages.config.cc-patch")));

        t.Write("neworigin/src/a.cs", "zero\none\ntwo\nthree\n");
        t.Write("neworigin/packages.config", Packages);
        Apply(t, logger);

        // Both sides survive the merge: the new origin's added first line and the project's edited
        // second line give zero, one, two edited, three.
        Assert.Equal("zero\none\ntwo edited\nthree\n", File.ReadAllText(t.Combine("regenerated", "src", "a.cs")));
        Assert.Equal("mine\n", File.ReadAllText(t.Combine("regenerated", "src", "added.cs")));
        Assert.Contains(ExtraPackage, File.ReadAllText(t.Combine("regenerated", "packages.config")));
        // A clean round trip logs nothing above Information.
        Assert.DoesNotContain(logger.Messages, m => m.Severity != LogSeverity.Information);
    }

    [Fact]
    public void PackageWithoutATargetFrameworkIsCarriedOver()
    {
        using var t = new TempFolder();
        const string packages = "<?xml version=\"1.0\"?>\n<packages>\n  <package id=\"A\" version=\"1.0\" />\n</packages>\n";
        const string extra = "<package id=\"B\" version=\"2.0\" />";
        t.Write("origin/packages.config", packages);
        t.Write("project/packages.config", packages.Replace("</packages>", "  " + extra + "\n</packages>"));
        var logger = new ListLogger();

        Extract(t, logger);
        t.Write("neworigin/packages.config", packages);
        Apply(t, logger);

        Assert.Contains(extra, File.ReadAllText(t.Combine("regenerated", "packages.config")));
    }

    [Fact]
    public void ConflictingEditKeepsTheGeneratedFileWithAWarning()
    {
        using var t = new TempFolder();
        t.Write("origin/a.cs", "one\ntwo\n");
        t.Write("project/a.cs", "one\nmine\n");
        var logger = new ListLogger();
        Extract(t, logger);

        t.Write("neworigin/a.cs", "one\ntheirs\n");
        Apply(t, logger);

        // Both sides changed the same line, so the merge fails, the regenerated file keeps the new
        // origin's text and a Warning is logged.
        Assert.Equal("one\ntheirs\n", File.ReadAllText(t.Combine("regenerated", "a.cs")));
        Assert.Contains(logger.Messages, m => m.Severity == LogSeverity.Warning && m.Message.Contains("Could not merge"));
    }

    [Fact]
    public void FileDeletedFromTheProjectIsReportedAndNotExtracted()
    {
        using var t = new TempFolder();
        t.Write("origin/gone.cs", "x\n");
        Directory.CreateDirectory(t.Combine("project"));
        var logger = new ListLogger();

        Extract(t, logger);

        // A file missing from the project is not recorded as a change; the changes folder stays
        // empty and an Error is logged instead.
        Assert.Empty(Directory.GetFiles(t.Combine("changes"), "*", SearchOption.AllDirectories));
        Assert.Contains(logger.Messages, m => m.Severity == LogSeverity.Error && m.Message.Contains("deleted from project"));
    }
}
