/*
 * Exposes one tool that adds a wizard control bound to an entity field. AddControl reads its
 * arguments and gives CommitMutation the flags and project path directly. It also passes a
 * delegate that finds the wizard, chooses or creates the page and adds the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Mcp.Authoring;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// Wizard controls. Every change goes through CommitMutation (dryRun true and confirmed false
/// unless given).
/// </summary>
internal sealed class WizardTools : IMcpToolGroup
{
    private readonly CodeCruiserAuthoringService _authoringService;

    public WizardTools(CodeCruiserAuthoringService authoringService) => _authoringService = authoringService;

    public IEnumerable<McpToolDefinition> GetDefinitions() =>
    [
        new("cc_add_wizard_control", "Add control bound to an entity field to a wizard page (the first step page when pageName is omitted; a named page is created when missing).", """{ "type":"object", "required":["wizardName","fieldName"], "properties": { "projectPath": {"type":"string"}, "wizardName": {"type":"string"}, "pageName": {"type":"string"}, "fieldName": {"type":"string"}, "controlType": {"type":"string"}, "isReadOnly": {"type":"boolean"}, "dryRun":{"type":"boolean"}, "confirmed":{"type":"boolean"} } }""")
    ];

    public object Invoke(string toolName, JsonElement arguments)
    {
        arguments = McpJsonArguments.EnsureObject(arguments);
        return toolName switch
        {
            "cc_add_wizard_control" => AddControl(arguments),
            _ => throw new InvalidOperationException($"Unknown wizard tool '{toolName}'.")
        };
    }

    private object AddControl(JsonElement args)
    {
        var wizardName = McpJsonToolArguments.GetRequired(args, "wizardName");
        var fieldName = McpJsonToolArguments.GetRequired(args, "fieldName");
        var pageName = McpJsonToolArguments.GetString(args, "pageName");
        var controlType = McpJsonToolArguments.GetString(args, "controlType");
        var isReadOnly = McpJsonToolArguments.GetBool(args, "isReadOnly");
        // This overload takes dryRun, confirmed and projectPath already read; dryRun is true and
        // confirmed false when the arguments leave them out.
        return _authoringService.CommitMutation(
            "cc_add_wizard_control",
            McpJsonArguments.GetBool(args, "dryRun", defaultValue: true),
            McpJsonToolArguments.GetBool(args, "confirmed"),
            McpJsonToolArguments.GetString(args, "projectPath"),
            module =>
            {
                var wizard = FindWizard(module, wizardName);
                // With pageName, AddWizardPage gets it as both arguments and, per the tool
                // description, creates the page when it is missing. Without pageName, the first
                // StepWizardPage among all pages is used, and a wizard with none fails with
                // WizardPageNotFound.
                var page = pageName != null
                    ? _authoringService.AddWizardPage(wizard, pageName, pageName)
                    : wizard.GetAllPages().OfType<StepWizardPage>().FirstOrDefault()
                      ?? throw new McpToolException("WizardPageNotFound", $"Wizard '{wizardName}' has no step page; pass pageName.", new { wizardName });
                // isReadOnly is false when absent, and a missing controlType is passed on as null.
                _authoringService.AddWizardControl(module, wizard, page, fieldName, isReadOnly, controlType);
            },
            _ => new { wizardName, fieldName });
    }

    /// <summary>
    /// Takes the first case-insensitive match among module.Wizards, failing with WizardNotFound and
    /// the name as details.
    /// </summary>
    private static Wizard FindWizard(Module module, string name) =>
        module.Wizards.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase))
        ?? throw new McpToolException("WizardNotFound", $"Wizard '{name}' was not found.", new { name });
}
