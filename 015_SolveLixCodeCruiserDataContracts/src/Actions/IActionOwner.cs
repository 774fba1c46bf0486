/*
 * Contract for a named code object that holds action items, lists the action types it supports,
 * and supplies resource and method name prefixes.
 */
using SolveLix.Common.Collections;
using JetBrains.Annotations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public interface IActionOwner : INamedObject, ICodeObject
    {
        [UsedImplicitly]
        bool HasActions { get; }

        IAdvList<IActionItem> Actions { [UsedImplicitly]get; }

        ActionType[] SupportedActionTypes { get; }

        string GetResourcePrefix();

        [CanBeNull]
        string GetMethodPrefix();
    }
}
