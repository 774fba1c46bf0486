/*
 * Plain JSON project serialization context: it reports the json type and the .json extension, and
 * passes streams and the caller's options straight to JsonSerializer.
 */
#nullable enable

using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Json;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Contexts;

[SuppressMessage( category: "Style", checkId: "IDE0290:Use primary constructor" )]
public sealed class JsonProjectSerializationJsonContext : 
    ProjectSerializationJsonContext
{
    public override JsonSerializationType SerializationType => JsonSerializationType.json;

    public override string FileExtension => ".json";

    public override void Serialize<T> (Stream stream, T obj, JsonSerializerOptions? options)
        => JsonSerializer.Serialize( stream, obj, options );

    /// <summary>
    /// The null-forgiving operator only silences the compiler; a JSON null literal still comes back
    /// as null.
    /// </summary>
    public override T Deserialize<T>(Stream stream, JsonSerializerOptions? options)
        => JsonSerializer.Deserialize<T>( stream, options )!;

}
