/*
 * Exposes the current user and region ids as read-only ints, with no setters.
 */
namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.Contexts
{
    public interface IServerContext
    {
        #region Properties

        int CurrentUserId
        {
            get;
        }

        int CurrentRegionId
        {
            get;
        }

        #endregion
    }
}
