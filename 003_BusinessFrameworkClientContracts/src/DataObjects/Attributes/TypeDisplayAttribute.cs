using System;

namespace BusinessFramework.Client.Contracts.DataObjects.Attributes
{
    /// <summary>
    /// Names the resource class holding "&lt;TypeName&gt;_TypeDisplayName" for the business type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TypeDisplayAttribute(Type resourceType) : Attribute
    {
        public Type ResourceType { get; } = resourceType;
    }
}
