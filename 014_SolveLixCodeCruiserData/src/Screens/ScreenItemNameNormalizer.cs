using System.Linq;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Screens
{
    /// <summary>
    /// Screen items are linked by name (block relations, region inputs), so every item of a
    /// screen needs a name of its own.
    /// </summary>
    public static class ScreenItemNameNormalizer
    {
        /// <summary>
        /// Nameless items get "{Type}", "{Type}1", ... unique within their screen; named items keep
        /// their names.
        /// </summary>
        public static void EnsureScreenItemNames(Module module)
        {
            foreach (var screen in module.ScreenGroups.SelectMany(g => g.Screens))
            {
                var items = screen.Children.Recursive().OfType<ScreenItem>().ToArray();
                var names = items.Select(i => i.Name).Where(n => !string.IsNullOrEmpty(n)).ToList();
                foreach (var item in items.Where(i => string.IsNullOrEmpty(i.Name)))
                {
                    item.Name = NameHelper.GenerateUniqueName(names, item.Type.ToString(), false);
                    names.Add(item.Name);
                }
            }
        }
    }
}
