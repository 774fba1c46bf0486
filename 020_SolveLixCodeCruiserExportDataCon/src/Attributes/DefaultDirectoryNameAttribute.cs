/*
 * Defines a class-only attribute holding one path string, set at construction and read through
 * Path.
 */
using System;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultDirectoryNameAttribute : Attribute
    {
        public DefaultDirectoryNameAttribute(string path)
        {
            Path = path;
        }
        /// <summary>
        /// Kept exactly as passed, with no check for null or empty.
        /// </summary>
        public string Path { get; private set; }
    }
}
