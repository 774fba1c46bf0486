namespace BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks
{
	/// <summary>
	/// What a data block shows; Type tells the content class.
	/// </summary>
	public abstract class DataBlockContent
	{
		public abstract DataBlockContentType Type { get; }
	}

	public sealed class GridDataBlockContent : DataBlockContent
	{
		public override DataBlockContentType Type => DataBlockContentType.Grid;
	}

	public sealed class DetailsDataBlockContent : DataBlockContent
	{
		public override DataBlockContentType Type => DataBlockContentType.Details;
	}
}
