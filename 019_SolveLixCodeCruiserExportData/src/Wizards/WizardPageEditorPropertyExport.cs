/*
 * One named editor property whose value is written either through the input converter as a CLR
 * constant or, when not raw, as preformatted text.
 */
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;


namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public class WizardPageEditorPropertyExport
	{
		public WizardPageEditorPropertyExport(string name, object value, bool raw = true)
		{
			Name = name;
			Value = value;
			Raw = raw;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }

		public bool Raw { get; set; }

		/// <summary>
		/// A null raw value is converted as type object. A non-raw value must be a string or null,
		/// or the cast fails.
		/// </summary>
		public string GetValue(IInputConverter converter)
		{
			if (Raw)
				return converter.GetClrConstant(Value == null ? typeof(object) : Value.GetType(), Value);

			return (string)Value;
		}
   }
}
