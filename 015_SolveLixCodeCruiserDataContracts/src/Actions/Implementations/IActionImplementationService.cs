/*
 * Contracts for a named service grouping action implementations; the generic form redeclares the
 * collection with a narrower element type.
 */
using JetBrains.Annotations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    public interface IActionImplementationService : ITreeItemModel, ITreeItemKeyHolder, INamedObject, ITraceObject,
        ISystem, ICodeObject, ICloneable<IActionImplementationService>
    {
        string Description { get; }

        string InterfaceCodeName { get; }

        IReadOnlyCollection<IActionImplementation> Implementations { [UsedImplicitly]get; }
    }

    public interface IActionImplementationService<out T> : IActionImplementationService
        where T : IActionImplementation
    {
        /// <summary>
        /// Hides the base property; since T is covariant, an
        /// IActionImplementationService&lt;IServerActionImplementation&gt; also converts to
        /// IActionImplementationService&lt;IActionImplementation&gt;.
        /// </summary>
        new IReadOnlyCollection<T> Implementations { [UsedImplicitly]get; }
    }
}
