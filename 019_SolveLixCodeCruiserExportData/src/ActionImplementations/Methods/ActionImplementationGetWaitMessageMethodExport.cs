/*
 * Describes the method that returns a server action's waiting message, so T must also be a server
 * action implementation. Like the confirmation variant, it passes Message to the base. It then
 * rewrites the caller's signature with a prefixed description, a name from the implementation and
 * a raw string return type. Both message variants report the same code-behind template type.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods
{
    public sealed class ActionImplementationGetWaitMessageMethodExport<T, TExport> : ActionImplementationMethodExport<T, TExport>, IActionImplementationGetWaitMessageMethodExport
        where T : ActionImplementation, IServerActionImplementation
        where TExport : ActionImplementationExport<T>
    {
        public ActionImplementationGetWaitMessageMethodExport(MethodSignature<TExport> signature) : base(signature, ActionImplementationMethodType.Message)
        {
            Signature.Description = "Get waiting message. " + Signature.Description;
            Signature.Name = Implementation.GetWaitMessageMethodName();
            Signature.ReturnDataType = DataTypeExtensions.GetRawHandle(DataTypeGuids.String, false, false);
        }

        public override Type CodeBehindTemplateType => typeof(IActionImplementationGetMessageMethodExport);

        public bool HasPlaceHolders => Implementation.IsWaitMessageHasPlaceHolders();

        /// <summary>
        /// The text is looked up by the implementation and the fixed key "WaitMessage".
        /// </summary>
        public string GetMessageResourceName(ITransformationContext context) => context.Resources.GetResource(Implementation, "WaitMessage");
    }
}
