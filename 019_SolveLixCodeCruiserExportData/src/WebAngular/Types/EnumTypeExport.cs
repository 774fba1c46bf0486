/*
 * Wraps an enum type for export by inheriting everything from BaseEnumTypeExport and adding only
 * an attribute.
 */
#region Namespaces
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Types;
#endregion

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Types
{
    [JavaScriptExportImportFormat]
    public class EnumTypeExport : BaseEnumTypeExport
    {
        #region Constructors
        /// <summary>
        /// Forwards both arguments unchanged to the base constructor, with no extra processing.
        /// </summary>
        public EnumTypeExport(EnumType data, string serviceName): base(data, serviceName)
        {

        }
        #endregion
    }
}
