/*
 * Creates the area view model for a given IGlobalContextViewModel parent.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IGlobalContextAreaViewModelFactory
    {
        GlobalContextAreaViewModel Create(IGlobalContextViewModel parent);
    }
}
