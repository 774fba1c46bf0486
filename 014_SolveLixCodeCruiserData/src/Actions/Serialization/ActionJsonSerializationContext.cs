/*
 * Three serialization contexts extend the shared action base context so it can resolve the input
 * members specific to custom, delete-entity and wizard actions. On load, GetInputMember turns a
 * link type and name into a member by searching the action's current parameters, key fields or
 * model properties. On save, GetInputMemberSerializationName returns the plain member name for
 * those same link types, so a saved name finds its member again. Any other link type, or a case
 * where the needed part of the action is missing, is passed on to the base context.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions.Serialization
{
    internal sealed class CustomActionJsonSerializationContext : ActionBaseJsonSerializationContext<ICustomAction>
    {
        public CustomActionJsonSerializationContext(IActionSerializationContext parentContext, ICustomAction action)
            : base(parentContext, action)
        {
        }

        #region Input members

        public override IInputMember GetInputMember(LinkType type, string name)
        {
            if (type == LinkType.ActionParameter && Action.Implementation != null)
            {
                // First throws InvalidOperationException when no implementation parameter has the
                // saved name.
                return new ActionParameterInputMember(Action.Implementation.Parameters.First(p => p.Name == name));
            }

            return base.GetInputMember(type, name);
        }

        public override string? GetInputMemberSerializationName(IInputMember member)
        {
            if (member.Type == LinkType.ActionParameter)
            {
                return member.Name;
            }

            return base.GetInputMemberSerializationName(member);
        }

        #endregion Input members
    }

    internal sealed class DeleteEntityActionJsonSerializationContext
        : ActionBaseJsonSerializationContext<DeleteEntityAction>
    {
        public DeleteEntityActionJsonSerializationContext(IActionSerializationContext parentContext, DeleteEntityAction action)
            : base(parentContext, action)
        {
        }

        #region Input members

        public override IInputMember GetInputMember(LinkType type, string name)
        {
            if (type == LinkType.EntityKey && Action.Entity != null)
            {
                // A new wrapper is built on each lookup around the entity key field with that
                // name; a missing name throws, as First does.
                return new PropertyInputMember(Action.Entity.Key.Fields.First(p => p.Name == name), LinkType.EntityKey);
            }

            return base.GetInputMember(type, name);
        }

        public override string? GetInputMemberSerializationName(IInputMember member)
        {
            if (member.Type == LinkType.EntityKey)
            {
                return member.Name;
            }

            return base.GetInputMemberSerializationName(member);
        }

        #endregion Input members
    }

    internal sealed class WizardActionJsonSerializationContext : ActionBaseJsonSerializationContext<WizardAction>
    {
        public WizardActionJsonSerializationContext(IActionSerializationContext parentContext, WizardAction action)
            : base(parentContext, action)
        {
        }

        #region Input members

        public override IInputMember GetInputMember(LinkType type, string name)
        {
            switch (type)
            {
                case LinkType.EntityKey:
                    // Key fields come from the wizard model only when that model is an entity;
                    // otherwise the lookup falls through to the base context.
                    if (Action.Wizard?.Model is IEntity entity)
                    {
                        return new PropertyInputMember(entity.Key.Fields.First(p => p.Name == name), LinkType.EntityKey);
                    }
                    break;

                case LinkType.WizardParameter:
                    if (Action.Wizard is IWizard parametersWizard)
                    {
                        // Wizard parameters are already input members, so the matching one is
                        // returned directly rather than wrapped.
                        return parametersWizard.Parameters.First(p => p.Name == name);
                    }
                    break;

                case LinkType.Field:
                    if (Action.Wizard is IWizard modelWizard)
                    {
                        // Field links resolve against the wizard model's property members, wrapped
                        // with the Field link type.
                        return new PropertyInputMember(modelWizard.Model.PropertyMembers.First(p => p.Name == name), LinkType.Field);
                    }
                    break;
            }

            return base.GetInputMember(type, name);
        }

        public override string? GetInputMemberSerializationName(IInputMember member)
        {
            // Names are written unqualified; Input adds the link type when it builds the link
            // string, so the same name under different types stays distinct.
            switch (member.Type)
            {
                case LinkType.EntityKey:
                case LinkType.WizardParameter:
                case LinkType.Field:
                    return member.Name;
            }

            return base.GetInputMemberSerializationName(member);
        }

        #endregion Input members
    }
}
