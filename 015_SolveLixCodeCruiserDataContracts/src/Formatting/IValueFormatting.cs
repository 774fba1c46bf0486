/*
 * A value format in the tree with a display name, a description and the format string.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Formatting
{
    public interface IValueFormatting : ITreeItemModel
    {
        string DisplayName { get; }

        string Description { get; }

        string Format { get; }
    }
}
