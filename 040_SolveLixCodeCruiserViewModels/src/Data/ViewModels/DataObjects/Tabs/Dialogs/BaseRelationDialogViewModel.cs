using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs;

/// <summary>
/// Edits a relation between two entities: the dialog works on copies of its settings and
/// <see cref="SaveData"/> writes them back once the user confirms.
/// </summary>
public abstract class BaseRelationDialogViewModel : StandardDialogContentViewModel
{
    private IDataObjectViewModel _parentEntity;
    private IDataObjectViewModel _childEntity;
    private RelationType _type;

    protected BaseRelationDialogViewModel(IDialogCommands commands, IWindowsService windowsService)
        : base(commands, DialogButtons.OkCancel)
    {
        WindowsService = windowsService;
    }

    protected IWindowsService WindowsService { get; }

    /// <summary>
    /// The entities the relation may join.
    /// </summary>
    public IReadOnlyList<IDataObjectViewModel> DataObjects { get; private set; }

    public IDataObjectViewModel ParentEntity
    {
        get => _parentEntity;
        set { _parentEntity = value; OnPropertyChanged(); }
    }

    public IDataObjectViewModel ChildEntity
    {
        get => _childEntity;
        set { _childEntity = value; OnPropertyChanged(); }
    }

    public RelationType Type
    {
        get => _type;
        set { _type = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// False when the relation belongs to one entity and must stay on it.
    /// </summary>
    public bool CanChangeChildEntity { get; set; } = true;

    public void Initialize(IEnumerable<IDataObjectViewModel> dataObjects, IRelation relation)
    {
        DataObjects = dataObjects.ToList();
        ParentEntity = DataObjects.FirstOrDefault(d => Equals(d.Model, relation.ParentEntity));
        ChildEntity = DataObjects.FirstOrDefault(d => Equals(d.Model, relation.ChildEntity));
        Type = relation.Type;
    }

    public void SaveData(Relation relation)
    {
        relation.ParentEntity = ParentEntity?.Model;
        relation.ChildEntity = ChildEntity?.Model;
        relation.Type = Type;
    }
}
