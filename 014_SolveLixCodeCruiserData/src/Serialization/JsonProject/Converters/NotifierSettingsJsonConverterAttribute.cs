using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
	/// <summary>
	/// The object hierarchy <see cref="NotifierSettingsJsonConverterAttribute"/> converter.
	/// </summary>
	public sealed class NotifierSettingsJsonConverterAttribute : JsonConverterAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NotifierSettingsJsonConverterAttribute" /> class.
		/// </summary>
		public NotifierSettingsJsonConverterAttribute()
			: base(typeof(NotifierSettingsJsonConverter))
		{
		}
	}
}
