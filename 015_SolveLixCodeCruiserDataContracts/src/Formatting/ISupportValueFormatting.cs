/*
 * An object with a settable value format and a format lookup through a formatting manager.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Formatting
{
    public interface ISupportValueFormatting
    {
        IValueFormatting Formatting { get; set; }

        IValueFormatting GetFormat(IValueFormattingManager manager);
    }
}
