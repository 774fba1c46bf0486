using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.Data.Actions.Serialization
{
    internal sealed class ChangeStatusActionJsonSerializationContext : ActionBaseJsonSerializationContext<ChangeStatusAction>
    {
        public ChangeStatusActionJsonSerializationContext(IActionSerializationContext parentContext, ChangeStatusAction action) : 
            base(parentContext, action)
        {
        }

        public override IInputMember GetInputMember(LinkType type, string name)
        {
            if (type == LinkType.EntityKey && Action.Entity != null)
            {
                // Key members resolve to the entity's key field by exact, case-sensitive
                // name; First throws when the name is absent. A null Key throws here too.
                return new PropertyInputMember(Action.Entity.Key.Fields.First(p => p.Name == name), LinkType.EntityKey);
            }
            return base.GetInputMember(type, name);
        }

        /// <summary>
        /// Key members are written under their plain name, matching the lookup in
        /// GetInputMember.
        /// </summary>
        public override string GetInputMemberSerializationName(IInputMember member)
        {
            if (member.Type == LinkType.EntityKey)
                return member.Name;
            return base.GetInputMemberSerializationName(member);
        }
    }
}
