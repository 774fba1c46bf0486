/*
 * Base for the per-action JSON serialization contexts. It holds a parent context and the action,
 * and passes member lookup, member naming, value link handling and default values to the parent.
 * Derived contexts override the two virtual member methods for their own link types. Constant
 * coercion is supplied by the closest context up the parent chain that provides it.
 */
using System;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.DatatypeSystem.Contracts;
using IDataTypeManager = SolveLix.DatatypeSystem.Contracts.IDataTypeManager;

namespace SolveLix.CodeCruiser.Data.Actions.Serialization
{
    internal abstract class ActionBaseJsonSerializationContext<TAction> : 
        IInputJsonSerializationContext,
        IInputValueJsonSerializationContext,
        IConstantInputJsonSerializationContext,
        IActionSerializationContextParent
        where TAction : IAction
    {

        protected ActionBaseJsonSerializationContext(IActionSerializationContext parentContext, TAction action)
        {
            ParentContext = parentContext;
            Action = action;
        }

        protected IActionSerializationContext ParentContext { get; }

        protected TAction Action { get; }

        IActionSerializationContext IActionSerializationContextParent.ParentSerializationContext => ParentContext;

        IDataTypeManager IInputJsonSerializationContext.TypesManager => ParentContext.TypesManager;

        /// <summary>
        /// Each read walks the chain again and yields null when no context up the chain offers
        /// constant coercion.
        /// </summary>
        IDataTypeManager IConstantInputJsonSerializationContext.TypeManager =>
            TryFindConstantCoercion(ParentContext, out var mgr, out _) ? mgr : null;

        Func<string, object> IConstantInputJsonSerializationContext.TryResolveEnumMemberConstantByGuid =>
            TryFindConstantCoercion(ParentContext, out _, out var fb) ? fb : null;

        public virtual IInputMember GetInputMember(LinkType type, string name)
        {
            return ParentContext.GetInputMember(type, name);
        }

        public virtual string GetInputMemberSerializationName(IInputMember member)
        {
            return ParentContext.GetInputMemberSerializationName(member);
        }

        /// <summary>
        /// Handles value link.
        /// </summary>
        public IInputValue HandleValueLinkJson(IInputValueJson linkJson)
        {
            return ParentContext.HandleValueLinkJson(linkJson);
        }

        /// <summary>
        /// Creates default input value for the specified inputMember.
        /// </summary>
        public IInputValue CreateDefaultValue(IInputMember member)
        {
            return ParentContext.CreateDefaultValue(member);
        }

        /// <summary>
        /// Both out values stay null when the search finds nothing.
        /// </summary>
        private static bool TryFindConstantCoercion(IActionSerializationContext ctx, out IDataTypeManager mgr, out Func<string, object> fb)
        {
            mgr = null;
            fb = null;
            // The walk starts at the parent, not at this context, and moves up only through
            // contexts that expose a parent. If the first match is itself one of these contexts,
            // reading its properties continues the search above it.
            for (IInputJsonSerializationContext c = ctx; c != null; c = (c as IActionSerializationContextParent)?.ParentSerializationContext)
                if (c is IConstantInputJsonSerializationContext k)
                {
                    mgr = k.TypeManager;
                    fb = k.TryResolveEnumMemberConstantByGuid;
                    return true;
                }

            return false;
        }
    }
}
