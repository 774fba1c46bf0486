using SolveLix.CodeCruiser.Data.Contracts.Notifiers;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

/// <summary>
/// Writes the INotifier reference as its name and reads it back by name.
/// </summary>
public sealed class NotifierLinkJsonConverterAttribute : 
    TreeModelItemLinkJsonConverterAttribute<INotifier>
{
}
