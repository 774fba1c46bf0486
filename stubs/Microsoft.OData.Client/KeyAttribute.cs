// Stand-in for Microsoft.OData.Client.KeyAttribute (the library is not served on NuGet).
using System;
using System.Collections.Generic;

namespace Microsoft.OData.Client
{
    /// <summary>
    /// Names the key property of an entity type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute(string keyName)
        {
            KeyNames = new[] { keyName };
        }

        public IReadOnlyList<string> KeyNames { get; }
    }
}
