namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    /// <summary>
    /// A JSON value; Value holds the plain CLR value (string, number, bool or JsonObj).
    /// </summary>
    public interface IJsonValue
    {
        object Value { get; }
    }
}
