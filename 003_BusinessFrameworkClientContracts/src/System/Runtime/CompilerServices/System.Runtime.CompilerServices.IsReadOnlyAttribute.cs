// ReSharper disable once CheckNamespace

namespace System.Runtime.CompilerServices;

/// <summary>
/// Stub attribute for compiler
/// </summary>
internal sealed class IsReadOnlyAttribute : global::System.Attribute;
