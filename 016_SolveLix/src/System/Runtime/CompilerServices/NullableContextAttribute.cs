/*
 * Internal definition of the compiler's default-nullability attribute for types and methods; the
 * constructor stores its single byte in Flag.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method |
        AttributeTargets.Interface | AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte c)
        {
            Flag = c;
        }
    }
}
