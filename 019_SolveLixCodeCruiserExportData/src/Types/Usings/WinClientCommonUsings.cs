/*
 * Supplies the namespaces used when generating Windows client code. Most values are composite
 * format strings with a {0} placeholder. For example, string.Format applied to Entities with
 * "Shop" gives "Shop.Client.Contracts.BusinessObjects". Some pairs resolve to the same namespace:
 * ServerActionServiceInterfaces matches ClientActionServiceInterfaces, and
 * ServerGlobalContextInterfaces matches ClientGlobalContextInterfaces.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.Types.Usings
{
    /// <summary>
    /// Defines the namespaces used for Windows client code generation.
    /// </summary>
    public sealed class WinClientCommonUsings : CommonUsings
    {
        /// <summary>
        /// Like FileData and FileLink, this value has no placeholder, so formatting it leaves it
        /// unchanged and it names the same namespace for every application.
        /// </summary>
        public override string CommonMetadata => "BusinessFramework.Client.Contracts.Metadata";

        ///<inheritdoc />
		public override string WinClientCommonResources => "{0}.Common.Properties";

        ///<inheritdoc />
		public override string ServerActionServices => "{0}.Client.ServerServices.ActionServices.Server";

        ///<inheritdoc />
		public override string ServerActionServiceInterfaces => "{0}.Client.Services.Contracts.ActionServices";

        ///<inheritdoc />
		public override string ClientActionServices => "{0}.Client.ActionServices.Client";

        ///<inheritdoc />
		public override string ClientActionServiceInterfaces => "{0}.Client.Services.Contracts.ActionServices";

        ///<inheritdoc />
		public override string ServerGlobalContexts => "{0}.Client.ServerServices.Contexts.Server";

        ///<inheritdoc />
		public override string ServerGlobalContextInterfaces => "{0}.Client.Services.Contracts.Contexts";

        ///<inheritdoc />
		public override string ClientGlobalContexts => "{0}.Client.Contexts.Client";

        ///<inheritdoc />
		public override string ClientGlobalContextInterfaces => "{0}.Client.Services.Contracts.Contexts";

		///<inheritdoc />
		public override string FileData => "System.IO";

		///<inheritdoc />
		public override string FileLink => "BusinessFramework.Client.Contracts.Files";
        
        ///<inheritdoc />
		public override string Entities => "{0}.Client.Contracts.BusinessObjects";
        
        ///<inheritdoc />
		public override string EntityKeys => "{0}.Contracts.DataObjects";

		///<inheritdoc />
		public override string EnumTypes => "{0}.Contracts.Enums";

		///<inheritdoc />
		public override string Screens => "{0}.Common.Screens";

		///<inheritdoc />
		public override string CustomTypes => "{0}.Client.Contracts.Types";
    }
}
