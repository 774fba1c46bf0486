/*
 * Creates a database script tab for a parent DataObjectViewModel, not the IDataObjectViewModel
 * interface that the fields and relations tab factories accept.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IDatabaseScriptTabViewModelFactory
    {
        DatabaseScriptTabViewModel Create(DataObjectViewModel parent);
    }
}
