/*
 * An input value that clones through a context, compares by equality and reports which kind of
 * value it is.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    public interface IInputValue : IContextCloneable<IInputValue>, IEquatable<IInputValue>
    {
        InputValueType Type { get; }
    }
}
