using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Services
{
    public sealed partial class SolutionCleanupService
    {
        /// <summary>
        /// Points the property's value formatting at the module's own formatting: the same
        /// instance, else the one of that name, else none.
        /// </summary>
        private static void HandleWrongFormatting(Module module, ISupportValueFormatting property, ITrace trace)
        {
            if (property.Formatting != null)
            {
                property.Formatting = module.Formats.FirstOrDefault(f => f == property.Formatting)
                    ?? module.Formats.FirstOrDefault(f => f.Name == property.Formatting.Name);
            }
        }
    }
}
