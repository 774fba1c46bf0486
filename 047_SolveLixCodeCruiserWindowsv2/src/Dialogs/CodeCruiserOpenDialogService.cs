/*
 * An open-dialog service whose path hooks keep nothing: every current-path lookup returns null and
 * every save is ignored.
 */
using Microsoft.Win32;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs;

public sealed class CodeCruiserOpenDialogService : OpenDialogService {
    protected override string GetCurrentPath(string currentPathKey) {
        return null;
    }

    protected override void SaveCurrentPath(string currentPathKey, string value) { }
}
