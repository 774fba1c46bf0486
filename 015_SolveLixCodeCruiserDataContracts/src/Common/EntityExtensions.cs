using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public static class EntityExtensions
    {
        /// <summary>
        /// The key type comes first, only when the entity has a key, followed by one handle per
        /// field; handles may be null.
        /// </summary>
        public static IEnumerable<DataTypeHandle?> GetUsedDataTypes(this IEntity entity, IDataTypeManager typesManager)
        {
            if (entity.HasKey)
            {
                yield return typesManager.GetHandle(entity.KeyDataTypeKey);
            }

            foreach (var field in entity.Fields)
            {
                yield return field.GetDataType(typesManager);
            }
        }

        /// <summary>
        /// Fields the generated API exposes: those not private.
        /// </summary>
        public static IEnumerable<IEntityField> GetAvailableFields(this IEntity entity) =>
            entity.Fields.Where(field => !field.IsPrivate());

        /// <summary>
        /// Available fields whose Read permission is not private.
        /// </summary>
        public static IEnumerable<IEntityField> GetReadableFields(this IEntity entity) =>
            entity.GetAvailableFields().Where(field => field.IsPrivate(SecurityPermission.Read) != true);

        /// <summary>
        /// Fields of the entity's key; none when it has no key.
        /// </summary>
        public static IEnumerable<IEntityField> GetKeyFields(this IEntity entity) =>
            entity.Key?.Fields ?? Enumerable.Empty<IEntityField>();
    }
}
