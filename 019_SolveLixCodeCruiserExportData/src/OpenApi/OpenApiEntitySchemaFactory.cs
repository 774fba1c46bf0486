/*
 * Turns an entity into an OpenAPI object schema. It walks the entity's available fields, gets each
 * field's schema from the factory chosen for that field's data type handle, and records field
 * names whose required rule is in effect. A field's regex rule becomes the schema pattern, and its
 * permissions set the read-only and write-only flags.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiEntitySchemaFactory : OpenApiSchemaFactory
{
    private readonly IEntityDataType _entityDataType;

    public OpenApiEntitySchemaFactory(IEntityDataType entityDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _entityDataType = entityDataType;
    }

    protected override string DataTypeName => _entityDataType.Entity.Name;

    protected override string DataTypeDescription => _entityDataType.Entity.Description;

    protected override OpenApiSchema CreateSchema()
    {
        var properties = new Dictionary<string, OpenApiSchema>();
        var required = new HashSet<string>();

        // A field whose schema comes back null is skipped entirely, so it is never listed as
        // required even if its required rule is enabled.
        foreach (var field in _entityDataType.Entity.GetAvailableFields())
        {
            var schema = GetFieldSchema(field);
            if (schema is not null)
            {
                if (field.RequiredValidationRule.GetEffectiveEnabled())
                    required.Add(field.Name);

                // Assigning by name means a later field with a duplicate name overwrites the
                // earlier schema, while the required set keeps the name once.
                properties[field.Name] = schema;
            }
        }

        return new OpenApiSchema
        {
            Title = DataTypeName,
            Required = required,
            Type = OpenApiType.Object.Value<string>(),
            Properties = properties,
            Description = DataTypeDescription.ToNull()
        };
    }

    private OpenApiSchema GetFieldSchema(IEntityField field)
    {
        // readOnly is set when every Update permission on the field is private, and writeOnly when
        // every Read permission is private. Only EntityField instances supply a description; other
        // IEntityField implementations pass null.
        return ModelFactory
          .CreateSchemaFactory(ModuleInteraction.GetDataTypeHandle(field))
          .CreateReference(field.Name, (field as EntityField)?.Description, field.RegexValidationRule.GetEffectiveExpression(), field.IsAllPrivate(SecurityPermission.Update), field.IsAllPrivate(SecurityPermission.Read));
    }
}
