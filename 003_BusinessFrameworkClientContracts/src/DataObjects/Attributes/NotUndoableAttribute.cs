using System;

namespace BusinessFramework.Client.Contracts.DataObjects.Attributes
{
    /// <summary>
    /// The field is left out of the edit-level snapshots, so CancelEdit does not restore it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NotUndoableAttribute : Attribute
    {
    }
}
