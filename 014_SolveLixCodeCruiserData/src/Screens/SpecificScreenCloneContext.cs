/*
 * Clones screen items, redirecting links that point outside the subtree being cloned. Such links
 * are resolved by name among all items of the given screen.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Screens {
    public class SpecificScreenCloneContext : CloneContext {
        private readonly Screen _screen;
        private readonly IScreenItem _cloneParent;

        public SpecificScreenCloneContext(Screen screen, IScreenItem cloneParent) {
            _screen = screen;
            _cloneParent = cloneParent;
        }

        /// <summary>
        /// Non-links, and links whose target lies inside _cloneParent's descendants, go to the base
        /// with isLink false. Any other link is replaced by the first item in _screen whose name
        /// and type match, or by null if there is none.
        /// </summary>
        public override T GetCloneItem<T>(T item, bool isLink) {
            if (!isLink || _cloneParent.Children.Recursive().Contains((IScreenItem)(object)item)) {
                return base.GetCloneItem(item, false);
            }

            var name = ((IScreenItem)(object)item).Name;
            return (T)(object)_screen.Children.Recursive()
                .OfType<T>()
                .OfType<IScreenItem>()
                .FirstOrDefault(i => i.Name == name);
        }
    }
}
