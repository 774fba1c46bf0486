using System.Collections.Generic;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Contexts
{
    /// <summary>
    /// A shared context that generated code sees, with properties and names for its interface and
    /// variable.
    /// </summary>
    public interface IGlobalContext: ITreeItemModel, ICodeObject
    {
        /// <summary>
        /// Gets the common usage.
        /// </summary>
        CommonUsageAreas CommonUsage { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        IReadOnlyCollection<IGlobalContextProperty> Properties { get; }

        /// <summary>
        /// Gets the name of the interface code.
        /// </summary>
        /// <value>
        /// The name of the interface code.
        /// </value>
        string InterfaceCodeName { get; }

        /// <summary>
        /// Gets the name of the variable code.
        /// </summary>
        /// <value>
        /// The name of the variable code.
        /// </value>
        string VariableCodeName { get; }
    }
}
