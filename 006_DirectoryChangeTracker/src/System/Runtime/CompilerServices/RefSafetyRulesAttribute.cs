/*
 * Internal module-level attribute, at most one per module, that stores its integer argument in
 * Version.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int f)
        {
            Version = f;
        }
    }
}
