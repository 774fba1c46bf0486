/*
 * Wraps an action owner so its names gain fixed text before and after, and unwraps such wrappers
 * again. The wrapper forwards action data to the wrapped owner and builds Name, CodeName and the
 * method prefix as prefix + owner value + postfix; wrappers can nest, and GetOrigin walks the
 * chain back to the first owner that is not a wrapper.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.Common.Collections;
using SolveLix.Common.Logging;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public static class WorkActionExtensions
    {
        public static IActionOwner GetWrapper(this IActionOwner owner, string? prefix = null,
            string? postfix = null, string? resourcePrefix = null)
        {
            return new ActionOwnerWrapper(prefix, owner, postfix, resourcePrefix);
        }

        public static IActionOwner GetOrigin(this IActionOwner owner)
        {
            while (owner is ActionOwnerWrapper wrapper) owner = wrapper.Owner;

            return owner;
        }

        private sealed class ActionOwnerWrapper : IActionOwner
        {
            /// <summary>
            /// Null texts are stored as empty strings, so no null part reaches
            /// ResourceHelper.GetResourceName.
            /// </summary>
            public ActionOwnerWrapper(string? prefix, IActionOwner owner, string? postfix, string? resourcePrefix)
            {
                ResourcePrefix = resourcePrefix ?? string.Empty;
                Prefix = prefix ?? string.Empty;
                Owner = owner;
                Postfix = postfix ?? string.Empty;
            }

            public IActionOwner Owner { get; }

            /// <summary>
            /// Example: prefix "Edit", owner name "Order" and postfix "Panel" give
            /// "EditOrderPanel"; assigning a name throws.
            /// </summary>
            public string Name
            {
                get => Prefix + Owner.Name + Postfix;
                set => throw new NotSupportedException();
            }

            /// <summary>
            /// Name normalization is unsupported and throws for any input.
            /// </summary>
            public string GetNormalizedName(string originalName)
            {
                throw new NotSupportedException();
            }

            public string GetNormalizedDisplayName(string originalDisplayName)
            {
                throw new NotSupportedException();
            }

            private string ResourcePrefix { get; }

            private string Postfix { get; }

            private string Prefix { get; }

            public bool HasActions => Owner.HasActions;

            public IAdvList<IActionItem> Actions => Owner.Actions;

            public ActionType[] SupportedActionTypes => Owner.SupportedActionTypes;

            public string GetResourcePrefix()
            {
                // Here the extra resource prefix comes first, ahead of the name prefix and the
                // owner's own resource prefix.
                return ResourceHelper.GetResourceName(new[] {ResourcePrefix, Prefix, Owner.GetResourcePrefix(), Postfix});
            }

            public string GetMethodPrefix()
            {
                return Prefix + Owner.GetMethodPrefix() + Postfix;
            }

            public string CodeName => Prefix + Owner.CodeName + Postfix;
        }
    }
}
