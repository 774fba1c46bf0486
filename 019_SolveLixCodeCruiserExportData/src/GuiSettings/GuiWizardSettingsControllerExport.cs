/*
 * Export model for a wizard's settings controller, named after the wizard plus
 * WizardSettingsController. It maps wizard items and editor kinds to type names for generated code
 * and builds method names from item names. It also turns page controls into editor exports through
 * the wizard export context. Finally, it lists the validators an editor needs, naming each through
 * the validation context. The client inputs converter is read from the export context once, at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Validation;
using SolveLix.CodeCruiser.Export.Data.Wizards;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.GuiSettings;

[SimpleManagedCodeExportImportFormat]
public sealed class GuiWizardSettingsControllerExport : NamedTextTransformExportData
{
    readonly IWizardExportContext _context;
    readonly IValidationExportContext _validationContext;
    /// <summary>
    /// One list instance is shared by every Convert call on this controller and is handed to the
    /// wizard context's GetEditorName each time.
    /// </summary>
    readonly List<string> _editorNames;

    public GuiWizardSettingsControllerExport(
        Wizard wizard,
        IExportContext exportContext,
        IWizardExportContext context,
        IValidationExportContext validationContext)
        : base(wizard.Name + "WizardSettingsController")
    {
        _context = context;
        _validationContext = validationContext;
        Wizard = wizard;
        _editorNames = new List<string>();
        InputsConverter = exportContext.WinClientInputsConverter;
    }

    public Wizard Wizard { get; private set; }

    public IInputConverter InputsConverter { get; private set; }

    public string GetWizardItemsMethodName(string name)
    {
        return $"Get{name.ToPascalCase()}Items";
    }

    public string GetEditorsMethodName(IWizardItem page)
    {
        return $"Get{page.Name.ToPascalCase()}Editors";
    }

    /// <summary>
    /// Any WizardItemType other than Page and PageGroup throws ArgumentOutOfRangeException.
    /// </summary>
    public string GetItemType(WizardItemType type)
    {
        switch (type)
        {
            case WizardItemType.Page:
                return "WizardPage";

            case WizardItemType.PageGroup:
                return "WizardPageGroup";

            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public string GetWizardEditorPermissions(
        IExportPermissionsContainer security,
        WizardPageEditorExport item)
    {
        return null;
    }

    /// <summary>
    /// Each WizardPageEditorType maps to one editor type name; AutocompleteComboBox maps to
    /// AutocompleteWizardPageEditor. Unknown values throw ArgumentOutOfRangeException.
    /// </summary>
    public object GetEditorType(WizardPageEditorType type)
    {
        switch (type)
        {
            case WizardPageEditorType.Text:
                return "TextWizardPageEditor";

            case WizardPageEditorType.ComboBox:
                return "ComboBoxWizardPageEditor";

            case WizardPageEditorType.DateTime:
                return "DateTimeWizardPageEditor";

            case WizardPageEditorType.Numeric:
                return "NumericWizardPageEditor";

            case WizardPageEditorType.ColorPicker:
                return "ColorPickerWizardPageEditor";

            case WizardPageEditorType.CustomSingleField:
                return "CustomSingleFieldWizardPageEditor";

            case WizardPageEditorType.CustomMultiField:
                return "CustomMultiFieldWizardPageEditor";

            case WizardPageEditorType.SubEntity:
                return "SubEntityWizardPageEditor";

            case WizardPageEditorType.AutocompleteComboBox:
                return "AutocompleteWizardPageEditor";

            case WizardPageEditorType.Check:
                return "CheckWizardPageEditor";

            case WizardPageEditorType.Picture:
                return "PictureWizardPageEditor";

            case WizardPageEditorType.Unsupported:
                return "UnsupportedWizardPageEditor";

            default:
                throw new ArgumentOutOfRangeException(nameof(type));
        }
    }

    /// <summary>
    /// True when any bound member, whatever its binding type, is an entity field with validation.
    /// Members that are not EntityField count as false.
    /// </summary>
    public bool HasValidation(WizardPageEditorExport editor)
    {
        return editor.Members.Any(f => (f.Member as EntityField)?.HasValidation == true);
    }

    /// <summary>
    /// Yields registrations lazily: nothing runs until the result is enumerated, and the validation
    /// context is read at that time. Unlike HasValidation, only members bound as properties are
    /// considered.
    /// </summary>
    public IEnumerable<ValidatorRegistration> GetValidators(WizardPageEditorExport editor)
    {
        var fields = editor
            .Members
            .Where(f =>
                (f.Type == BindingMemberType.Property) &&
                (f.Member as EntityField)?.HasValidation == true)
            .Select(f => f.Member)
            .OfType<EntityField>();

        // For each field the order is Required, RegEx, Unique, so a field with all three rules
        // enabled yields three registrations in that order.
        foreach (var field in fields)
        {
            if (field.RequiredValidationRule.IsEnabled)
            {
                yield return new ValidatorRegistration(
                    _validationContext.GetName(field, ValidatorType.Required),
                    field.RequiredValidationRule,
                    ValidatorType.Required);
            }

            if (field.RegexValidationRule.IsEnabled)
            {
                yield return new ValidatorRegistration(
                    _validationContext.GetName(field, ValidatorType.RegEx),
                    field.RegexValidationRule,
                    ValidatorType.RegEx);
            }

            if (field.UniqueValidationRule.IsEnabled)
            {
                // Only the unique validator's name gets an Async suffix.
                yield return new ValidatorRegistration(
                    _validationContext.GetName(field, ValidatorType.Unique) + "Async",
                    field.UniqueValidationRule,
                    ValidatorType.Unique);
            }
        }
    }

    /// <summary>
    /// The editor name comes from the context using the page's code name, the control and the
    /// shared name list. The control set and types manager also come from the context.
    /// </summary>
    public WizardPageEditorExport Convert(WizardPage page, PropertyControl control)
    {
        return WizardPageEditorExport.Convert(
            _context.GetEditorName(page.CodeName,control, _editorNames),
            control,
            _context.ControlSet,
            _context.TypesManager);
    }
}

/// <summary>
/// Pairs a validator's generated name with its rule object, carried as ResourceKey, and its
/// validator kind.
/// </summary>
public sealed class ValidatorRegistration
{
    public ValidatorRegistration(
        string name,
        object resourceKey,
        ValidatorType type)
    {
        Name = name;
        ResourceKey = resourceKey;
        Type = type;
    }

    public string Name { get; private set; }

    public object ResourceKey { get; private set; }

    public ValidatorType Type { get; private set; }
}
