/*
 * Builds the collection manager class and interface names from an entity's code name; for example,
 * "Order" gives "OrderCollectionManager" and "IOrderCollectionManager".
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel
{
    public static class ExportNamesExtensions
    {
        public static string GetCollectionManagerClassName(this IEntity entity)
        {
            return $"{entity.CodeName}CollectionManager";
        }

        public static string GetCollectionManagerInterfaceName(this IEntity entity)
        {
            return $"I{entity.CodeName}CollectionManager";
        }
    }
}
