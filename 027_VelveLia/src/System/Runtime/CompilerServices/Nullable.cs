/*
 * Declares internal nullable-annotation and ref-safety-rules attribute types in
 * System.Runtime.CompilerServices. C# looks these types up by name when the features are used.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// A single flag is wrapped in a one-element array, so both constructors store the same
        /// shape.
        /// </summary>
        public NullableAttribute(byte flag)
        {
            NullableFlags = new byte[]{flag};
        }

        public NullableAttribute(byte[] flags)
        {
            // The array is stored as given, without copying.
            NullableFlags = flags;
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int version)
        {
            this.Version = version;
        }
    }
}
