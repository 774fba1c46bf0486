namespace SolveLix.CodeCruiser.Data.DataObjects
{
    /// <summary>
    /// Kind of a data object property.
    /// </summary>
    public enum DataObjectPropertyType
    {
        Plain = 0,
        NavToParent,
        NavToChild,
        External
    }
}
