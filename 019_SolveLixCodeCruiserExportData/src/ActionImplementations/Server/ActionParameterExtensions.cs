/*
 * Adds a fluent ToCollection step, so a filtered parameter sequence can become an
 * ActionParametersCollection in one expression, as the server action export's constructor does.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    public static class ActionParameterExtensions
    {
        public static ActionParametersCollection ToCollection(this IEnumerable<ActionImplementationParameter> parameters)
        {
            return new ActionParametersCollection(parameters);
        }
    }
}
