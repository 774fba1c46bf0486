/*
 * Collects the services that the declarations need, leaving out nulls; Distinct relies on the
 * equality defined by UsedService.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    public static class InputDeclarationExtensions
    {
        public static UsedService[] GetUsedServices(this IEnumerable<InputDeclaration> inputs)
        {
            return inputs.Where(i => i.UsedService != null).Select(i => i.UsedService).Distinct().ToArray();
        }
    }
}
