namespace SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server.CodeBehind
{
    using System.Net.Http;

    using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;

    using global::BusinessFramework.Client.Connection;
    using global::BusinessFramework.Contracts.Actions;

    using global::BusinessFramework.Client.Contracts.Connection;

    /// <summary>
    /// CodeBehindTariffActionService defines CodeBehind services. Use this class to enhance the service behavior
    /// </summary>
    public abstract class CodeBehindTariffActionService : ITariffActionService
    {
        /// <summary>
        /// Non-default constructor for CodeBehindTariffActionService.
        /// </summary>
        /// <param name="clientFactory">The instance of the controller client factory implementation.</param>
        protected CodeBehindTariffActionService(IControllerClientFactory clientFactory)
        {
            // All plan actions share the "tariffactionservice" controller. Each method below only
            // appends its own path segment and query parameter.
            this.ControllerClient = clientFactory.Create("tariffactionservice");
        }

        /// <summary>
        /// Gets the controller client instance.
        /// </summary>
        protected IControllerClient ControllerClient { get; private set; }

        /// <summary>
        /// Action implementation for Server API controller [tariffactionservice]
        /// </summary>
        /// <param name="userTariffId">Id of action parameter of type System.Int32</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult Cancel(int userTariffId)
        {
			// The id is sent as a query parameter named "userTariffId". That name must match the
			// server action's parameter name, or the server will not bind it.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("cancel")
				  .AddParameter("userTariffId", userTariffId);
			
            var requestUri = uri.ToString();
            // The POST carries no body because all input is in the query string. The result is a
            // plain ActionResult with no payload.
            return this.ControllerClient.HttpPost<ActionResult>(requestUri);
        }

        /// <summary>
        /// Indicates whether the associated Cancel action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool CancelCanExecute()
        {
            // There is no client-side check, so cancelling is always offered. Whether the plan can
            // really be cancelled is decided by the server.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated Cancel action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string CancelGetConfirmMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_Cancel_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated Cancel action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string CancelGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_Cancel_WaitMessage;
        }

        /// <summary>
        /// Action implementation for Server API controller [tariffactionservice]
        /// </summary>
        /// <param name="userTariffId">Id of action parameter of type System.Int32</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult Pay(int userTariffId)
        {
			// "pay" and "payadmin" are distinct endpoints that take the same "userTariffId" query
			// parameter. Callers pick the endpoint by calling Pay or PayAdmin.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("pay")
				  .AddParameter("userTariffId", userTariffId);
			
            var requestUri = uri.ToString();
            // Only the ActionResult comes back, so callers learn the outcome from it and not from
            // a returned object.
            return this.ControllerClient.HttpPost<ActionResult>(requestUri);
        }

        /// <summary>
        /// Indicates whether the associated Pay action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool PayCanExecute()
        {
            // There is no client-side check, so paying is always offered.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated Pay action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string PayGetConfirmMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_Pay_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated Pay action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string PayGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_Pay_WaitMessage;
        }

        /// <summary>
        /// Action implementation for Server API controller [tariffactionservice]
        /// </summary>
        /// <param name="userTariffId">Id of action parameter of type System.Int32</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult PayAdmin(int userTariffId)
        {
			// This is the "payadmin" path. Apart from the path it is built exactly like Pay, so
			// any difference in effect lies on the server.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("payadmin")
				  .AddParameter("userTariffId", userTariffId);
			
            var requestUri = uri.ToString();
            return this.ControllerClient.HttpPost<ActionResult>(requestUri);
        }

        /// <summary>
        /// Indicates whether the associated PayAdmin action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool PayAdminCanExecute()
        {
            // There is no client-side check, so this action is always offered here too.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated PayAdmin action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string PayAdminGetConfirmMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_PayAdmin_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated PayAdmin action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string PayAdminGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_PayAdmin_WaitMessage;
        }

        /// <summary>
        /// Action implementation for Server API controller [tariffactionservice]
        /// </summary>
        /// <param name="tariffId">Id of action parameter of type System.Int32</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult DuplicateTariff(int tariffId)
        {
			// This action takes "tariffId", a plan id, not the "userTariffId" used by Cancel, Pay
			// and PayAdmin. Passing a user plan id here would address a different record.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("duplicatetariff")
				  .AddParameter("tariffId", tariffId);
			
            var requestUri = uri.ToString();
            // The copy is made on the server. The answer is only an ActionResult, so callers must
            // reload lists to see the new plan.
            return this.ControllerClient.HttpPost<ActionResult>(requestUri);
        }

        /// <summary>
        /// Indicates whether the associated DuplicateTariff action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool DuplicateTariffCanExecute()
        {
            // There is no client-side check, so copying is always offered.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated DuplicateTariff action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string DuplicateTariffGetConfirmMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_DuplicateTariff_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated DuplicateTariff action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string DuplicateTariffGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.TariffActionService_DuplicateTariff_WaitMessage;
        }

    }
}
