/*
 * A single entry point for building the tabs of a data object, placed behind
 * IDataObjectTabViewModelFactory. It keeps the three injected tab factories and holds no other
 * state. Each Create method passes the parent view model to the matching factory and returns its
 * result unchanged. The script tab asks for the concrete DataObjectViewModel rather than the
 * interface, because DatabaseScriptTabViewModel's constructor takes that type.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    using Common;
    using Contracts.Database;
    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
    using SolveLix.CodeCruiser.Data.Contracts.Security;
    using SolveLix.CodeCruiser.Data.Contracts.Solution;
    using SolveLix.CodeCruiser.ViewModels.Common;
    using SolveLix.CodeCruiser.ViewModels.Contracts;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
    using SolveLix.CodeCruiser.ViewModels.Properties;
    using SolveLix.Common;
    using SolveLix.Common.Data;
    using SolveLix.Common.Resources;
    using SolveLix.DatatypeSystem.Contracts;
    using SolveLix.Database.Contracts;
    using SolveLix.Database.Contracts.Objects;
    using SolveLix.Services.Contracts.Commands;
    using SolveLix.Services.Contracts.Windows;
    using SolveLix.ViewModels;
    using SolveLix.ViewModels.TreeView;

    internal sealed class DataObjectTabViewModelFactory : IDataObjectTabViewModelFactory
    {
        /// <summary>
        /// These references are set once in the constructor and are only read afterwards.
        /// </summary>
        IFieldsDataObjectTabViewModelFactory fieldsFactory;
        IRelationsDataObjectTabViewModelFactory relationsFactory;
        IDatabaseScriptTabViewModelFactory scriptFactory;

        public DataObjectTabViewModelFactory(IFieldsDataObjectTabViewModelFactory fieldsDataObjectTabViewModelFactory,
                                             IRelationsDataObjectTabViewModelFactory relationsDataObjectTabViewModelFactory,
                                             IDatabaseScriptTabViewModelFactory databaseScriptTabViewModelFactory)
        {
            fieldsFactory = fieldsDataObjectTabViewModelFactory;
            relationsFactory = relationsDataObjectTabViewModelFactory;
            scriptFactory = databaseScriptTabViewModelFactory;
        }

        /// <summary>
        /// The fields and relations tabs accept any IDataObjectViewModel, since their constructors
        /// only need the interface.
        /// </summary>
        public FieldsDataObjectTabViewModel CreateFields(IDataObjectViewModel parent) => fieldsFactory.Create(parent);

        public RelationsDataObjectTabViewModel CreateRelations(IDataObjectViewModel parent) => relationsFactory.Create(parent);

        /// <summary>
        /// Needs the concrete DataObjectViewModel, because the script tab reads its
        /// Model.DatabaseMapping and its Root.
        /// </summary>
        public DatabaseScriptTabViewModel CreateScript(DataObjectViewModel parent) => scriptFactory.Create(parent);
    }
}
