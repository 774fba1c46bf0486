namespace SolveLix.ViewModels.Common
{
    /// <summary>
    /// The data types context in which the properties of a value are described.
    /// </summary>
    public interface IValueViewModelDataTypeContext
    {
    }
}
