/*
 * Carries the entity exports for an OData client under the fixed base name "DomainODataClient".
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.WinClient
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class DomainODataClientExport : NamedTextTransformExportData
    {

        #region Constructors

        /// <summary>
        /// Entities is stored as given and, having a public setter, can be swapped after
        /// construction; null is not rejected.
        /// </summary>
        public DomainODataClientExport(IReadOnlyCollection<IEntityExport> entities):base("DomainODataClient")
        {
            Entities = entities;
        }

        #endregion

        #region Properties

        public IReadOnlyCollection<IEntityExport> Entities { get; set; }

        #endregion
    }
}
