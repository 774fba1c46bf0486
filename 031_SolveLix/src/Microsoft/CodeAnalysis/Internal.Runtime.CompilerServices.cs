/*
 * Declares attribute types under compiler-known namespaces so this code can carry nullability and
 * ref-safety metadata. NullableAttribute accepts one flag byte or a flag array.
 * NullableContextAttribute stores one flag, and RefSafetyRulesAttribute stores an integer version.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
              AttributeTargets.Class |
              AttributeTargets.Property |
              AttributeTargets.Field |
              AttributeTargets.Event |
              AttributeTargets.Parameter |
              AttributeTargets.ReturnValue |
              AttributeTargets.GenericParameter,
              AllowMultiple = false,
              Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public NullableAttribute(byte b)
        {
            // Wraps the single byte in a one-element array so both constructors leave
            // NullableFlags in the same array shape.
            NullableFlags = new[] { (byte)b };
        }

        public NullableAttribute(byte[] b)
        {
            // Stores the caller's array reference as given, so later changes to that array show
            // through NullableFlags.
            NullableFlags = b;
        }
    }
    [AttributeUsage(
          AttributeTargets.Class |
          AttributeTargets.Struct |
          AttributeTargets.Method |
          AttributeTargets.Interface |
          AttributeTargets.Delegate,
          AllowMultiple = false,
          Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }
    [AttributeUsage(
    AttributeTargets.Module,
    AllowMultiple = false,
    Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int b)
        {
            Version = b;
        }
    }
}
