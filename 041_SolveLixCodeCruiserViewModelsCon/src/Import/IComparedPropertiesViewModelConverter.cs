/*
 * Maps compared properties from the compare contracts into view models, one sequence in and one
 * out.
 */
using System.Collections.Generic;
using SolveLix.Compare.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
    public interface IComparedPropertiesViewModelConverter
    {
        IEnumerable<ComparedPropertyViewModel> Convert(IEnumerable<IComparedProperty> properties);
    }
}
