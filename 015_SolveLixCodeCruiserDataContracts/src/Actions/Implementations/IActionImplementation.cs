/*
 * Contract for one action implementation, giving display text, a parameter collection, image link,
 * confirmation text and an optional result type, with security, cloning and database mapping
 * coming from the inherited interfaces.
 */
using JetBrains.Annotations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    public interface IActionImplementation : ITreeItemModel, ITreeItemKeyHolder, INamedObject, ITraceObject, ISystem,
        ISecured, ICodeObject, ICloneable<IActionImplementation>, IDbMappedObject
    {
        string DisplayName { get; }

        IReadOnlyCollection<IActionImplementationParameter> Parameters { get; }

        string Description { get; set; }

        ResImagePackLink ImageLink { get; }

        string ConfirmMessage { get; }

        bool HasResultDataType { get; }

        bool McpEnabled { get; set; }

        /// <summary>
        /// Settable like Description and McpEnabled; the remaining members are read-only.
        /// </summary>
        DataTypeHandle ResultDataType { get; set; }
    }
}
