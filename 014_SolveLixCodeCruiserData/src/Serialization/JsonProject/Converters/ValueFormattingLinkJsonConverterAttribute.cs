using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
	/// <summary>
	/// The <see cref="ValueFormattingLinkJsonConverterAttribute" /> converter <see cref="System.Attribute" />.
	/// </summary>
	public sealed class ValueFormattingLinkJsonConverterAttribute
		: TreeModelItemLinkJsonConverterAttribute<ValueFormatting>
	{
	}
}
