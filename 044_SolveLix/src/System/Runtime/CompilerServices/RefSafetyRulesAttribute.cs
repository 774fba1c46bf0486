namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// This is a minimal compiler polyfill for the csc generated RefSafetyRulesAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RefSafetyRulesAttribute"/> class.
        /// </summary>
        /// <param name="d">A csc specific RefSafetyRulesAttribute version value.</param>
        public RefSafetyRulesAttribute(int d)
        {
            // The compiler supplies this value; the polyfill only exists so the attribute type can
            // be found when the target framework lacks it.
            this.Version = d;
        }
    }
}
