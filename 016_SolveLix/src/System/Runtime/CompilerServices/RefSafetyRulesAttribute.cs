/*
 * Internal module-level attribute for the compiler's ref-safety rules; the constructor stores its
 * integer in Version.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int c)
        {
            this.Version = c;
        }
    }
}
