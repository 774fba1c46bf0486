/*
 * Flips the selection of a whole collection at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public static class ImportPairViewModelExtensions
   {
      public static void Toggle(this IEnumerable<ImportPairViewModel> collection)
      {
         var coll = collection.ToArray();
         // If any item is explicitly false, all are selected; otherwise all are cleared. Example:
         // [true, null] clears both.
         var value = coll.Any(m => m.Selected == false);
         foreach (var c in coll)
            c.Selected = value;
      }
   }
}
