/*
 * Builds resource names by joining their parts with underscores.
 */
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    public static class ResourceHelper
    {
        private const string ResourcePartsSeparator = "_";
    
        public static string GetResourceName(params string[] names)
        {
            // Null and empty parts are skipped: ("Main", null, "Title") gives "Main_Title", and no
            // parts give "".
            return string.Join(ResourcePartsSeparator, names.Where(s => !string.IsNullOrEmpty(s)));
        }
    }
}
