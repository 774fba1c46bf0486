/*
 * Builds Microsoft.OpenApi model objects such as parameters, responses, references and schema
 * references, and merges per-path operation tuples into path items. Every parameter helper ends in
 * the schema-based CreateParameter overload. Reference-based objects obtain their OpenApiReference
 * from CreateReference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources;
using SolveLix.Common;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiModelFactory : IOpenApiModelFactory
{
    public OpenApiMediaType CreateMediaTypeReference(string referenceId)
    {
        return new OpenApiMediaType {Schema = CreateSchemaReference(referenceId, null, null)};
    }

    /// <summary>
    /// The key parameter is required, sits in the query and is named by the Key constant. Its
    /// description lists the entity's key field names joined with ", ", for example "Id, Version".
    /// Its schema is string-typed and built with the entity's name and description.
    /// </summary>
    public OpenApiParameter CreateKeyParameter(IEntity entity)
    {
        return CreateParameter(
            CrudOperationRequestParameter.Key.Value<string>(),
            string.Format(Messages.KeyParameterDescription,
                string.Join(", ", entity.GetKeyFields().Select(field => field.Name))),
            typeof(string).ToOpenApiSchema(entity.Name, entity.Description),
            ParameterLocation.Query,
            true);
    }

    public OpenApiParameter CreateParameter(string name, string description, OpenApiSchema schema,
        ParameterLocation parameterLocation, bool required = false)
    {
        return new OpenApiParameter
        {
            Name = name,
            In = parameterLocation,
            Description = description.ToNull(),
            Required = required,
            Schema = schema
        };
    }

    /// <summary>
    /// Converts the CLR type to a schema, passing uniqueItems, nonNegative and acceptedValues
    /// through to ToOpenApiSchema, then delegates to the schema overload with the requested
    /// location and required flag.
    /// </summary>
    public OpenApiParameter CreateParameter(string name, string description, Type type,
        ParameterLocation parameterLocation = ParameterLocation.Query,
        bool isRequired = false, bool? uniqueItems = null, bool nonNegative = false, IEnumerable<string> acceptedValues = null)
    {
        return CreateParameter(name, description, type.ToOpenApiSchema(null, null, null, false, false, uniqueItems,
                nonNegative, null, false, false, acceptedValues),
            parameterLocation, isRequired);
    }

    /// <summary>
    /// Tuples with a null operation are dropped and the rest are grouped by path; GroupBy keeps the
    /// order in which paths first appear. The method is lazy, so nothing is built until the caller
    /// iterates. For example, ("/a",Put,op1), ("/a",Get,op2), ("/b",Put,null) yields only "/a"
    /// holding both operations.
    /// </summary>
    public IEnumerable<(string, OpenApiPathItem)> CreatePathItems(
        IEnumerable<(string, OperationType, OpenApiOperation)> operations)
    {
        var grouping = operations
            .Where(operation => operation.Item3 != null)
            .GroupBy(operation => operation.Item1);

        foreach (var group in grouping)
        {
            var pathItem = new OpenApiPathItem();
            foreach (var operation in group) pathItem.AddOperation(operation.Item2, operation.Item3);

            yield return (group.Key, pathItem);
        }
    }

    public OpenApiReference CreateReference(ReferenceType type, string id)
    {
        return new OpenApiReference {Type = type, Id = id};
    }

    public OpenApiResponse CreateResponse(string description, string mediaType, OpenApiSchema schema)
    {
        var response = new OpenApiResponse {Description = description};

        response.Content[mediaType] = new OpenApiMediaType {Schema = schema};
        return response;
    }

    public OpenApiResponse CreateResponseReference(string referenceId)
    {
        return new OpenApiResponse {Reference = CreateReference(ReferenceType.Response, referenceId)};
    }

    /// <summary>
    /// A bare $ref schema is returned when no extra attribute is requested. Because OpenAPI 3.0
    /// ignores properties placed beside a $ref, any title, description, pattern or flag goes on an
    /// outer schema whose allOf holds the reference. For example, ("Order") gives just the
    /// reference, while ("Order", "Data") gives a wrapper titled "Data".
    /// </summary>
    public OpenApiSchema CreateSchemaReference(string referenceId, string title = null, string description = null,
        string pattern = null, bool readOnly = false, bool writeOnly = false)
    {
        var schema = new OpenApiSchema {Reference = CreateReference(ReferenceType.Schema, referenceId)};
        if (title == null && description == null && pattern == null && !readOnly && !writeOnly) return schema;

        schema = new OpenApiSchema
        {
            Title = title,
            Pattern = pattern,
            ReadOnly = readOnly,
            WriteOnly = writeOnly,
            AllOf = new[] {schema},
            Description = description.ToNull()
        };
        return schema;
    }
}
