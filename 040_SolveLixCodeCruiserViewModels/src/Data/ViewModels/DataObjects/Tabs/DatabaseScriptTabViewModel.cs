/*
 * A tab that shows the database script for one data object. The constructor picks, once, the
 * tree-to-database converter for the platform of the parent's database mapping. Script is built
 * fresh on each read: the converter turns the parent model into a schema, and the script switcher
 * renders it using the default connection settings of the solution's module. SyntaxHighlighting is
 * looked up on each read from the view model switcher for the same platform. Init ignores its
 * argument and only raises change notifications, so a bound view reads both values again.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.Database.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class DatabaseScriptTabViewModel : NotifyObject, IDataSelectionViewModel
    {
        public DatabaseScriptTabViewModel(DataObjectViewModel parent,
                                          IDatabaseScriptSwitcher databaseScriptSwitcher,
                                          IDatabaseViewModelSwitcher databaseViewModelSwitcher,
                                          IDatabaseSwitcher<ITreeModelToDatabaseItemConverter> treeModelToDatabaseItemConverterSwitcher)
        {
            Parent                                   = parent;
            DatabaseScriptSwitcher           = databaseScriptSwitcher;
            DatabaseViewModelSwitcher           = databaseViewModelSwitcher;
            TreeModelToDatabaseItemConverterSwitcher = treeModelToDatabaseItemConverterSwitcher;
            // This converter is fixed for the life of the tab. SyntaxHighlighting, by contrast,
            // reads the platform again on each access.
            TreeModelToDatabaseItemConverter         = TreeModelToDatabaseItemConverterSwitcher.Get(Parent.Model.DatabaseMapping.Platform);
        }

        private IDatabaseScriptSwitcher                              DatabaseScriptSwitcher           {
                                                                                                                           get;
                                                                                                                           set;
                                                                                                                       }

        private IDatabaseViewModelSwitcher                           DatabaseViewModelSwitcher           {
                                                                                                    get;
                                                                                                    set;
                                                                                                }

        private IDatabaseSwitcher<ITreeModelToDatabaseItemConverter> TreeModelToDatabaseItemConverterSwitcher {
                                                                                                                    get;
                                                                                                                    set;
                                                                                                                }

        private ITreeModelToDatabaseItemConverter                    TreeModelToDatabaseItemConverter {
                                                                                                    get;
                                                                                                    set;
                                                                                                }

        private DataObjectViewModel                                  Parent                 {
                                                                                                    get;
                                                                                                    set;
                                                                                                }

        /// <summary>
        /// Nothing is cached, so each read converts and generates the script again. The cast throws
        /// InvalidCastException if the parent's Root is not a SolutionMapViewModel.
        /// </summary>
        public string                                                Script               => DatabaseScriptSwitcher.Generate(TreeModelToDatabaseItemConverter.ConvertToSchema(Parent.Model), ((SolutionMapViewModel)Parent.Root).Solution.Module.DefaultConnection.Settings);

        /// <summary>
        /// The selection is always the owning data object, whatever Init receives.
        /// </summary>
        public ITreeItemViewModel                                    SelectedItem           => Parent;
        public string                                                SyntaxHighlighting     => DatabaseViewModelSwitcher.Get(Parent.Model.DatabaseMapping.Platform).SyntaxHighlighting;

        /// <summary>
        /// Raising both names together makes the view fetch a freshly generated script and its
        /// matching highlighting.
        /// </summary>
        public void                                                  Init(ITreeItemViewModel selectedItem)              => OnPropertiesChanged(nameof(Script), nameof(SyntaxHighlighting));
    }
    }
