using System;
using System.Threading;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    /// <summary>
    /// When the host already has an <see cref="IConstantInputJsonSerializationContext"/>, scope it so
    /// nested <see cref="InputExtensions.HandleAfterSerialization(IInputValue, DatatypeSystem.Contracts.DataTypeHandle)"/>
    /// calls that do not receive an explicit <see cref="IInputValueJsonSerializationContext"/> can still resolve enum GUIDs.
    /// </summary>
    public static class ConstantInputCoercionAmbient
    {
        /// <summary>
        /// AsyncLocal keeps the pushed context per async flow, so parallel deserializations do not
        /// see each other's context.
        /// </summary>
        static readonly AsyncLocal<IConstantInputJsonSerializationContext?> Current =
            new AsyncLocal<IConstantInputJsonSerializationContext?>();

        public static IConstantInputJsonSerializationContext? TryGet() => Current.Value;

        public static IDisposable Push(IConstantInputJsonSerializationContext context)
        {
            // The previous value is captured before replacing it so Dispose can restore it.
            var scope = new Scope(context, Current.Value);
            Current.Value = context;
            return scope;
        }

        sealed class Scope : IDisposable
        {
            readonly IConstantInputJsonSerializationContext _pushed;
            readonly IConstantInputJsonSerializationContext? _previous;

            public Scope(IConstantInputJsonSerializationContext pushed, IConstantInputJsonSerializationContext? previous)
            {
                _pushed = pushed;
                _previous = previous;
            }

            public void Dispose()
            {
                // Restores only if this scope's context is still current; if a later push was not
                // disposed, this dispose does nothing.
                if (!ReferenceEquals(Current.Value, _pushed))
                    return;
                Current.Value = _previous;
            }
        }
    }
}
