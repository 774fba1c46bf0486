/*
 * Holds a component's version as a four-part System.Version built from the record's parts,
 * together with its update time and changelog link.
 */
using SolveLix.Services.Contracts;
using SolveLix.Versions.Contracts;
using System;

namespace SolveLix.CodeCruiser.Services.Update
{
    internal class ProductComponentVersion : IProductComponentVersion
    {
        public Version Version { get; }

        public DateTime LastUpdated { get; }

        public Uri ChangeLog { get; }


        public ProductComponentVersion(ComponentInfo component)
        {
            // The Version constructor throws if any part is negative.
            Version = new Version(component.Version.Major, component.Version.Minor, component.Version.Build, component.Version.Revision);
            LastUpdated = component.Version.Updated;
            ChangeLog = component.Changelog;
        }
    }
}
