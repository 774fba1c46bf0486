/*
 * A plain data holder for one entry of a menu tree. It carries a tree item to display, an optional
 * command, a separator flag and nested sub-items. The relations tab builds it two ways: module
 * entries with SubItems, and data-object leaves with a Command.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    public sealed class MenuItem
    {
        public                  ITreeItemViewModel              ViewModel     { get; set; }

        public bool                                             IsSeparator   { get; set; }

        public ICommand                                         Command       { get; set; }

        public ObservableCollection<MenuItem>                   SubItems      { get; set; }
        public MenuItem()
        {
        }

    }
    }
