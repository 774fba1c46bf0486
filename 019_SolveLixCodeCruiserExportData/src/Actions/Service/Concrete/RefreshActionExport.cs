/*
 * A refresh action export. It either refreshes the named blocks or, when no list is given,
 * refreshes globally. It takes no inputs and returns the Void type.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class RefreshActionExport : ActionExport
    {
        public RefreshActionExport(string name, List<string> refreshingBlocks) : base(name, null, false)
        {
            RefreshingBlocks = refreshingBlocks;
        }

        /// <summary>
        /// Only a null list means global. An empty list is not global and names no blocks.
        /// </summary>
        public bool IsGlobalRefresh
        {
            get
            {
                return RefreshingBlocks == null;
            }
        }

        public List<string> RefreshingBlocks { get; private set; }

        public override ActionType ActionType
        {
            get { return ActionType.Refresh; }
        }

        public override string GetClrReturnTypeName(IExportDataTypeManager typesManager)
        {
            return typesManager.GetTypeCodeName(DataTypeGuids.Void, false, false);
        }
    }
}
