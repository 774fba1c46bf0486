/*
 * Dialog content that lets the user pick data query result fields by browsing the query's primary
 * data object and the objects reachable through its navigation properties. Setting DataQuery
 * copies the query's path properties into ResultFields and selects the root node. Each
 * DataObjectNode builds PropertyViewModel rows for plain properties and child nodes for navigation
 * properties only when they are first read. Checking a row adds or removes a
 * PathDataQueryProperty, built from the row's path, in the shared ResultFields list, and then
 * tells its node to re-notify its tri-state Checked. In selected mode checks are hidden and OK
 * needs a SelectedField.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common.Resources;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using PropertyResources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class DataSourcePropertySelectorDialogViewModel : StandardDialogContentViewModel
    {
        #region Constructors

        public DataSourcePropertySelectorDialogViewModel(DataQuery dataSource, ITreeItemViewModelResolver viewModelResolver, IDialogCommands commands, ICommandFactory commandFactory, bool selectedMode = false) : base(commands, DialogButtons.Ok | DialogButtons.Cancel)
        {
            // The resolver and command factory are assigned before DataQuery because the DataQuery
            // setter reads Nodes, which needs both to build the root node.
            ViewModelResolver = viewModelResolver;
            CommandFactory = commandFactory;
            DataQuery = dataSource;
            SelectedMode = selectedMode;
        }

        #endregion

        #region Properties

        private ITreeItemViewModelResolver ViewModelResolver { get; set; }
        private ICommandFactory CommandFactory { get; set; }

        private DataQuery _dataQuery;

        public DataQuery DataQuery
        {
            get => _dataQuery;
            private set
            {
                _dataQuery = value; OnPropertyChanged();
                // ResultFields is a new list of the query's path properties that point at a data
                // object property. Checkbox changes edit this list, not DataQuery.Properties. A
                // null query leaves ResultFields null.
                ResultFields = _dataQuery?.Properties.OfType<PathDataQueryProperty>().Where(p => p.DataObjectProperty != null).ToList();

                // Nodes creates a new root node on each access, so SelectedNode keeps the instance
                // made here along with the children it builds lazily.
                SelectedNode = Nodes.FirstOrDefault();
            }
        }

        public bool SelectedMode { get; set; }
        /// <summary>
        /// Checkboxes are shown only when the dialog is not in single-selection mode.
        /// </summary>
        public bool ShowChecks => !SelectedMode;

        private PropertyViewModel _selectedField;
        public PropertyViewModel SelectedField
        {
            get => _selectedField;
            set { _selectedField = value; OnPropertyChanged(); }
        }

        public List<PathDataQueryProperty> ResultFields { get; private set; }

        /// <summary>
        /// Always a one-element list holding a node for the primary entity, which is resolved by
        /// its tree key and cast to IDataObjectViewModel.
        /// </summary>
        public IList<DataObjectNode> Nodes => new[]
        {
            new DataObjectNode(CommandFactory, this, (IDataObjectViewModel)ViewModelResolver.Resolve(DataQuery.PrimaryEntity.TreeKey))
        };

        private DataObjectNode _selectedNode;
        public DataObjectNode SelectedNode
        {
            get => _selectedNode;
            set { _selectedNode = value; OnPropertyChanged(); }
        }

        #endregion

        #region Methods

        public override bool CanPress(IDialogCommand command)
        {
            // In check mode OK stays enabled; in selected mode it needs a SelectedField. Any other
            // command follows the base rules.
            if (command.Result == DialogResult.Ok)
            {
                return (!SelectedMode || SelectedField != null);
            }
            return base.CanPress(command);
        }

        #endregion

        #region Nested Classes

        public sealed class PropertyViewModel : NotifyObject
        {
            #region Constructors

            public PropertyViewModel(DataSourcePropertySelectorDialogViewModel parentModel, DataObjectNode parentNode, IPlainDataObjectPropertyViewModel property)
            {
                _parentModel = parentModel ?? throw new ArgumentNullException(nameof(parentModel));
                _parentNode = parentNode ?? throw new ArgumentNullException(nameof(parentNode));
                Property = property ?? throw new ArgumentNullException(nameof(property));
                DataObjectPropertyPath path = GetPath();
                // The initial check state is whether ResultFields already holds an entry whose
                // Path equals this property's path, so the parent's ResultFields must be set
                // before rows are built.
                _checked = _parentModel.ResultFields.Any(p => p.Path.Equals(path));
            }

            /// <summary>
            /// Combines the plain property's model with the chain of navigation properties from the
            /// root node down to the owning node. A property on the root node gets an empty chain.
            /// </summary>
            internal DataObjectPropertyPath GetPath()
            {
                var plainProperty = Property.Model;
                INavigationDataObjectProperty[] parentPropertyViewModel = _parentNode.GetPath().ToArray();
                return new DataObjectPropertyPath(plainProperty, parentPropertyViewModel);
            }

            #endregion

            #region Properties

            private readonly DataSourcePropertySelectorDialogViewModel _parentModel;
            private readonly DataObjectNode _parentNode;


            private bool _checked;

            public bool Checked
            {
                get => _checked;
                set
                {
                    // Skipping unchanged values keeps ResultFields free of duplicate adds and
                    // needless removals, which matters when a node sets every child at once.
                    if (_checked == value)
                    {
                        return;
                    }
                    _checked = value; OnPropertyChanged();

                    // A fresh PathDataQueryProperty is built in both branches. Removal relies on
                    // its Equals to match entries already in the list, including those copied from
                    // the query.
                    var theProperty = new PathDataQueryProperty(GetPath());

                    if (value)
                    {
                        _parentModel.ResultFields.Add(theProperty);
                    }
                    else
                    {
                        _parentModel.ResultFields.RemoveAll(p => p.Equals(theProperty));
                    }

                    // The node's tri-state Checked is computed rather than stored, so it must be
                    // re-notified after each child change.
                    _parentNode.RefreshCheckedFlag();

                }
            }

            public IPlainDataObjectPropertyViewModel Property { get; set; }

            public DataTypeDescriptor DataTypeDescriptor => Property.Properties.DataTypeDescriptor;

            #endregion
        }

        public sealed class DataObjectNode : NotifyObject
        {
            #region Constructors

            public DataObjectNode(ICommandFactory commandsFactory, DataSourcePropertySelectorDialogViewModel parentModel, IDataObjectViewModel dataObject, DataObjectNode parent = null, INavigationDataObjectPropertyViewModel relationProperty = null)
            {
                DataObject = dataObject ?? throw new ArgumentNullException(nameof(dataObject));
                _commandsFactory = commandsFactory;
                _parentModel = parentModel ?? throw new ArgumentNullException(nameof(parentModel));
                Parent = parent;
                _relationProperty = relationProperty;
                // Only the root starts expanded; child nodes open collapsed.
                IsExpanded = parent == null;

                // The join command cycles _pathType and then refreshes the join icon and
                // description.
                JoinCommand = commandsFactory.CreateCommand("QueryPropertyPathJoinCommand", ChangeJoin);
            }

            #endregion

            #region Properties

            private readonly ICommandFactory _commandsFactory;
            private readonly DataSourcePropertySelectorDialogViewModel _parentModel;
            private List<DataObjectNode> _nodes;
            private readonly INavigationDataObjectPropertyViewModel _relationProperty;
            private List<PropertyViewModel> _properties;
            private bool _isExpanded;

            public DataObjectNode Parent { get; private set; }

            public IDataObjectViewModel DataObject { get; private set; }

            public IRelation Relationship => _relationProperty?.Model.Relation;

            public ITreeItemViewModel DisplayViewModel => _relationProperty ?? (ITreeItemViewModel)DataObject;

            /// <summary>
            /// The join type shown for this node starts as a left join and toggles only between
            /// Left and Inner.
            /// </summary>
            private DataObjectPropertyPathPartType _pathType = DataObjectPropertyPathPartType.Left;

            public System.Windows.Input.ICommand JoinCommand { get; private set; }

            public string JoinIconName => Misc.GetFullName(GetJoinImage());

            private string GetJoinImage()
            {
                switch (_pathType)
                {
                    case DataObjectPropertyPathPartType.Left:
                        return "join-left";
                    case DataObjectPropertyPathPartType.Inner:
                        return "join-inner";
                }
                return null;
            }

            public string JoinDesc
            {
                get
                {
                    switch (_pathType)
                    {
                        case DataObjectPropertyPathPartType.Left:
                            return PropertyResources.LeftJoinDesc;
                        case DataObjectPropertyPathPartType.Inner:
                            return PropertyResources.InnerJoinDesc;
                    }
                    return null;
                }
            }

            public bool? Checked
            {
                get
                {
                    // The state comes from the number of checked rows. With 3 rows, 1 checked
                    // gives null and 3 checked gives true. A node with no plain properties matches
                    // case 0 first and reports false.
                    switch (Properties.Count(f => f.Checked))
                    {
                        case 0:
                            return false;
                        case var count when count == Properties.Count:
                            return true;
                        default:
                            return null;
                    }
                }
                set
                {
                    // Null, the indeterminate state, is applied as unchecked. Each row's setter
                    // updates ResultFields and re-notifies this node.
                    foreach (PropertyViewModel property in Properties)
                    {
                        property.Checked = value ?? false;
                    }
                }
            }

            public void RefreshCheckedFlag()
            {
                OnPropertyChanged(nameof(Checked));
            }

            public bool IsExpanded
            {
                get => _isExpanded;
                set
                {
                    _isExpanded = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The list is built once on first access and then cached; only plain properties become
            /// checkable rows.
            /// </summary>
            public IReadOnlyCollection<PropertyViewModel> Properties => _properties ?? (_properties = DataObject.Children.OfType<IPlainDataObjectPropertyViewModel>().Select(p => new PropertyViewModel(ParentModel, this, p)).ToList());

            /// <summary>
            /// Child nodes are created on first access, so deep or cyclic relations are expanded
            /// only as far as the user opens them.
            /// </summary>
            public IList<DataObjectNode> Nodes => _nodes ?? (_nodes = GetNodes().ToList());

            public DataSourcePropertySelectorDialogViewModel ParentModel => _parentModel;
            #endregion

            #region Methods

            public string Tooltip
            {
                get
                {
                    string text = $"Object type: {DataObject.Properties.Name}";
                    // The relationship line is added only for nodes reached through a navigation
                    // property; the root shows the object type alone.
                    if (Relationship != null)
                    {
                        text += "\r\n" + $"Relationship: {Relationship.Name}";
                    }
                    return text;
                }
            }

            private void ChangeJoin()
            {
                switch (_pathType)
                {
                    case DataObjectPropertyPathPartType.Left:
                        _pathType = DataObjectPropertyPathPartType.Inner;
                        break;
                    case DataObjectPropertyPathPartType.Inner:
                        _pathType = DataObjectPropertyPathPartType.Left;
                        break;
                    default:
                        // Any value other than Left or Inner throws.
                        throw new ArgumentOutOfRangeException();
                }
                OnPropertiesChanged(nameof(JoinIconName), nameof(JoinDesc));
            }

            /// <summary>
            /// Each navigation property yields a child node for its target data object, resolved
            /// through the tree root by tree key. The child gets this node as parent and the
            /// property as its relation.
            /// </summary>
            private IEnumerable<DataObjectNode> GetNodes()
            {
                return DataObject.Children
                    .OfType<INavigationDataObjectPropertyViewModel>()
                    .Select(property =>
                        new DataObjectNode(_commandsFactory, _parentModel, (IDataObjectViewModel)DataObject.Root.Resolve(property.Model.DataObject.TreeKey), this, property)
                    );
            }


            /// <summary>
            /// Walks up the parent chain comparing model references; this node's own object is not
            /// compared.
            /// </summary>
            private bool AlreadyExistsAsParentDataObject(IDataObject dataObject)
            {
                DataObjectNode node = Parent;
                while (node != null)
                {
                    if (node.DataObject.Model == dataObject)
                    {
                        return true;
                    }

                    node = node.Parent;
                }
                return false;
            }

            /// <summary>
            /// The method is recursive: the root returns an empty list and each level appends its
            /// relation property after its parent's path. A node reached through A and then B
            /// yields [A, B], ordered from root to leaf.
            /// </summary>
            public List<NavigationDataObjectProperty> GetPath()
            {
                if (Parent == null)
                {
                    return new List<NavigationDataObjectProperty>();
                }
                var path = Parent.GetPath() ?? new List<NavigationDataObjectProperty>();
                path.Add(_relationProperty.Model);
                return path;
            }

            #endregion
        }

        #endregion
    }
}
