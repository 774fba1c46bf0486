/*
 * A component's version number, last update time and changelog link.
 */
using System;

namespace SolveLix.Services.Contracts
{
    public interface IProductComponentVersion
    {
        Version Version { get; }

        DateTime LastUpdated { get; }

        Uri ChangeLog { get; }
    }
}
