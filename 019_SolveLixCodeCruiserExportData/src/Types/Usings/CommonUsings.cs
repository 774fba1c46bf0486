/*
 * Abstract set of namespace values, one per category of generated code, for concrete variants to
 * fill in. Type managers read these values when building usings. A null value means the category
 * adds no using, because GetUsings discards null and empty entries.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Types.Usings
{
    public abstract class CommonUsings : ICommonUsings
    {
        public abstract string CommonMetadata { get; }
        public abstract string WinClientCommonResources { get; }
        public abstract string ServerActionServices { get; }
        public abstract string ServerActionServiceInterfaces { get; }
        public abstract string ClientActionServices { get; }
        public abstract string ClientActionServiceInterfaces { get; }
        public abstract string ServerGlobalContexts { get; }
        public abstract string ServerGlobalContextInterfaces { get; }
        public abstract string ClientGlobalContexts { get; }
        public abstract string ClientGlobalContextInterfaces { get; }
        public abstract string FileData { get; }
        public abstract string FileLink { get; }
        public abstract string Entities { get; }
        public abstract string EntityKeys { get; }
        public abstract string EnumTypes { get; }
        public abstract string Screens { get; }
        public abstract string CustomTypes { get; }
    }
}
