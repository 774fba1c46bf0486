/*
 * Builds the tree of import view models from import pairs, with parent links, using the derived
 * class's factory for each node.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public abstract class ImportPairViewModelConverter : IImportPairViewModelConverter
   {
       public IEnumerable<ImportPairViewModel> Create(IEnumerable<IImportPair> pairs)
       {
           // Top-level nodes have no parent.
           return Create(null, pairs);
       }

       private IEnumerable<ImportPairViewModel> Create(ImportPairViewModel parent, IEnumerable<IImportPair> pairs)
       {
           // The top level is a lazy iterator, so each enumeration creates new view models; child
           // levels are fixed into arrays at once.
           foreach (var pair in pairs)
           {
               var viewModel = CreateViewModel(parent, pair);
               if (pair.HasChildren)
                   viewModel.Children = Create(viewModel, pair.Children).ToArray();
               yield return viewModel;
           }
       }

       protected abstract ImportPairViewModel CreateViewModel(ImportPairViewModel parent, IImportPair pair);
   }
}
