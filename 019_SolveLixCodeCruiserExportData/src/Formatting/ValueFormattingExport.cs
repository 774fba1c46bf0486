/*
 * Pairs value formats with integer keys so that exported code can refer to a format by number.
 * ValueFormattingServiceExport holds the keyed list. Given an item, it asks the formats manager
 * for the item's format and returns the key of the matching entry.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Formatting;

public class ValueFormattingExport
{
    public ValueFormattingExport(int key, ValueFormatting format)
    {
        Key = key;
        Format = format;
    }

    public int Key { get; private set; }

    public ValueFormatting Format { get; private set; }
}

[SimpleManagedCodeExportImportFormat]
public sealed class ValueFormattingServiceExport : NamedTextTransformExportData
{
    private readonly IValueFormattingManager _formatsManager;

    public ValueFormattingServiceExport(
        IValueFormattingManager formatsManager,
        IReadOnlyCollection<ValueFormattingExport> formats)
        : base("ValueFormattingService")
    {
        _formatsManager = formatsManager;

        Formats = formats;
    }

    public IReadOnlyCollection<ValueFormattingExport> Formats
    {
        get;
        private set;
    }

    public int? GetFormatKey(ISupportValueFormatting item)
    {
        var format = item.GetFormat(_formatsManager);

        if (format != null)
        {
            // A format that is not in Formats makes First throw InvalidOperationException. Every
            // format an item can resolve to must therefore be in the list given to the
            // constructor.
            return Formats.First(f => f.Format == format).Key;
        }

        return null;
    }
}
