/*
 * Declares a factory contract that builds an ActionImplementationServiceAreaViewModel for a given
 * IActionImplementationServiceViewModel parent.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IActionImplementationServiceAreaViewModelFactory
    {
        ActionImplementationServiceAreaViewModel Create(IActionImplementationServiceViewModel parent);
    }
}
