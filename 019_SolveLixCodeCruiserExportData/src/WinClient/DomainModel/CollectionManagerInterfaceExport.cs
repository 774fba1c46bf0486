/*
 * Generates the collection manager interface by reusing every member of CollectionManagerExport.
 * Only the name changes, to "I<CodeName>CollectionManager".
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel
{
    public sealed class CollectionManagerInterfaceExport : CollectionManagerExport
    {
        public CollectionManagerInterfaceExport(IEntity entity)
            : base(entity, entity.GetCollectionManagerInterfaceName())
        {
        }
    }
}
