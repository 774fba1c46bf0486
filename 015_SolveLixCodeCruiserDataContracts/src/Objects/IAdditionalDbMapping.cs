/*
 * Gets and sets a list of string-to-Guid pairs used as additional database mappings.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Objects
{
    public interface IAdditionalDbMapping
    {
        IEnumerable<KeyValuePair<string, Guid>> GetAdditionalDbMappings();

        void SetAdditionalDbMappings(List<KeyValuePair<string, Guid>> mappings);
    }
}
