/*
 * Describes an enum type definition with a description, the Guid key of its base data type and a
 * read-only collection of values; Description and BaseDataTypeKey are serialized under the short
 * JSON names given below.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

using System;
using System.Collections.Generic;

using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface IEnumType :
        ITreeItemModel, ISystem, ITypeDefinition, ICodeObject
    {
        [JsonPropertyName("desc")]
        string Description { get; }

        [JsonPropertyName("baseTypeKey")]
        Guid BaseDataTypeKey { get; }

        IReadOnlyCollection<IEnumTypeValue> Values { get; }

        /// <summary>
        /// Takes an IDataTypeManager, so the answer can rest on data types resolved outside the
        /// enum.
        /// </summary>
        bool IsConstantCollection(IDataTypeManager manager);
    }
}
