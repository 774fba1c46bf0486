namespace SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server.CodeBehind
{
    using System.Net.Http;

    using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
    using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;

    using global::BusinessFramework.Client.Connection;
    using global::BusinessFramework.Contracts.Actions;

    using global::BusinessFramework.Client.Contracts.Connection;

    /// <summary>
    /// CodeBehindBuildTaskActionService defines CodeBehind services. Use this class to enhance the service behavior
    /// </summary>
    public abstract class CodeBehindBuildTaskActionService : IBuildTaskActionService
    {
        /// <summary>
        /// Non-default constructor for CodeBehindBuildTaskActionService.
        /// </summary>
        /// <param name="clientFactory">The instance of the controller client factory implementation.</param>
        protected CodeBehindBuildTaskActionService(IControllerClientFactory clientFactory)
        {
            // Every request of this service is built under the "buildtaskactionservice" controller
            // name. Action paths below are added to it, so renaming it on the server breaks all of
            // them.
            this.ControllerClient = clientFactory.Create("buildtaskactionservice");
        }

        /// <summary>
        /// Gets the controller client instance.
        /// </summary>
        protected IControllerClient ControllerClient { get; private set; }

        /// <summary>
        /// Action implementation for Server API controller [buildtaskactionservice]
        /// </summary>
        /// <param name="projectId">Id of action parameter of type System.Int32</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult<bool> Build(int projectId)
        {
			// The action path is "build", with no query parameters.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("build");
			
            var requestUri = uri.ToString();
            // The project id goes in the request body rather than in the query string, unlike the
            // id-based actions of the tariff service.
            var requestObject = projectId.ToContent();
            // The server answer is read as ActionResult<bool>, so the server must return a payload
            // of that shape.
            return this.ControllerClient.HttpPost<ActionResult<bool>>(requestUri, requestObject);
        }

        /// <summary>
        /// Indicates whether the associated Build action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool BuildCanExecute()
        {
            // There is no client-side check, so the action is always offered. Any refusal can only
            // come back in the server result.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated Build action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string BuildGetConfirmMessage()
        {
            // Confirmation text comes from the resource file, so wording changes belong there, not
            // here.
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.BuildTaskActionService_Build_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated Build action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string BuildGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.BuildTaskActionService_Build_WaitMessage;
        }

        /// <summary>
        /// Action implementation for Server API controller [buildtaskactionservice]
        /// </summary>
        /// <param name="buildTask">Id of action parameter of type BuildTask</param>
        /// <returns>Server result of type ActionResult</returns>
        public virtual ActionResult<System.Collections.Generic.ICollection<UserTariffFeatureQuery>> ValidateBuildTask(BuildTask buildTask)
        {
			// The path "validatebuildtask" is separate from "build". Validation does not start a
			// build by itself.
			var uri = this.ControllerClient.CreateUri()
				  .AddPart("validatebuildtask");
			
            var requestUri = uri.ToString();
            // The whole BuildTask object is serialized into the body, so every field it carries is
            // sent to the server.
            var requestObject = buildTask.ToContent();
            // The result holds a collection of UserTariffFeatureQuery items returned by the server
            // for this task.
            return this.ControllerClient.HttpPost<ActionResult<System.Collections.Generic.ICollection<UserTariffFeatureQuery>>>(requestUri, requestObject);
        }

        /// <summary>
        /// Indicates whether the associated ValidateBuildTask action execution is allowed or not.
        /// </summary>
        /// <returns>True if the action is allowed otherwise False.</returns>
        public virtual bool ValidateBuildTaskCanExecute()
        {
            // There is no client-side check, so validation is always offered.
            return true;
        }

        /// <summary>
        /// Retrieves the confirm message of the associated ValidateBuildTask action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string ValidateBuildTaskGetConfirmMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.BuildTaskActionService_ValidateBuildTask_ConfirmationMessage;
        }

        /// <summary>
        /// Retrieves the wait message of the associated ValidateBuildTask action.
        /// </summary>
        /// <returns>Retrieved message as string.</returns>
        public virtual string ValidateBuildTaskGetWaitMessage()
        {
            return global::SolveLix.CodeCruiser.Service.Client.ServerServices.Properties.ActionServiceResources.BuildTaskActionService_ValidateBuildTask_WaitMessage;
        }

    }
}
