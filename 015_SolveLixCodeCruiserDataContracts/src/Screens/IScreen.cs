/*
 * A displayed screen item with read-only parameters and a code name for its parameter set.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    public interface IScreen : IScreenItem, IDisplayedObject
    {
        IReadOnlyCollection<IScreenParameter> Parameters { get; }

        string ParametersCodeName { get; }
    }
}
