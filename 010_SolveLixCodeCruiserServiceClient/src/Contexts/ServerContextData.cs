
/*
 * Holds the same two ids as IServerContext, but with public setters, and it does not implement
 * that interface.
 */
namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.Contexts
{
    public sealed class ServerContextData
    {
        #region Properties

        public int CurrentUserId
        {
            get;
            set;
        }

        public int CurrentRegionId
        {
            get;
            set;
        }

        #endregion
    }
}
