namespace SolveLix.CodeCruiser.Service.Client.ServerServices.Contexts.Server
{
    using SolveLix.CodeCruiser.Service.Client.Services.Contracts.Contexts;

    using global::BusinessFramework.Client.Connection;

    using global::BusinessFramework.Client.Contracts.Connection;


    /// <summary>
    /// Provides implementations for a server context operations.
    /// </summary>
    public sealed class ServerContext : IServerContext
    {
        /// <summary>
        /// This field stays null until either property is first read. After that it keeps the
        /// server answer for the lifetime of this instance.
        /// </summary>
        private ServerContextData _data;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerContext"/> class.
        /// </summary>
        /// <param name="clientFactory">The instance of the controller client factory implementation.</param>
        public ServerContext(IControllerClientFactory clientFactory)
        {
            this.ControllerClient = clientFactory.Create("servercontext");
        }

        private IControllerClient ControllerClient { get; set; }

        private void Init()
        {
            // Only the first read sends a request. Later reads reuse the stored data, so
            // server-side changes to the user or region are not seen.
            if(this._data == null)
            {
			    var uri = this.ControllerClient.CreateUri();
			    // A single POST to the controller root returns both ids together, so the two
			    // properties always come from the same response.
			    this._data = this.ControllerClient.HttpPost<ServerContextData>(uri.ToString());
            }
        }


        /// <summary>
        /// CurrentUserId property implementation.
        /// </summary>
        public int CurrentUserId
        {
            get
            {
                this.Init();
                return this._data.CurrentUserId;
            }
        }

        /// <summary>
        /// CurrentRegionId property implementation.
        /// </summary>
        public int CurrentRegionId
        {
            get
            {
                this.Init();
                return this._data.CurrentRegionId;
            }
        }
    }
}
