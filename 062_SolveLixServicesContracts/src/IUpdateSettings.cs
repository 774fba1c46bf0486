using System;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// A postponed update: version Skip is not offered again before SkipUntil.
    /// </summary>
    public interface IUpdateSettings
    {
        Version Skip { get; set; }

        DateTime SkipUntil { get; set; }
    }
}
