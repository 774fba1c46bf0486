/*
 * Every settings type exposes a read-write Version, and ISettingsService limits its generic
 * methods to this interface.
 */
using System;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public interface ISettingsData
    {
        Version Version { get; set; }
    }
}
