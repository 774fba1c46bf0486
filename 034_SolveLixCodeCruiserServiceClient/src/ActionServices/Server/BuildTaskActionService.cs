namespace SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server
{
    using SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server.CodeBehind;

    using global::BusinessFramework.Client.Connection;
    using global::BusinessFramework.Client.Contracts.Connection;

    /// <summary>
    /// BuildTaskActionService provide access to services.
    /// </summary>
    public sealed class BuildTaskActionService : CodeBehindBuildTaskActionService
    {
        /// <summary>
        /// Non-default constructor for BuildTaskActionService.
        /// </summary>
        /// <param name="clientFactory">The instance of the controller client factory implementation.</param>
        public BuildTaskActionService(IControllerClientFactory clientFactory)
            : base(clientFactory)
        {
        }
    }
}
