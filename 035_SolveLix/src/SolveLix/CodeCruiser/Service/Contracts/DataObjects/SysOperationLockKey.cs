using System;

namespace SolveLix.CodeCruiser.Service.Contracts.DataObjects;

/// <summary>
/// Key of an operation lock: the operation and the context (e.g. the object) it is held on.
/// </summary>
[Serializable]
public sealed record SysOperationLockKey(string OperationName, string OperationContext);
