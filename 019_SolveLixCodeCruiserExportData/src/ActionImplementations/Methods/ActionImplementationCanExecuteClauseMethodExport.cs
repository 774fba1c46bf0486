/*
 * Describes the can-execute clause method of an action implementation. The constructor passes
 * Clause to the base and then rewrites the signature the caller built. It prefixes the
 * description, takes the name from the implementation and sets the return type to a raw boolean
 * handle.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods
{
    public sealed class ActionImplementationCanExecuteClauseMethodExport<T, TExport> : ActionImplementationMethodExport<T, TExport>, IActionImplementationCanExecuteClauseMethodExport
        where T : ActionImplementation
        where TExport : ActionImplementationExport<T>
    {
        public ActionImplementationCanExecuteClauseMethodExport(MethodSignature<TExport> signature) : base(signature, ActionImplementationMethodType.Clause)
        {
            // Prefixing keeps the caller's text, so "Saves order" becomes "Can execute. Saves
            // order".
            Signature.Description = $"Can execute. {Signature.Description}";
            Signature.Name = Implementation.GetCanExecuteClauseMethodName();
            Signature.ReturnDataType = DataTypeExtensions.GetRawHandle(DataTypeGuids.Bool, false, false);
        }

        public override Type CodeBehindTemplateType => typeof(IActionImplementationCanExecuteClauseMethodExport);
    }
}
