/*
 * Holds a version to skip and a SkipUntil time for update handling.
 */
using System;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public class UpdateSettings : IUpdateSettings
    {
        public UpdateSettings()
        {
            // Starts at construction time on the local clock.
            SkipUntil = DateTime.Now;
        }

        public Version Skip { get; set; }

        public DateTime SkipUntil { get; set; }
    }
}
