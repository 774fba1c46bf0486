/*
 * Wraps an action export with the member names a screen view model needs for it, plus the
 * data-block regions its inputs are linked to. Names are derived once in the constructor from the
 * action name in PascalCase. For an action named X they are DoX and CanExecuteX.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

public sealed class ScreenViewModelActionExport<T> : IScreenViewModelActionExport where T : ActionExport
{
    public ScreenViewModelActionExport(T action)
    {
        Action = action;
        var name = Action.Name.ToPascalCase();
        PropertyName = name.ToPascalCase();
        DoMethodName = $"Do{name}";
        CanExecuteMethodName = $"CanExecute{name}";
    }

    public string PropertyName { get; }
    public string DoMethodName { get; }

    public string GetDoMethodClrReturnType(IExportDataTypeManager typesManager)
    {
        return Action.GetClrReturnTypeName(typesManager);
    }

    public string CanExecuteMethodName { get; }

    public bool DependOnDataBlocks
    {
        // True as soon as any input has a linked region.
        get { return Action.Inputs.Any(i => i.LinkedRegion != null); }
    }

    public IEnumerable<BlockRegion> GetDependRegions()
    {
        return Action.Inputs.Where(i => i.LinkedRegion != null)
            .Select(i => i.LinkedRegion)
            .Distinct();
    }

    /// <summary>
    /// Groups inputs by linked region and maps each region to the first data block whose
    /// BlockRegion matches it under ==. Regions with no matching block are dropped. The query is
    /// lazy and is re-evaluated on each enumeration.
    /// </summary>
    public IEnumerable<DependOnDataBlock> GetDependDataBlocks(IReadOnlyCollection<ScreenDataBlockViewModelExport> dataBlocks)
    {
        return Action.Inputs
            .Where(i => i.LinkedRegion != null)
            .GroupBy(i => i.LinkedRegion)
            .Select(group =>
                {
                    var db = dataBlocks.FirstOrDefault(d => d.BlockRegion == group.Key);
                    if (db != null)
                    {
                        return new DependOnDataBlock(db);
                    }
                    return null;
                })
            .Where(db => db != null);
    }

    public T Action { get; }
    /// <summary>
    /// Exposes the typed action through the interface as its ActionExport base.
    /// </summary>
    ActionExport IScreenViewModelActionExport.Action
    {
        get { return Action; }
    }

    public ScreenDataBlockViewModelExport ParentDataBlock { get; set; }
}
