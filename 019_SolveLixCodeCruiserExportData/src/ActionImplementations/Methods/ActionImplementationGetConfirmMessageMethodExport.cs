/*
 * Describes the method that returns an action's confirmation message. The constructor passes
 * Message as the method type, then rewrites the caller's signature with a prefixed description, a
 * name from the implementation and a raw string return type. Templates can read whether the
 * message has placeholders. They can also ask the transformation context for the message's
 * resource name.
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
    public sealed class ActionImplementationGetConfirmMessageMethodExport<T, TExport> : ActionImplementationMethodExport<T, TExport>, IActionImplementationGetConfirmMessageMethodExport
        where T : ActionImplementation
        where TExport : ActionImplementationExport<T>
    {
        public ActionImplementationGetConfirmMessageMethodExport(MethodSignature<TExport> signature) : base(signature, ActionImplementationMethodType.Message)
        {
            Signature.Description = $"Get confirmation message. {Signature.Description}";
            Signature.Name = Implementation.GetConfirmMessageMethodName();
            Signature.ReturnDataType = DataTypeExtensions.GetRawHandle(DataTypeGuids.String, false, false);
        }

        public override Type CodeBehindTemplateType => typeof(IActionImplementationGetMessageMethodExport);

        public bool HasPlaceHolders => Implementation.IsConfirmMessageHasPlaceHolders();

        /// <summary>
        /// The lookup uses the implementation and the fixed key "ConfirmationMessage", while the
        /// wait-message export uses "WaitMessage" for the same action.
        /// </summary>
        public string GetMessageResourceName(ITransformationContext context) => context.Resources.GetResource(Implementation, "ConfirmationMessage");
    }
}
