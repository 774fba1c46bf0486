/*
 * A secured screen block in the tree with an optional data source and filter, an inline switch, a
 * block type and supported action kinds; it can clone itself and list its permissions.
 */
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks
{
    public interface IScreenBlock : ITreeItemModel, ISecured
    {
        /// <summary>
        /// Nullable, so a block may have no data source at all.
        /// </summary>
        IDataSource? DataSource { get; set; }

        bool HasSourceFilter { get; }

        string SourceFilter { get; set; }
        
        bool Inline { get; set; }
        
        bool SupportWizard { get; }

        ScreenBlockType Type { get; }

        ActionType[] SupportedActionTypes { get; }

        IScreenBlock Clone();

        IEnumerable<Permission> GetPermissions();
    }
}
