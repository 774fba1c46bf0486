/*
 * Contract for one typed parameter of an action implementation, with its data type, a settable
 * usage mask and a settable flag to send it as content.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using JetBrains.Annotations;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    public interface IActionImplementationParameter : ITreeItemModel, ITreeItemKeyHolder, INamedObject, ITraceObject,
        ISystem, IUniqueTypedMember, ITypedMember, ICodeObject, ITyped, IUniqueIndexedMember
    {
        DataTypeHandle DataType { get; }

        ActionParameterUsingType Usage { get; set; }

        bool SendAsContent { get; set; }
    }
}
