/*
 * Pairs a runtime Type with the name used to write it in C# code, and ToString returns that name.
 */
using System;
using SolveLix.Common;

namespace SolveLix.Data
{
    public struct PrimitiveType
    {
        public PrimitiveType(Type type, string codeName = null) : this()
        {
            // When no name is given, the name comes from GetTypeCodeName instead.
            CodeName = codeName 
                       ?? type.GetTypeCodeName(false);
            Type     = type;
        }

        public string CodeName { get; private set; }

        public Type Type { get; private set; }

        public override string ToString()
        {
            return CodeName;
        }
    }
}
