/*
 * Wraps an import pair as a node in a selectable tree with a tri-state check. Reading Selected
 * derives the value from enabled children, or falls back to the pair's SyncProperties. Setting it
 * writes SyncProperties, pushes the value to every child, then notifies the parent and this node.
 * While children are being set, a flag suppresses the repeated notifications they would send back
 * up, so the parent raises one change at the end. Children is assigned after construction, so
 * derived constructors see it as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public abstract class ImportPairViewModel : NotifyObject
   {
      /// <summary>
      /// True only while this node is setting its children; their calls to
      /// Parent.RaiseSelectedChanged are ignored until the loop ends.
      /// </summary>
      private bool _skipChildSelectedChanged;

      protected ImportPairViewModel(
          ImportPairViewModel parent,
          IImportPair pair)
      {
         Parent = parent;
         Pair = pair;
      }

      public abstract NamedImage Image { get; }

      public bool? Selected
      {
         get { return RecalcSelected(); }
         set
         {
            // Equal and up-to-date pairs cannot be selected; the set is ignored and raises
            // nothing.
            if (Pair.Status == CompareStatus.Equal || Pair.Status == CompareStatus.SystemUp2Date)
               return;

            // A tri-state control cycling to indeterminate is treated as selecting.
            if (value == null)
               value = true;

            Pair.SyncProperties = value.Value;
            if (Children != null)
            {
               _skipChildSelectedChanged = true;
               try
               {
                  // Disabled children ignore the value in their own setters, and each enabled
                  // child recurses into its own children.
                  foreach (var child in Children)
                     child.Selected = value.Value;
               }
               finally
               {
                  // Reset in finally so one failing child does not leave this node's notifications
                  // muted.
                  _skipChildSelectedChanged = false;
               }
            }

            // Lets the parent recompute its tri-state; the parent's own flag decides whether this
            // is ignored.
            Parent?.RaiseSelectedChanged();
            RaiseSelectedChanged();
         }
      }

      public bool SelectedEnabled => Status != CompareStatus.Equal && Status != CompareStatus.SystemUp2Date;

      public bool SelectedDisabled => !SelectedEnabled;

      public CompareStatus Status => Pair.Status;

      public virtual string SourceName => (Pair.Source ?? Pair.Target).Settings.Name;

      public virtual string Schema => null;

      public virtual string TableName => null;

      public virtual string ReferenceTableName => null;

      /// <summary>
      /// The base node supports no navigation setting: it reads false and throws on write, so only
      /// overriding rows can accept a value.
      /// </summary>
      public virtual bool SolutionTargetHasNavToChildProperty
      {
         get { return false; }
         set { throw new NotSupportedException(); }
      }

      public string SolutionTargetName
      {
         get { return Pair.SolutionTarget.Name; }
         set
         {
            Pair.SolutionTarget.Name = value;
            OnPropertyChanged(nameof(SolutionTargetName));
         }
      }

      public string SolutionTargetDisplayName
      {
         get { return Pair.SolutionTarget.DisplayName; }
         set
         {
            Pair.SolutionTarget.DisplayName = value;
            // Marks the display name as entered by hand after any edit made here.
            Pair.SolutionTarget.DisplayNameManual = true;
            OnPropertyChanged(nameof(SolutionTargetDisplayName));
         }
      }

      public bool SolutionTargetNameDisabled => SelectedDisabled || !Pair.SolutionTarget.CanEditName;

      public bool SolutionTargetDisplayNameDisabled => SelectedDisabled || !Pair.SolutionTarget.CanEditDisplayName;

      /// <summary>
      /// Assigned by the converter after construction and left null for leaf pairs.
      /// </summary>
      public ImportPairViewModel[] Children { get; set; }

      protected ImportPairViewModel Parent { get; }

      protected IImportPair Pair { get; }

      public IReadOnlyCollection<IComparedProperty> Properties => Pair.Properties;

      public bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings) => Pair.IsSystem(databaseConnectionSettings);

      private void RaiseSelectedChanged()
      {
         if (_skipChildSelectedChanged)
            return;

         OnPropertyChanged(nameof(Selected));
      }

      /// <summary>
      /// Only enabled children count. Example: three enabled children, two selected, gives null;
      /// all three selected gives true; none selected, or no enabled children, falls back to
      /// SyncProperties. A partially selected child reads null, which GetValueOrDefault treats as
      /// unselected.
      /// </summary>
      private bool? RecalcSelected()
      {
         if (Children == null || Children.Length == 0 || !Children.Any(c => c.SelectedEnabled))
            return Pair.SyncProperties;

         if (Children.Where(c => c.SelectedEnabled).All(c => c.Selected.GetValueOrDefault()))
            return true;

         if (Children.Where(c => c.SelectedEnabled).Any(c => c.Selected.GetValueOrDefault()))
            return null;

         return Pair.SyncProperties;
      }

      public override string ToString()
      {
         // Check marker: "[v]" for selected, "[]" for unselected, "[?]" for partial.
         string s = Selected.HasValue ? (Selected.Value ? "[v]" : "[]") : "[?]";
         return $"{s} {Status}, {Image}, {SourceName}, {SolutionTargetName}";
      }
   }
}
