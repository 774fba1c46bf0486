/*
 * Fetches a JSON version document from the configured URL and turns each entry with a known
 * component id into a product component. The options given to the constructor decide whether a
 * request is made and how long it may run, and every failure path returns an empty array instead
 * of throwing.
 */
using SolveLix.Services.Contracts;
using SolveLix.Versions.Contracts;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

namespace SolveLix.CodeCruiser.Services.Update
{
    /// <summary>
    /// Implements the version service interface.
    /// </summary>
    /// <seealso cref="SolveLix.Services.Contracts.IVersionService" />
    public class VersionService : IVersionService
    {
        /// <summary>
        /// Lets JSON property names match regardless of letter case; one instance is shared by all
        /// services.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };

        private readonly AppUpdaterOptions _options;

        public VersionService(AppUpdaterOptions _options)
        {

            this._options = _options;
        }

        public IEnumerable<IProductComponent> GetComponents()
        {
            // No request is made when options are missing, updates are disabled or the URL is
            // empty.
            if (_options is null || !_options.Enabled || string.IsNullOrEmpty(_options.VersionUrl))
            {
                return Array.Empty<IProductComponent>();
            }

            try
            {
                // The timeout is at least one second, so a zero or negative setting becomes 1.
                using var client = new HttpClient()
                {
                    Timeout = TimeSpan.FromSeconds(Math.Max(1, _options.RequestTimeoutSeconds))
                };

                // Blocks the calling thread until the response arrives.
                var result = client.GetStringAsync(_options.VersionUrl).GetAwaiter().GetResult();

                var info = JsonSerializer.Deserialize<SolveLix.Versions.Contracts.VersionsInfo>(result, JsonOptions);
                if (info?.Components is null || info.Components.Length == 0)
                {
                    return Array.Empty<IProductComponent>();
                }

                // Each ProductComponent is built here, inside this method, not when the caller
                // enumerates the result. An entry whose id matches no ProductComponentType, such as
                // a newer component, is skipped.
                return info.Components.Where(componentInfo => Enum.GetValues<ProductComponentType>().Any(type => type.Id() == componentInfo.Id))
                    .Select(componentInfo => new ProductComponent(componentInfo)).ToArray();
            }
            catch
            {
                // Any network, timeout or JSON error is swallowed here and reported as no
                // components.
                return Array.Empty<IProductComponent>();
            }
        }
    }
}
