/*
 * Holds a named value that is computed from the resolving IScope each time GetValue is called.
 */
namespace SolveLix.DI.Contracts
{
    using System;

    /// <summary>
    /// Container's Method's Parameter
    /// </summary>
    public sealed class Parameter
    {
        private readonly Func<IScope, object> _getValue;
        /// <summary>
        /// The fixed value is captured in a lambda that ignores the scope, so every GetValue call
        /// returns that same object.
        /// </summary>
        public Parameter(string name, object value)
            : this(name, scope => value)
        {
        }

        public Parameter(string name, Func<IScope, object> getValue)
        {
            Name = name;
            _getValue = getValue;
        }

        public string Name { get; set; }

        public object GetValue(IScope resolver)
        {
            return _getValue(resolver);
        }
    }
}
