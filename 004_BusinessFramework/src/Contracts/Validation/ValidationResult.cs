namespace BusinessFramework.Contracts.Validation
{
    /// <summary>
    /// One validation message of the server, for the property named by Key.
    /// </summary>
    public sealed class ValidationResult
    {
        public string Key { get; set; }
        public string Message { get; set; }
    }
}
