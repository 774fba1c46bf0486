using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations
{
    /// <summary>
    /// Panel of an action implementation parameter.
    /// </summary>
    public sealed class ActionImplementationParameterProperties : TypedBaseProperties<ActionImplementationParameter, ActionImplementationParameterViewModel>
    {
        /// <summary>
        /// The data type combo offers only the parameter data types from this list.
        /// </summary>
        public override IEnumerable<DataTypeDescriptor> Types => TypesCollectionManager.ActionImplementationParameterDataTypes;
    }
}
