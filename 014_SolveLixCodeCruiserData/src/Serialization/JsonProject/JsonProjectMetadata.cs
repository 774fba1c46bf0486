/*
 * Carries the JSON serialization type as the only project metadata value.
 */
using System;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Solution;


namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

public sealed class JsonProjectMetadata
{

    public JsonSerializationType Type { get; set; }

}
