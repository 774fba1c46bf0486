/*
 * Checks that a hand edit in an exported file is carried into the next export. The file is
 * written, its origin is copied, and then the file is edited. CanBeExported and Export compare the
 * export with that origin and store the edit in a custom folder. A second export, with a line
 * added at the top, gets its own origin copy, and ImportWithReport replays the stored edit onto
 * it.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.CustomCode;
using SolveLix.Common.Logging;
using SolveLix.Services.Contracts.Windows;

namespace CodeCruiser.Tests.Services;

public class CustomCodeServiceTests
{
    /// <summary>
    /// Each member throws with its message, so any dialog the custom code service tries to show
    /// fails the test instead of waiting.
    /// </summary>
    private sealed class NoDialogs : IWindowsService
    {
        public DialogResult ShowDialog(object viewModel) => throw new InvalidOperationException(viewModel.ToString());
        public bool ShowConfirm(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowMessage(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowWarning(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowError(string message, string caption = null) => throw new InvalidOperationException(message);
    }

    [Fact]
    public void EditInAnExportIsExtractedAndAppliedToTheNextExport()
    {
        using var t = new TempFolder();
        var services = new ServiceCollection();
        services.AddSingleton<IWindowsService, NoDialogs>();
        services.AddCodeCruiserServicesCustomCodeDependencies();
        var customCode = services.BuildServiceProvider().GetRequiredService<ICustomCodeService>();
        var trace = EmptyTrace.Instance;

        t.Write("export1/Sources/src/a.cs", "one\ntwo\nthree\n");
        // The origin copy is taken before the edit, so it is the baseline the edit is measured
        // against.
        customCode.CopyExportOrigin(trace, t.Combine("export1"), t.Combine("origin1"));
        t.Write("export1/Sources/src/a.cs", "one\ntwo edited\nthree\n");

        Assert.True(customCode.CanBeExported(t.Combine("export1"), t.Combine("origin1")));
        Assert.True(customCode.Export(trace, t.Combine("export1"), t.Combine("origin1"), t.Combine("custom")));

        t.Write("export2/Sources/src/a.cs", "zero\none\ntwo\nthree\n");
        customCode.CopyExportOrigin(trace, t.Combine("export2"), t.Combine("origin2"));
        var report = customCode.ImportWithReport(trace, t.Combine("export2"), t.Combine("origin2"), t.Combine("custom"));

        // The edit lands on its own line despite the shift: "two" becomes "two edited" and "zero"
        // stays on top.
        Assert.Equal("zero\none\ntwo edited\nthree\n", File.ReadAllText(t.Combine("export2", "Sources", "src", "a.cs")));
        // One file with custom code is found, with no warnings and no errors.
        Assert.Equal((1, 0, 0), (report.FoundFiles, report.Warnings, report.Errors));
        Assert.Empty(report.NonInfoMessages);
    }
}
