/*
 * Namespace set for Web API output. Values containing a {0} placeholder are returned unformatted
 * by this class. Null values mark categories with no namespace in this variant: every client-side
 * category and the WinClient resources.
 */
namespace SolveLix.CodeCruiser.Export.Data.Types.Usings
{
    public sealed class WebApiCommonUsings : CommonUsings
    {
        public override string CommonMetadata => "BusinessFramework.WebAPI.Contracts.Metadata";
        public override string WinClientCommonResources => null;
        public override string ServerActionServices => "{0}.WebAPI.ActionServices";
        public override string ServerActionServiceInterfaces => "{0}.WebAPI.Contracts.ActionServices";
        public override string ClientActionServices => null;
        public override string ClientActionServiceInterfaces => null;
        public override string ServerGlobalContexts => "{0}.WebAPI.Contexts";
        public override string ServerGlobalContextInterfaces => "{0}.WebAPI.Contracts.Contexts";
        public override string ClientGlobalContexts => null;
        public override string ClientGlobalContextInterfaces => null;
        /// <summary>
        /// File data and file link share one namespace, so the Distinct in GetUsings emits it once
        /// when both are used.
        /// </summary>
        public override string FileData => "BusinessFramework.WebAPI.Contracts.Files";
        public override string FileLink => "BusinessFramework.WebAPI.Contracts.Files";
        public override string Entities => "{0}.WebAPI.Contracts.DataObjects";
        /// <summary>
        /// Unlike Entities, the entity key, enum and screen namespaces omit the WebAPI segment.
        /// </summary>
        public override string EntityKeys => "{0}.Contracts.DataObjects";
        public override string EnumTypes => "{0}.Contracts.Enums";
        public override string Screens => "{0}.Common.Screens";
        public override string CustomTypes => "{0}.WebAPI.Contracts.Types";
    }
}
