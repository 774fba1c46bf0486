/*
 * Creates the relations tab for a data object, reached through its IDataObjectViewModel interface.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IRelationsDataObjectTabViewModelFactory
    {
        RelationsDataObjectTabViewModel Create(IDataObjectViewModel parent);
    }
}
