namespace SolveLix.CodeCruiser.Services.Sql
{
    public enum DeploySqlScriptResultType
    {
        Success,
        Fail
    }

    /// <summary>
    /// Outcome of a script deployment; the error itself is written to the deployment trace.
    /// </summary>
    public sealed class DeploySqlScriptResult
    {
        public static readonly DeploySqlScriptResult Success = new DeploySqlScriptResult(DeploySqlScriptResultType.Success);

        internal static readonly DeploySqlScriptResult Fail = new DeploySqlScriptResult(DeploySqlScriptResultType.Fail);

        private DeploySqlScriptResult(DeploySqlScriptResultType type)
        {
            Type = type;
        }

        public DeploySqlScriptResultType Type { get; }
    }
}
