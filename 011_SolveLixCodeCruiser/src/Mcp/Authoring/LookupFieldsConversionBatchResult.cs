/*
 * Get-only result of converting a batch of lookup fields. It splits the outcome into fields
 * converted now, fields that were already converted, and fields that failed.
 */
using System.Collections.Generic;

using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
    internal sealed class LookupFieldsConversionBatchResult
    {
        public LookupFieldsConversionBatchResult(
            IReadOnlyList<LookupFieldConversionResult> converted,
            IReadOnlyList<LookupFieldConversionResult> alreadyConverted,
            IReadOnlyList<LookupFieldConversionFailure> failures)
        {
            Converted = converted;
            AlreadyConverted = alreadyConverted;
            Failures = failures;
        }

        /// <summary>
        /// Converted and AlreadyConverted share one result type, so only the list an entry sits in
        /// shows which case it was.
        /// </summary>
        public IReadOnlyList<LookupFieldConversionResult> Converted { get; }

        public IReadOnlyList<LookupFieldConversionResult> AlreadyConverted { get; }

        public IReadOnlyList<LookupFieldConversionFailure> Failures { get; }
    }
}
