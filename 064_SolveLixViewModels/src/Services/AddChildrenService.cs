/*
 * Builds the "add new" entries offered in the tree, one per view-model type the factory supports,
 * and decides which are visible for a given parent. An entry's header comes from the type's
 * AddNewAttribute, falling back to its localized name suffix and then to a spaced-out type name.
 * Every header passes through FormatAddHeader, which drops leading "Add"/"New" words. Sub-items
 * come from the overridable GetSubItems. RefreshVisibility first filters by what the parent
 * accepts, then lets each remaining entry and its sub-items decide through CanExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Attributes;
using System.Text.RegularExpressions;

namespace SolveLix.ViewModels.Services;

public class AddChildrenService : IAddChildrenService
{
    public AddChildrenService(ITreeViewModelFactory treeViewModelFactory)
    {
        TreeViewModelFactory = treeViewModelFactory;
    }

    protected ITreeViewModelFactory TreeViewModelFactory { get; private set; }

    public List<AddNewByViewModelTypeViewModel> GetAddNewItems()
    {
        // Entries built for the full list always include their sub-items.
        return TreeViewModelFactory.SupportedViewModels.Select(type => GetAddNewItem(type, true)).ToList();
    }

    /// <summary>
    /// The interface entry point always includes sub-items, unlike the public overload, whose
    /// default is false.
    /// </summary>
    AddNewByViewModelTypeViewModel IAddChildrenService.GetAddNewItem(Type viewModelType)
    {
        return GetAddNewItem(viewModelType, true);
    }

    public AddNewByViewModelTypeViewModel GetAddNewItem(Type viewModelType, bool includeSubItems = false)
    {
        var nameLess = viewModelType.GetCustomAttribute<AddNewAttribute>();
        AddNewByViewModelTypeViewModel result;
        if (nameLess != null)
        {
            // Stays null when the attribute names no icon file; otherwise the file name is
            // expanded through the shared tree icon group.
            var icon = default(string?);
            if (!string.IsNullOrEmpty(nameLess.IconFileName))
            {
                icon = BaseTreeViewModel.IconImageGroup.GetFullName(nameLess.IconFileName);
            }

            result = new AddNewByViewModelTypeViewModel(viewModelType, ResolveAddHeader(viewModelType, nameLess))
            {
                IconName = icon,
            };
        }
        else
        {
            // Without the attribute, the header is built from the type name alone and no icon is
            // set.
            result = new AddNewByViewModelTypeViewModel(viewModelType, FormatAddHeader(HumanizeViewModelTypeName(viewModelType)));
        }

        if (includeSubItems)
        {
            var subItems = GetSubItems(viewModelType, result);
            if (subItems != null)
                result.AddSubItems(subItems);
        }

        return result;
    }

    public void RefreshVisibility(IReadOnlyCollection<AddNewByViewModelTypeViewModel> addItems, ITreeItemViewModel parent)
    {
        if (addItems == null) return;

        var supportChildren = parent.SupportedChildren;
        foreach (var item in addItems)
        {
            // An entry passes when it is a folder and the parent accepts folders, or when its
            // view-model type is among the parent's supported children.
            item.IsVisible = (item.IsFolder && parent.SupportFolders)
                || supportChildren.Contains(item.ViewModelType);
        }

        // Entries that passed are rechecked with CanExecute, which overwrites IsVisible, so the
        // final state needs both tests. Entries that failed keep false, and their sub-items are
        // left untouched.
        ApplyItemsVisibility(addItems.Where(item => item.IsVisible), parent);
    }

    public void ApplyItemsVisibility(IEnumerable<AddNewViewModel>? addItems, ITreeItemViewModel parent)
    {
        if (addItems == null) return;

        foreach (var item in addItems)
        {
            // Each entry, and recursively each of its sub-items, is shown only if it can execute
            // for this parent.
            item.IsVisible = item.CanExecute(parent);
            ApplyItemsVisibility(item.SubItems, parent);
        }
    }
    protected virtual IEnumerable<AddNewViewModel>? GetSubItems(Type viewModelType, AddNewByViewModelTypeViewModel item)
    {
        // The base version offers no sub-items; GetAddNewItem also accepts a null result from an
        // override.
        return [];
    }

    private static string ResolveAddHeader(Type viewModelType, AddNewAttribute att)
    {
        // Order of preference is the localized Header, then the localized NameSuffix when the
        // header is blank, then the humanized type name.
        var header = att.GetLocalization(att.Header);
        if (string.IsNullOrWhiteSpace(header) && !string.IsNullOrWhiteSpace(att.NameSuffix))
        {
            header = att.GetLocalization(att.NameSuffix);
        }

        if (string.IsNullOrWhiteSpace(header))
        {
            header = HumanizeViewModelTypeName(viewModelType);
        }

        return FormatAddHeader(header);
    }

    protected static string FormatAddHeader(string? header)
    {
        // Null or blank headers are returned unchanged, not turned into empty strings.
        if (string.IsNullOrWhiteSpace(header))
            return header!;

        var trimmed = header.Trim();
        // Prefixes are stripped repeatedly and without regard to case: "add new  widget" loses
        // "add " and then "new ", leaving "widget", which the capitalisation below turns into
        // "Widget". A word such as "Address" is kept, because the match needs the trailing space.
        while (true)
        {
            if (trimmed.StartsWith("Add ", StringComparison.OrdinalIgnoreCase))
            {
                trimmed = trimmed[4..].TrimStart();
                continue;
            }

            if (trimmed.StartsWith("New ", StringComparison.OrdinalIgnoreCase))
            {
                trimmed = trimmed[4..].TrimStart();
                continue;
            }

            break;
        }

        // A header that is only "Add" or "New" leaves nothing to show and yields an empty string.
        if (string.Equals(trimmed, "Add", StringComparison.OrdinalIgnoreCase)
            || string.Equals(trimmed, "New", StringComparison.OrdinalIgnoreCase))
        {
            return string.Empty;
        }

        if (trimmed.Length > 0 && char.IsLower(trimmed[0]))
        {
            trimmed = char.ToUpperInvariant(trimmed[0]) + trimmed[1..];
        }

        return trimmed;
    }

    private static string HumanizeViewModelTypeName(Type viewModelType)
    {
        var name = viewModelType.Name;

        // Remove common suffixes to get a cleaner display name
        if (name.EndsWith("ViewModel", StringComparison.Ordinal))
        {
            // Only an exact, case-sensitive "ViewModel" suffix is cut.
            name = name.Substring(0, name.Length - "ViewModel".Length);
        }

        // Insert spaces before uppercase letters (but not at the beginning)
        // e.g., "CxModelGroup" -> "Cx Model Group"
        return Regex.Replace(name, "(?<!^)([A-Z])", " $1");
    }
}
