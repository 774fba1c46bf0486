/*
 * Builds OpenAPI schemas for data types backed directly by a CLR type by passing the CLR type, the
 * handle's nullable and collection flags and the caller's options to ToOpenApiSchema. Unlike the
 * other schema factories, it has no shared base class and emits no named component reference.
 */
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiClrSchemaFactory : IOpenApiSchemaFactory
{
    private readonly ClrDataType _clrDataType;
    private readonly DataTypeHandle _dataTypeHandle;

    public OpenApiClrSchemaFactory(ClrDataType clrDataType, DataTypeHandle dataTypeHandle)
    {
        _clrDataType = clrDataType;
        _dataTypeHandle = dataTypeHandle;
    }

    /// <summary>
    /// A CLR type has no component of its own, so its reference is the inline schema.
    /// </summary>
    public OpenApiSchema Create(string title, string description, string pattern = null, bool readOnly = false, bool writeOnly = false)
    {
        // The handle decides nullability and collection shape, while the caller supplies the
        // pattern and the read-only and write-only flags.
        return _clrDataType.ClrType.ToOpenApiSchema(title, description, isNullable: _dataTypeHandle.IsNullable, collection: _dataTypeHandle.IsCollection, pattern: pattern, isReadOnly: readOnly, writeOnly: writeOnly);
    }

    public OpenApiSchema CreateReference(string title, string description, string pattern = null, bool readOnly = false, bool writeOnly = false)
    {
        // Callers that ask for a reference to a CLR type get the full inline schema.
        return Create(title, description, pattern, readOnly, writeOnly);
    }
}
