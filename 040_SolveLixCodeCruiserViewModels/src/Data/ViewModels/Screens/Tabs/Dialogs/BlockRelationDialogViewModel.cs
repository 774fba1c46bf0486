using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Dialogs
{
    /// <summary>
    /// Scoped factory resolution; the relations collection is passed by the caller, and Save adds
    /// to it directly.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class BlockRelationDialogViewModel : StandardDialogContentViewModel
    {
        private BlockRegionViewModel _toBlock;

        private RelationDecorator _relation;

        /// <summary>
        /// Caches one decorator list per target block, so edits survive switching ToBlock back and
        /// forth; only cached lists are saved or validated.
        /// </summary>
        private readonly Dictionary<BlockRegionViewModel, List<RelationDecorator>> _relationDecorators;

        private ScreenViewModel _screen;

        private readonly ObservableCollection<ScreenBlockRelationViewModel> _relations;

        private BlockRegionViewModel[] _blockRegions;

        /// <inheritdoc />
        public BlockRelationDialogViewModel(ScreenViewModel screen,
            [ResolveFactoryParameter] ObservableCollection<ScreenBlockRelationViewModel> relations,
            ICommandFactory commandFactory,
            IDialogCommands commands,
            IWindowsService windowsService)
            : base(commands, DialogButtons.Ok | DialogButtons.Cancel)
        {
            _relations = relations;
            WindowsService = windowsService;
            Screen = screen;
            _relationDecorators = new Dictionary<BlockRegionViewModel, List<RelationDecorator>>();
            // commands
            AddFieldCommand = commandFactory.CreateCommand("AddBlockRelationField", DoExecuteAddField, CanExecuteAddField);
            DeleteFieldCommand = commandFactory.CreateCommand<FieldDecorator>("DeleteBlockRelationField", DoExecuteDeleteField, CanExecuteDeleteField);
        }

        private IWindowsService WindowsService { get; set; }

        /// <summary>
        /// Teh current <see cref="ScreenViewModel" />.
        /// </summary>
        public ScreenViewModel Screen
        {
            get { return _screen; }
            // Only block regions with valid properties can be chosen; with no screen the list is
            // empty.
            private set
            {
                _screen = value;
                _blockRegions = _screen != null
                    ? Screen.GetBlockRegions().Where(item => item.Properties.IsValid).ToArray()
                    : Array.Empty<BlockRegionViewModel>();
            }
        }

        /// <summary>
        /// Gets or sets the parent <see cref="BlockRegionViewModel"/>.
        /// </summary>
        public BlockRegionViewModel ToBlock
        {
            get { return _toBlock; }
            set
            {
                if (_toBlock == value)
                    return;
                _toBlock = value;
                // The selected relation belongs to the old block, so it is cleared before the new
                // list is offered.
                Relation = null;
                OnPropertyChanged();
                OnPropertiesChanged(nameof(IsRelationEnabled), nameof(Relations));
            }
        }

        public IEnumerable<BlockRegionViewModel> ToBlocks
        {
            get { return _blockRegions; }
        }

        /// <summary>
        /// Gets or sets the child <see cref="ScreenBlockRelation" />.
        /// </summary>
        public RelationDecorator Relation
        {
            get { return _relation; }
            set
            {
                if (_relation == value)
                    return;
                _relation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Get the tables that are not the current one and that do not already have their relations modeled in the <see cref="BlockRegionViewModel.Relations" />.
        /// </summary>
        public IEnumerable<RelationDecorator> Relations
        {
            get
            {
                if (!IsRelationEnabled)
                    return Array.Empty<RelationDecorator>();
                // Built once per block on first read; later reads return the same decorators with
                // their pending edits.
                if (!_relationDecorators.TryGetValue(ToBlock, out var relations))
                {
                    relations = GetRelations().ToList();
                    _relationDecorators.Add(ToBlock, relations);
                }

                return relations;
            }
        }

        /// <summary>
        /// Get a value indicating whether the <see cref="Relations"/> are enabled.
        /// </summary>
        /// <remarks>
        /// The relation is only enabled when the <see cref="ToBlock"/> is set.
        /// </remarks>
        public bool IsRelationEnabled
        {
            get { return ToBlock != null; }
        }

        /// <summary>
        /// Gets the command <see cref="ICustomCommand" /> responsible for adding a new <see cref="BaseBlockRelationField">relation field</see>.
        /// </summary>
        public ICustomCommand AddFieldCommand { get; private set; }

        /// <summary>
        /// Gets the command <see cref="ICustomCommand" /> responsible for deleting a <see cref="BaseBlockRelationField">relation field</see>.
        /// </summary>
        public ICustomCommand DeleteFieldCommand { get; private set; }

        /// <inheritdoc />
        public void LoadData(ScreenBlockRelationViewModel relation)
        {
            ToBlock = relation.Properties.ToBlock;
            // Throws when the relation is not among the candidates, for example if its from block
            // was skipped as the reverse of an existing relation.
            Relation = Relations.First(r => r.Relation == relation);
        }

        /// <summary>
        /// Save all relations as defined by the dialog.
        /// </summary>
        public void Save()
        {
            // New decorators create and register a model; existing ones have their wizard defaults
            // removed, the fields replaced, and then the defaults added again.
            foreach (var relationDecorator in GetChangedRelationDecorators())
            {
                if (relationDecorator.IsNew)
                {
                    relationDecorator.Relation = new ScreenBlockRelationViewModel(relationDecorator.CreateRelation()) { Parent = Screen };
                    _relations.Add(relationDecorator.Relation);
                }
                else
                {
                    Screen.RemoveWizardDefaults(relationDecorator.Relation);
                    relationDecorator.Relation.Properties.SetFields(relationDecorator.GetRelationFields());
                }
                Screen.AddWizardDefaults(relationDecorator.Relation);
            }
        }

        private IEnumerable<RelationDecorator> GetChangedRelationDecorators()
        {
            return _relationDecorators.Values.SelectMany(l => l).Where(r => r.IsChanged);
        }

        /// <inheritdoc />
        public override bool Pressed(IDialogCommand command)
        {
            // Custom21 is treated like OK: it validates and saves before the base handling closes
            // the dialog.
            if (command.Result == DialogResult.Ok || command.Result == DialogResult.Custom21)
            {
                if (!Validate(out var log))
                {
                    WindowsService.ShowError(string.Join("\r\n", log), "Errors");
                    // Returning false keeps the dialog open so the user can correct the fields.
                    return false;
                }
                Save();
            }
            return base.Pressed(command);
        }

        #region Internal Operations

        private IEnumerable<RelationDecorator> GetRelations()
        {
            // A block that already points to ToBlock as its from side is skipped, so no pair is
            // offered in both directions.
            var toBlockAsFromRelations = _relations.Where(r => r.Properties.FromBlock == ToBlock).ToArray();
            foreach (var fromBlock in _blockRegions.Where(item => item != ToBlock))
            {
                if (toBlockAsFromRelations.Any(r => r.Properties.ToBlock == fromBlock))
                {
                    continue;
                }

                // Matched on the models rather than the view models, so a relation whose view
                // model was built separately is still found.
                var relation = _relations.FirstOrDefault(r => r.Properties.ToBlock.Model == ToBlock.Model && r.Properties.FromBlock.Model == fromBlock.Model);
                yield return new RelationDecorator(ToBlock, fromBlock, relation);
            }
        }

        private bool CanExecuteDeleteField(FieldDecorator arg)
        {
            return arg != null;
        }

        private void DoExecuteDeleteField(FieldDecorator obj)
        {
            // Depends on Relation being set; the can-execute check looks only at the argument.
            Relation.Fields.Remove(obj);
        }

        private bool CanExecuteAddField()
        {
            return Relation != null;
        }

        private void DoExecuteAddField()
        {
            Relation.AddNewField();
        }

        private bool Validate(out IList<string> log)
        {
            // Read lazily; only decorators whose fields were opened and then changed are checked.
            var changedRelationDecorators = GetChangedRelationDecorators();
            log = new List<string>();
            foreach (var invalid in changedRelationDecorators.Where(d => !d.IsValid))
            {
                log.Add($"Relation '{invalid}' has error(s)");
            }

            return log.Count == 0;
        }
        #endregion Internal Operations
    }

    #region Relation Decorator

    /// <summary>
    /// Decorator container for a <see cref="ScreenBlockRelationField"/>.
    /// </summary>
    public class FieldDecorator : NotifyObject
    {
        /// <summary>
        /// FromFields is always the subset of AllFromFields whose DataTypeKey equals that of
        /// ToField.
        /// </summary>
        private IEntityField[] _fromFields;
        private IEntityField[] _allFromFields;
        private IEntityField[] _toFields;
        private IEntityField _toField;

        /// <summary>
        /// Gets or sets the teo <see cref="IEntityField" />.
        /// </summary>
        public IEntityField ToField
        {
            get { return _toField; }
            set
            {
                _toField = value;
                OnPropertyChanged();
                // Changing the target field filters the from fields again, which may clear
                // FromField when its type no longer matches.
                RefreshFromFields();
            }
        }

        /// <summary>
        /// Gets or sets the teo <see cref="IEntityField" /> available.
        /// </summary>
        public IEntityField[] ToFields
        {
            get { return _toFields; }
            set
            {
                _toFields = value;
                if (_toFields == null)
                {
                    ToField = null;
                }
                else if (ToField != null)
                {
                    var oldName = ToField.Name;
                    // Selection is kept by name across a new field list; it becomes null when no
                    // field of that name remains.
                    ToField = ToFields.FirstOrDefault(f => f.Name == oldName);
                }
                OnPropertyChanged();
                OnPropertiesChanged(nameof(IsFromFieldEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the from field that will serve in the filter (ParameterBinding or as SQL).
        /// </summary>
        public IEntityField FromField { get; set; }

        /// <summary>
        /// Gets or sets the from <see cref="IEntityField" /> matching the <see cref="ToField"/> type.
        /// The field is set to <see langword="null"/> if the <see cref="ToField"/> is changed to represent another type.
        /// </summary>
        public IEntityField[] FromFields
        {
            get { return _fromFields; }
            set
            {
                _fromFields = value;
                if (_fromFields == null)
                {
                    FromField = null;
                }
                else if (FromField != null)
                {
                    var oldName = FromField.Name;
                    // Same name-based carry-over as ToFields; a FromField with no match is
                    // dropped.
                    FromField = FromFields.FirstOrDefault(f => f.Name == oldName);
                }
                OnPropertyChanged();
                OnPropertiesChanged(nameof(IsFromFieldEnabled));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FromFields"/> is enabled.
        /// </summary>
        public bool IsFromFieldEnabled
        {
            get { return FromFields != null; }
        }

        /// <summary>
        /// Gets or sets all fields of the <see cref="FieldDecorator.FromField" />.
        /// </summary>
        public IEntityField[] AllFromFields
        {
            get { return _allFromFields; }
            set
            {
                _allFromFields = value;
                OnPropertyChanged();
                RefreshFromFields();
            }
        }

        /// <summary>
        /// Gets a value indicating if the relation field is a valid one.
        /// </summary>
        public bool IsValid
        {
            get { return ToField != null && FromField != null; }
        }

        private void RefreshFromFields()
        {
            // Null when either side is missing, which also turns IsFromFieldEnabled off.
            FromFields = ToField == null || AllFromFields == null
                ? null
                : AllFromFields.Where(FieldOfToFieldType).ToArray();
        }

        private bool FieldOfToFieldType(IEntityField f)
        {
            return f.DataTypeKey == ToField.DataTypeKey;
        }
    }

    /// <summary>
    /// Decorator container for a <see cref="ScreenBlockRelation"/>.
    /// </summary>
    public sealed class RelationDecorator : NotifyObject
    {
        /// <summary>
        /// Lazy, so IsChanged can report false for any relation whose fields were never opened,
        /// without reading its model.
        /// </summary>
        private readonly Lazy<ObservableCollection<FieldDecorator>> _fields;

        private ScreenBlockRelationViewModel _relation;

        public RelationDecorator(BlockRegionViewModel toBlock, BlockRegionViewModel fromBlock, ScreenBlockRelationViewModel relation)
        {
            ToBlock = toBlock;
            FromBlock = fromBlock;
            Relation = relation;
            _fields = new Lazy<ObservableCollection<FieldDecorator>>(() => new ObservableCollection<FieldDecorator>(GetFields()));
        }

        /// <summary>
        /// Gets the related to <see cref="BlockRegionViewModel" />.
        /// </summary>
        public BlockRegionViewModel ToBlock { get; }

        /// <summary>
        /// Gets the related from <see cref="BlockRegionViewModel" />.
        /// </summary>
        public BlockRegionViewModel FromBlock { get; }

        /// <summary>
        /// Gets or sets the related <see cref="ScreenBlockRelationViewModel"/>.
        /// </summary>
        public ScreenBlockRelationViewModel Relation
        {
            get { return _relation; }
            set
            {
                _relation = value;
                OnPropertyChanged();
                OnPropertiesChanged(nameof(IsNew), nameof(IconName));
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="FieldDecorator"/> related to the decorated <see cref="ScreenBlockRelation"/>
        /// or empty collection in case the <see cref="ScreenBlockRelation"/> is <see langword="null"/>.
        /// </summary>
        public ObservableCollection<FieldDecorator> Fields
        {
            get { return _fields.Value; }
        }

        /// <summary>
        /// Gets a value indicating whether the relation is new.
        /// </summary>
        public bool IsNew
        {
            get { return Relation == null; }
        }

        /// <summary>
        /// Gets a value indicating whether the relation was changed by the user.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (!_fields.IsValueCreated)
                {
                    return false;
                }

                if (IsNew)
                {
                    // A new relation counts as changed once any row is added, even an incomplete
                    // one; Validate then rejects it.
                    return Fields.Count != 0;
                }
                var relationModelFields = Relation.Model.Fields;
                if (relationModelFields.Count != Fields.Count)
                {
                    return true;
                }
                // Compared by position, so putting the same pairs in another order counts as a
                // change.
                for (var i = 0; i < relationModelFields.Count; i++)
                {
                    var relationModelField = relationModelFields[i];
                    var viewField = Fields[i];
                    if (viewField.ToField != relationModelField.ParentField || viewField.FromField != relationModelField.ChildField)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the relation is well defined or not.
        /// </summary>
        public bool IsValid
        {
            // True for an empty field list; a relation with no rows is valid.
            get { return Fields.All(f => f.IsValid); }
        }

        /// <summary>
        /// Gets the icon name of the decorated relation.
        /// </summary>
        public string IconName
        {
            get
            {
                // The error icon takes precedence over the new-relation icon.
                if (!IsValid)
                    return ImageGroups.Misc.GetFullName("error");
                if (IsNew)
                    return ImageGroups.Commands.GetFullName("add");

                return FromBlock.IconName;
            }
        }

        private IEnumerable<FieldDecorator> GetFields()
        {
            if (Relation != null)
            {
                foreach (var relationField in Relation.Model.Fields)
                {
                    // ToFields and AllFromFields come first, so that ToField and FromField are set
                    // against filled lists; FromField is set last so the filtering does not drop
                    // it.
                    yield return new FieldDecorator
                    {
                        ToFields = GetToFields(),
                        AllFromFields = GetFromFields(),
                        ToField = relationField.ParentField,
                        FromField = relationField.ChildField
                    };
                }
            }
        }

        private IEntityField[] GetToFields()
        {
            return ToBlock.Properties.ScreenBlockViewModel.Properties.DataSource.Entity.Fields.ToArray();
        }

        private IEntityField[] GetFromFields()
        {
            return FromBlock.Properties.ScreenBlockViewModel.Properties.DataSource.Entity.Fields.ToArray();
        }

        public ScreenBlockRelation CreateRelation()
        {
            var relation = new ScreenBlockRelation
            {
                Parent = ToBlock.Model,
                Child = FromBlock.Model,
            };
            relation.Fields.AddRange(GetRelationFields());
            return relation;
        }
        public IEnumerable<ScreenBlockRelationField> GetRelationFields()
        {
            // Incomplete rows are left out when saving rather than stored half-filled.
            return Fields.Where(f => f.IsValid).Select(field => new ScreenBlockRelationField
            {
                ParentField = field.ToField,
                ChildField = field.FromField
            });
        }

        public void AddNewField()
        {
            Fields.Add(new FieldDecorator { ToFields = GetToFields(), AllFromFields = GetFromFields() });
        }

        /// <exclude />
        public override string ToString()
        {
            // Direction reads as ToBlock fed from FromBlock, for example "Orders <- Customers".
            return $"{ToBlock.FullDisplayName} <- {FromBlock.FullDisplayName}";
        }
    }
    #endregion Relation Decorator
}
