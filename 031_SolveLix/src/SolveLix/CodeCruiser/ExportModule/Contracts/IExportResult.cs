/*
 * Result of an export: a preview URL and an optional expiry time.
 */
using VelveLia.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    [AsResolveFactoryParameter]
    public interface IExportResult
    {
        Uri PreviewUrl { get; }

        /// <summary>
        /// Nullable, so a result may carry no expiry.
        /// </summary>
        DateTime? PreviewExpires { get; }
    }
}
