/*
 * Describes the action (Do) method of an action implementation. Unlike the clause and message
 * variants, it leaves the caller's signature unchanged and only passes the Action method type to
 * the base.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Common;
using System;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods
{
    public sealed class ActionImplementationDoMethodExport<T, TExport> : ActionImplementationMethodExport<T, TExport>, IActionImplementationDoMethodExport
        where T : ActionImplementation
        where TExport : ActionImplementationExport<T>
    {
        public ActionImplementationDoMethodExport(MethodSignature<TExport> signature) : base(signature, ActionImplementationMethodType.Action)
        {
        }

        public override Type CodeBehindTemplateType => typeof(ActionImplementationDoMethodExport<T, TExport>);
    }
}
