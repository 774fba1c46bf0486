/*
 * Enumeration with two cases, Regular and SingleDatabase.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public enum CatalogSchemaTranslation
    {
        Regular,
        SingleDatabase
    }
}
