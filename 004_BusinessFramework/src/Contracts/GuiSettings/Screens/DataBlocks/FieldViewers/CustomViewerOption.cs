namespace BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers
{
	/// <summary>
	/// One stored value of a field with its display name and optional colour (hex).
	/// </summary>
	public sealed class CustomViewerOption
	{
		public string Name { get; set; }
		public object Value { get; set; }
		public string Color { get; set; }
	}
}
