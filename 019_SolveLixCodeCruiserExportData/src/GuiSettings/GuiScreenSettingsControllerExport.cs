/*
 * Export model for one screen's settings controller, named after the screen plus
 * SettingsController, supplying helpers for generated code. Create collects the screen's
 * get-actions methods through GuiWorkActionExportFactory. The other methods turn screen items into
 * method and type names and forward format lookups to the shared format service. They also build
 * C# initializer source for enum-backed properties, rendering each enum value as a typed literal
 * and each text as an escaped string literal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Formatting;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.GuiSettings;

[SimpleManagedCodeExportImportFormat]
public sealed class GuiScreenSettingsControllerExport : NamedTextTransformExportData
{
    /// <summary>
    /// Written as the Key of every CustomFieldViewer initializer that TryGenerateEnumViewer emits.
    /// </summary>
    public const string EnumViewerKey = "enum";

    readonly ValueFormattingServiceExport _formatService;

    public static GuiScreenSettingsControllerExport Create(
        Screen screen,
        IGuiWorkActionExportContext context,
        ValueFormattingServiceExport formatService)
    {
        var methods = GuiWorkActionExportFactory.CreateGetMethods(screen, context);
        return new GuiScreenSettingsControllerExport(screen, methods, formatService);
    }

    GuiScreenSettingsControllerExport(
        Screen screen,
        IReadOnlyCollection<GetActionsGuiSettingsMethodExport> methods,
        ValueFormattingServiceExport formatService)
        : base(screen.Name + "SettingsController")
    {
        _formatService = formatService;
        Screen = screen;

        GetActionsMethods = methods;
    }

    public Screen Screen { get; private set; }

    public IReadOnlyCollection<GetActionsGuiSettingsMethodExport> GetActionsMethods { get; private set; }

    /// <summary>
    /// Places the item name, passed through ToPascalCase, between Get and Content; only the name is
    /// used.
    /// </summary>
    public string GetDataBlockMethodName(ScreenItem item)
    {
        return "Get" + item.Name.ToPascalCase() + "Content";
    }

    public string GetChildrenMethodName(string name)
    {
        return "Get" + name.ToPascalCase() + "Children";
    }

    /// <summary>
    /// Maps each supported item kind to its type name in generated code. Any other value throws
    /// ArgumentOutOfRangeException, so a new ScreenItemType needs a case here.
    /// </summary>
    public string GetItemType(ScreenItemType type)
    {
        switch (type)
        {
            case ScreenItemType.TabLayout:
                return "TabLayout";

            case ScreenItemType.Tab:
                return "Tab";

            case ScreenItemType.BlockRegion:
                return "DataBlock";

            case ScreenItemType.SplitContainer:
                return "SplitContainer";

            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    /// <summary>
    /// Follows ValueFormattingServiceExport.GetFormatKey: null when the property has no format, and
    /// an exception when its format is missing from the service's list.
    /// </summary>
    public int? GetFormatKey(ScreenBlockProperty property)
    {
        return _formatService.GetFormatKey(property);
    }

    /// <summary>
    /// If the screen-block property targets an enum entity
    /// property, emit a <c>CustomFieldViewer</c> initializer whose
    /// <c>Options</c> enumeration the resolved enum's values with
    /// their localized descriptions, preserving the stored value's own CLR
    /// type. Returns null when the property is not enum-backed or the enum
    /// definition cannot be resolved from the manager.
    /// </summary>
    public string TryGenerateEnumViewer(ScreenBlockProperty property, IExportDataTypeManager typesManager)
    {
        // Null-conditional access lets a null property or types manager reach ResolveEnumType,
        // which returns null for them.
        var enumType = ResolveEnumType(property?.EntityProperty, typesManager?.Manager);

        // An enum with no values yields no viewer rather than an empty Options array.
        if (enumType == null || enumType.Values.Count == 0)
            return null;

        var options = new StringBuilder();

        options.AppendLine("new CustomViewerOption[]");
        options.AppendLine("            {");

        foreach (var member in enumType.Values)
        {
            // Blank or whitespace-only descriptions fall back to the member name, so every option
            // gets display text.
            var description = string.IsNullOrWhiteSpace(member.Description)
                ? member.Name
                : member.Description;

            var storageValue = ResolveMemberStorageValue(member);

            options.Append("                new CustomViewerOption { Name = ");
            options.Append(ToClrStringLiteral(description));
            options.Append(", Value = ");
            // The value keeps its CLR type in the literal: a long 5 becomes 5L, and a byte 3
            // becomes (byte)3.
            options.Append(FormatStorageLiteral(storageValue));

            var color = ToHexColor(member.Color);

            // Color is emitted only when the member's color is exactly three bytes.
            if (color != null)
            {
                options.Append(", Color = ");
                options.Append(ToClrStringLiteral(color));
            }

            options.AppendLine(" },");
        }

        options.Append("            }");

        // Line breaks are hard-coded as \r\n and indentation as spaces, matching the option lines
        // built above.
        return "new CustomFieldViewer\r\n            {\r\n                Key = \"" + EnumViewerKey + "\",\r\n                Options = " + options + "\r\n            }";
    }

    /// <summary>
    /// Gets the member's data type key, then rejects an empty Guid and non-enum types. It casts the
    /// enum data type to reach its enum definition. Every rejection returns null.
    /// </summary>
    static SolveLix.CodeCruiser.Data.Contracts.Types.IEnumType ResolveEnumType(
        SolveLix.DatatypeSystem.Contracts.ITypedMember field,
        IDataTypeManager typesManager)
    {
        if (field == null || typesManager == null)
            return null;

        var dataTypeKey = field.GetDataType(typesManager);

        if (dataTypeKey.Guid == Guid.Empty)
            return null;

        var type = typesManager.GetDataType(dataTypeKey.Guid);

        if (!type.IsEnum())
            return null;

        return ((SolveLix.CodeCruiser.Data.Contracts.Types.EnumDataType)type).Enum;
    }

    /// <summary>
    /// Only a constant input value gives a storage value. Any other kind, or a null member, gives
    /// null, which FormatStorageLiteral writes as the literal null.
    /// </summary>
    static object ResolveMemberStorageValue(SolveLix.CodeCruiser.Data.Contracts.Types.IEnumTypeValue member)
    {
        if (member?.Value is ConstantInputValue constantValue)
            return constantValue.Value;

        return null;
    }

    /// <summary>
    /// Each boxed value matches exactly one type pattern. Small integer types get a cast, and types
    /// with a literal suffix get the suffix. Int needs neither because it is the default integer
    /// literal type. Unlisted types become an invariant-culture string literal. Invariant culture
    /// keeps dots as decimal points, so double 1.5 becomes 1.5D.
    /// </summary>
    static string FormatStorageLiteral(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case bool b:
                return b ? "true" : "false";
            case byte _:
                return "(byte)" + Convert.ToString(value, CultureInfo.InvariantCulture);
            case sbyte _:
                return "(sbyte)" + Convert.ToString(value, CultureInfo.InvariantCulture);
            case short _:
                return "(short)" + Convert.ToString(value, CultureInfo.InvariantCulture);
            case ushort _:
                return "(ushort)" + Convert.ToString(value, CultureInfo.InvariantCulture);
            case uint _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "U";
            case long _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "L";
            case ulong _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "UL";
            case int _:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            case float _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "F";
            case double _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "D";
            case decimal _:
                return Convert.ToString(value, CultureInfo.InvariantCulture) + "M";
            case string s:
                return ToClrStringLiteral(s);
            default:
                return ToClrStringLiteral(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Three bytes become upper-case hex pairs: {255, 0, 16} gives #FF0010. Null or any other
    /// length gives null.
    /// </summary>
    static string ToHexColor(byte[] color)
    {
        if (color == null || color.Length != 3)
            return null;

        return $"#{color[0]:X2}{color[1]:X2}{color[2]:X2}";
    }

    /// <summary>
    /// Wraps the escaped text in double quotes, so a"b becomes "a\"b". A null value gives the bare
    /// keyword null instead.
    /// </summary>
    static string ToClrStringLiteral(string value)
    {
        if (value == null)
            return "null";

        // Backslashes must be escaped before quotes, or the backslash added for each quote would
        // itself be doubled. Line breaks and tabs are escaped; other control characters pass
        // through unescaped.
        return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"")
            .Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t")
            .Replace("\u0085", "\\u0085").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029") + "\"";
    }
}
