using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
	/// <summary>
	/// The <see cref="SecurityObjectJsonConverterAttribute" /> attribute,
	/// that marks a member is decorated for a specific converter.
	/// </summary>
	public sealed class SecurityObjectJsonConverterAttribute : JsonConverterAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityObjectJsonConverterAttribute" /> class.
		/// </summary>
		public SecurityObjectJsonConverterAttribute()
			: base(typeof(SecurityObjectJsonConverter))
		{
		}
	}
}
