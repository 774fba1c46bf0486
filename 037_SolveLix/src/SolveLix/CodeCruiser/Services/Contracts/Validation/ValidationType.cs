namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    public enum ValidationType
    {
        /// <summary>
        /// Values rise with severity from 0 to 2, so a comparison such as &gt;= Warning orders
        /// them.
        /// </summary>
        Info = 0,
        Warning = 1,
        Error = 2,
        /// <summary>
        /// Checks of no severity; they stand outside the 0 to 2 scale.
        /// </summary>
        Other = 3
    }
}
