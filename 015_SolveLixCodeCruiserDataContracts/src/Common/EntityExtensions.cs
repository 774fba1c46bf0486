using System.Collections.Generic;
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
    }
}
