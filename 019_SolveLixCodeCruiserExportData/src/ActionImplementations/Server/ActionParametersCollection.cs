/*
 * Snapshots a set of action parameters once and answers the questions that shape controller
 * signatures. It splits the parameters into file data and the rest by data type key. For the rest,
 * it reports whether any are sent as body content, whether any hold files, and whether more than
 * one is content.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    public sealed class ActionParametersCollection
    {
        private readonly ActionImplementationParameter[] _parameters;

        public ActionParametersCollection(IEnumerable<ActionImplementationParameter> parameters)
        {
            // ToArray copies the incoming sequence once, so the later queries don't re-run a
            // deferred filter.
            _parameters = parameters.ToArray();
        }

        public bool HasFilesParameters => FileParameters.Any();

        public bool HasFileContent(IExportDataTypeManager typesManager)
        {
            return NonFileParameters.Any(p => typesManager.Manager.IsFileHolder(p));
        }

        public IEnumerable<ActionImplementationParameter> FileParameters => _parameters.Where(p => p.DataTypeKey == DataTypeGuids.FileData);

        public IEnumerable<ActionImplementationParameter> NonFileParameters => _parameters.Where(p => p.DataTypeKey != DataTypeGuids.FileData);

        public bool HasDataContent => NonFileParameters.Any(p => p.SendAsContent);

        /// <summary>
        /// Only non-file parameters are counted: two SendAsContent parameters give true, and one
        /// gives false.
        /// </summary>
        public bool HasMultipleParameterContent => NonFileParameters.Count(p => p.SendAsContent) > 1;
    }
}
