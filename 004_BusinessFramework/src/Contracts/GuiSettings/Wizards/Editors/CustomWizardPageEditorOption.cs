namespace BusinessFramework.Contracts.GuiSettings.Wizards.Editors
{
	/// <summary>
	/// One selectable value of a wizard page editor with its display name and optional colour (hex).
	/// </summary>
	public sealed class CustomWizardPageEditorOption
	{
		public string Name { get; set; }
		public object Value { get; set; }
		public string Color { get; set; }
	}
}
