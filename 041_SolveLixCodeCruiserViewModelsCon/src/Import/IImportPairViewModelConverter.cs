/*
 * Turns import pairs from the compare contracts into a sequence of import pair view models.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Compare.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
    public interface IImportPairViewModelConverter
    {
        IEnumerable<ImportPairViewModel> Create(IEnumerable<IImportPair> pairs);
    }
}
