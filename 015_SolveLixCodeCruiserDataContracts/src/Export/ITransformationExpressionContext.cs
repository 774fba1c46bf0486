/*
 * Bundles the usings, type manager, permission container and global-context container that a
 * transformation expression needs while producing code.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface ITransformationExpressionContext
    {
        ICommonUsings Usings { get; }
        
        IExportDataTypeManager TypesManager { get; }

        IExportPermissionsContainer Security { get; }

        IExportGlobalContextsContainer GlobalContexts { get; }
    }
}
