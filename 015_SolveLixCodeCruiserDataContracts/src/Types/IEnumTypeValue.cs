/*
 * Describes one member of an enum type: its Guid, description, input value, constant value as a
 * string, and a color held as raw bytes.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface IEnumTypeValue : ITreeItemModel, ISystem, ICodeObject
    {
        Guid Guid { get; }
        string Description { get; }
        IInputValue Value { get; }

        string ConstantValue { get; }
        byte[] Color { get; }
    }
}
