using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
	/// <summary>
	/// JSON object
	/// </summary>
	public sealed class JsonObj
	{
		/// <summary>
		/// items
		/// </summary>
		public List<IJsonItem> Items { get; } = new List<IJsonItem>();

		/// <summary>
		/// Sets a property
		/// </summary>
		public JsonObj SetProperty(string name, IJsonValue value, string description = null)
		{
			// An existing name is updated in place, keeping its position and avoiding duplicates;
			// its description is replaced, even by null.
			var currentVal = GetProperty(name);
			if (currentVal == null)
			{
				currentVal = JsonProperty.Create(name, value, description);
				Items.Add(currentVal);
			}
			else
			{
				currentVal.Value = value;
				currentVal.Description = description;
			}

			return this;
		}

		/// <summary>
		/// Gets a property
		/// </summary>
		public JsonProperty GetProperty(string name)
		{
			// Only JsonProperty items are searched, and the first exact, case-sensitive name match
			// wins.
			return Items.OfType<JsonProperty>().FirstOrDefault(x => x.Name == name);
		}
	}
}
