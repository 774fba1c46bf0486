/*
 * Checks that an input value's references are filled in and still point at live items, returning a
 * message that names the input at the first problem. The public Validate tries the value as each
 * of three kinds in turn and looks items up by TreeKey through the tree-item resolver. For
 * block-region links, a failed lookup can fall back to searching the module's screens directly,
 * but only when a module was supplied. A null value, or a value of none of the three kinds, counts
 * as valid.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    internal class InputValueValidator
    {
        /// <summary>
        /// Maps tree keys to view models. A null result means the referenced item is not in the
        /// tree.
        /// </summary>
        private readonly ITreeItemViewModelResolver _resolver;
        /// <summary>
        /// Optional; when null, the screen-search fallback for region links always fails.
        /// </summary>
        private readonly Module _module;
        public InputValueValidator(ITreeItemViewModelResolver resolver, Module? module = null)
        {
            _resolver = resolver;
            _module = module;
        }
        public bool Validate(IInputValue? value, string name, out string error)
        {
            error = null;
            if (value == null) return true;
            // Each private overload returns true for a value of another kind, so only the matching
            // one can fail. Short-circuiting stops later calls from clearing the failing
            // overload's message.
            return Validate(value as ConstantInputValue, name, out error) && Validate(value as GlobalContextLinkInputValue, name, out error) && Validate(value as RegionLinkInputValue, name, out error);
        }
        /// <summary>
        /// Only a null constant is rejected; any non-null value passes.
        /// </summary>
        private static bool Validate(ConstantInputValue? value, string name, out string error)
        {
            error = null;
            if (value == null) return true;
            if (value.Value == null)
            {
                error = "No '" + name + "' constant value specified";
                return false;
            }
            return true;
        }
        private bool Validate(GlobalContextLinkInputValue value, string name, out string error)
        {
            error = null;
            if (value == null) return true;
            if (value.Context == null)
            {
                error = "No '" + name + "' context specified";
                return false;
            }
            // The context and its property are checked in order, first for presence and then for
            // resolvability, and the first failing step sets the message.
            if (_resolver.Resolve(value.Context.TreeKey) == null)
            {
                error = "Invalid '" + name + "' context";
                return false;
            }
            if (value.Property == null)
            {
                error = "No '" + name + "' context property specified";
                return false;
            }
            if (_resolver.Resolve(value.Property.TreeKey) == null)
            {
                error = "Invalid '" + name + "' context property";
                return false;
            }
            return true;
        }
        private bool Validate(RegionLinkInputValue value, string name, out string error)
        {
            error = null;
            if (value == null) return true;
            if (value.Region == null)
            {
                error = "No '" + name + "' block region specified";
                return false;
            }
            var regionModel = _resolver.Resolve(value.Region.TreeKey);
            if (regionModel == null)
            {
                // A region missing from the tree still passes if the module contains a screen
                // region with a matching field.
                if (TryValidateRegionLinkOnModel(value)) return true;
                error = "Invalid '" + name + "' block region";
                return false;
            }
            if (value.Field == null)
            {
                error = "No '" + name + "' block region field specified";
                return false;
            }
            var resolvedRegion = regionModel.Model as BlockRegion;
            // A field matches by reference or by case-insensitive name. If the resolved model is
            // not a BlockRegion, field stays null and the module fallback is tried.
            var field = resolvedRegion?.GetFields().FirstOrDefault(field => ReferenceEquals(field, value.Field) || string.Equals(field.Name, value.Field.Name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                if (TryValidateRegionLinkOnModel(value)) return true;
                error = "No '" + name + "' block region field specified";
                return false;
            }
            // A field found in the region but not resolvable in the tree still passes when the
            // module fallback succeeds.
            if (_resolver.Resolve(field.TreeKey) == null && !TryValidateRegionLinkOnModel(value))
            {
                error = "Invalid '" + name + "' block region field ";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns false without a module, region or field. Otherwise it scans every screen of
        /// every screen group.
        /// </summary>
        private bool TryValidateRegionLinkOnModel(RegionLinkInputValue value)
        {
            if (_module == null || value.Region == null || value.Field == null) return false;
            foreach (var screen in _module.ScreenGroups.SelectMany(group => group.Screens))
            {
                var regions = screen.GetBlockRegions().ToArray();
                // The region is matched by reference first, then by case-insensitive name; a
                // region "Orders" matches a candidate "orders". The name search is skipped when
                // the region name is blank.
                var resolvedRegion = regions.FirstOrDefault(candidate => ReferenceEquals(candidate, value.Region)) ?? (string.IsNullOrWhiteSpace(value.Region.Name) ? null : regions.FirstOrDefault(candidate => string.Equals(candidate.Name, value.Region.Name, StringComparison.OrdinalIgnoreCase)));
                if (resolvedRegion is null) continue;
                // A screen whose region matches but lacks the field does not end the search; later
                // screens are still tried.
                if (resolvedRegion.GetFields().FirstOrDefault(candidate => ReferenceEquals(candidate, value.Field) || string.Equals(candidate.Name, value.Field.Name, StringComparison.OrdinalIgnoreCase)) != null) return true;
            }
            return false;
        }
    }
}
