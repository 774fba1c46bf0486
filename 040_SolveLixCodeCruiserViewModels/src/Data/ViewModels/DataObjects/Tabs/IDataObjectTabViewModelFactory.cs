/*
 * Factory marked for scoped dependency resolution that builds the fields, relations and database
 * script tabs for a data object. Of these, the script tab alone takes DataObjectViewModel instead
 * of IDataObjectViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IDataObjectTabViewModelFactory
    {
        FieldsDataObjectTabViewModel CreateFields(IDataObjectViewModel parent);
        RelationsDataObjectTabViewModel CreateRelations(IDataObjectViewModel parent);
        DatabaseScriptTabViewModel CreateScript(DataObjectViewModel parent);
    }
}
