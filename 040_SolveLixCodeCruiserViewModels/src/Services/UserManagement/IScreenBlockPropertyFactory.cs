/*
 * Creates a GridScreenBlockProperty from an IEntity, which the parameter calls dataSource.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenBlockPropertyFactory
    {
        GridScreenBlockProperty Create(IEntity dataSource);
    }
}
