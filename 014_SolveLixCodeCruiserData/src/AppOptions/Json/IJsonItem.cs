namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    /// <summary>
    /// One entry of a JSON object: a property or a comment.
    /// </summary>
    public interface IJsonItem
    {
    }
}
