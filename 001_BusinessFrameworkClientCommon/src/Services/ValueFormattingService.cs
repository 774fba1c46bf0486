/*
 * Supplies the formatting list to the base formatting service by fetching it from the
 * "valueformatting" controller client. The request waits until Formats is first read, and the
 * result is kept for every later read.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Contracts.Formatting;

namespace BusinessFramework.Client.Common.Services
{
    public sealed class ValueFormattingService : BaseValueFormattingService
    {
        private readonly Lazy<IReadOnlyCollection<ValueFormatting>> _formats;

        public ValueFormattingService(IControllerClientFactory controllerClientFactory)
        {
            Client = controllerClientFactory.Create("valueformatting");
            // With the default Lazy mode, concurrent first reads fetch only once, and an exception
            // from the fetch is cached and rethrown on later reads.
            _formats = new Lazy<IReadOnlyCollection<ValueFormatting>>(GetFormats);
        }

        private IReadOnlyCollection<ValueFormatting> GetFormats()
        {
            return Client.HttpGet<ValueFormatting[]>(Client.RequestUri());
        }

        private IControllerClient Client { get; set; }

        public override IReadOnlyCollection<ValueFormatting> Formats
        {
            get { return _formats.Value; }
        }
    }
}
