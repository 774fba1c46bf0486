namespace SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server
{
    using SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server.CodeBehind;

    using global::BusinessFramework.Client.Connection;
    using global::BusinessFramework.Client.Contracts.Connection;

    /// <summary>
    /// TariffActionService provide access to services.
    /// </summary>
    public sealed class TariffActionService : CodeBehindTariffActionService
    {
        /// <summary>
        /// Non-default constructor for TariffActionService.
        /// </summary>
        /// <param name="clientFactory">The instance of the controller client factory implementation.</param>
        public TariffActionService(IControllerClientFactory clientFactory)
            : base(clientFactory)
        {
        }
    }
}
