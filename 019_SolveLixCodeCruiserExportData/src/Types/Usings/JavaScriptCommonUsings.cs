/*
 * Namespace set for JavaScript output in which every category is null. If a type manager uses it,
 * each namespace it yields is discarded by GetUsings. Wrapped in ModuleFilteredCommonUsings, it
 * stays all null whatever the module contains.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Types.Usings
{
    public class JavaScriptCommonUsings : CommonUsings
    {
        public override string CommonMetadata => null;
        public override string WinClientCommonResources => null;
        public override string ServerActionServices => null;
        public override string ServerActionServiceInterfaces => null;
        public override string ClientActionServices => null;
        public override string ClientActionServiceInterfaces => null;
        public override string ServerGlobalContexts => null;
        public override string ServerGlobalContextInterfaces => null;
        public override string ClientGlobalContexts => null;
        public override string ClientGlobalContextInterfaces => null;
        public override string FileData => null;
        public override string FileLink => null;
        public override string Entities => null;
        public override string EntityKeys => null;
        public override string EnumTypes => null;
        public override string Screens => null;
        public override string CustomTypes => null;
    }
}
