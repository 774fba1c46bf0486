/*
 * Builds the solution-side view of a compared database object. Create picks the subclass and the
 * edit rights from the database object's kind. The constructor seeds Name and DisplayName from the
 * existing tree item, if there is one, and Model falls back to Synchronized when there is no
 * Original.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts.Objects;
using System;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public class SolutionTarget
{
  public static SolutionTarget Create(IDatabaseObject obj, ITreeItemModel original)
  {
    bool canEditName = false;
    bool canEditDisplayName = false;

    // Relations are checked first; the original is cast to IRelation, which throws if it is a
    // non-null item of another type.
    if (obj is IDatabaseDataObjectRelation)
    {
      return new SolutionTargetRelation((IRelation)original);
    }

    // Only data objects and fields allow editing name and display name; any other kind gets
    // neither.
    if (obj is IDatabaseDataObject || obj is IDatabaseField)
    {
      canEditName = true;
      canEditDisplayName = true;
    }

    return new SolutionTarget(original, canEditName, canEditDisplayName);
  }

  protected SolutionTarget(ITreeItemModel original, bool canEditName, bool canEditDisplayName)
  {
    Original = original;
    CanEditName = canEditName;
    CanEditDisplayName = canEditDisplayName;

    // With no original, Name and DisplayName stay null; DisplayName is read only from
    // IDisplayedObject items.
    if (Original == null)
    {
      return;
    }

    Name = Original.Name;

    if (Original is IDisplayedObject displayed)
    {
      DisplayName = displayed.DisplayName;
    }
  }

  public ITreeItemModel Original { get; }
  public ITreeItemModel Synchronized { get; set; }

  public ITreeItemModel Model
    => Original ?? Synchronized;

  public string Name { get; set; }

  public string DisplayName { get; set; }
  public bool DisplayNameManual { get; set; }

  public string OriginalDisplayName { get; set; }

  public bool CanEditName { get; }
  public bool CanEditDisplayName { get; }
}

public class SolutionTargetRelation : SolutionTarget
{
  public SolutionTargetRelation(IRelation original)
    : base(original, false, false)
  {

    // Relation targets never allow edits; with no original, Type stays at its default and the
    // navigation names stay null.
    Type = default(RelationType);

    if (original == null)
      return;

    Type = original.Type;
    NavToParentPropertyName = original.NavigationToParentProperty.Name;
    // The child navigation property is optional, so its name is read only when it exists.
    HasNavToChildProperty = original.NavigationToChildProperty != null;
    if (original.NavigationToChildProperty != null)
    {
      NavToChildPropertyName = original.NavigationToChildProperty.Name;
    }
  }

  public RelationType Type { get; set; }

  public string NavToParentPropertyName { get; set; }

  public bool HasNavToChildProperty { get; set; }

  public string NavToChildPropertyName { get; set; }
}
