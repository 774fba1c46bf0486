/*
 * Supplies what control JSON serialization works with: the module, the wizard, the read-only list
 * of control templates, and a string-to-object function for resolving enum member constants.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;

using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    public interface IControlJsonSerializationContext
    {
        IModule Module { get; }
        IWizard Wizard { get; }
        IReadOnlyList<IControlTemplate> Controls { get; }
        Func<string, object> TryResolveEnumMemberConstantByGuid { get; }
    }
}
