/*
 * Describes a permission by name, description and the entity names it covers, and creates a
 * PermissionFactory bound to itself.
 */
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class PermissionDescriptor : IPermissionDescriptor
    {
        /// <summary>
        /// Because this is a params collection, callers can list entity names directly as
        /// arguments; the sequence is stored as given.
        /// </summary>
        public PermissionDescriptor(string name, string description, params IEnumerable<string> entities)
        {
            Name = name;
            Description = description;
            Entities = entities;
            Factory = new PermissionFactory(this);
        }

        public string Name { get; }

        public string Description { get; }

        public IEnumerable<string> Entities { get; }

        public IPermissionFactory Factory { get; }
    }
}
