using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    public static class DataObjectPropertyPathExtensions
    {
        /// <summary>
        /// The same path by names, resolved from the given primary entity; a path that does not
        /// resolve there, or an entity that is no data object, keeps the path as it is.
        /// </summary>
        public static DataObjectPropertyPath ConvertToEntity(this DataObjectPropertyPath path, IEntity primaryEntity)
        {
            if (path == null || primaryEntity is not IDataObject dataObject)
                return path;

            return DataObjectPropertyPath.TryParse(path.GetPath(".", p => p.Name), dataObject) ?? path;
        }
    }
}
