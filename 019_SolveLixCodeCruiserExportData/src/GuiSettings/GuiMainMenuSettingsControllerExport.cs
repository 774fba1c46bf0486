/*
 * Export model for the main menu settings controller, named MainMenuSettingsController. Create
 * builds the get-actions method from the main toolbar through GuiWorkActionExportFactory with the
 * given context, then pairs it with the screen groups. The constructor only stores both.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Screens;

namespace SolveLix.CodeCruiser.Export.Data.GuiSettings;

[SimpleManagedCodeExportImportFormat]
public sealed class GuiMainMenuSettingsControllerExport : NamedTextTransformExportData
{
    public static GuiMainMenuSettingsControllerExport Create(
        MainToolbar mainToolbar,
        IReadOnlyList<ScreenGroupExport> screenGroups,
        IGuiWorkActionExportContext context)
    {
        // The toolbar becomes the single get-actions method; the screen groups pass through
        // unchanged.
        var method = GuiWorkActionExportFactory.Create(mainToolbar, context);
        return new GuiMainMenuSettingsControllerExport(screenGroups, method);
    }

    public GuiMainMenuSettingsControllerExport(
        IReadOnlyList<ScreenGroupExport> screenGroups,
        GetActionsGuiSettingsMethodExport getActionMethod)
        : base("MainMenuSettingsController")
    {
        ScreenGroups = screenGroups;

        GetActionMethod = getActionMethod;
    }

    public IReadOnlyList<ScreenGroupExport> ScreenGroups { get; private set; }

    public GetActionsGuiSettingsMethodExport GetActionMethod { get; private set; }
}
