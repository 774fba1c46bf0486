/*
 * Input member that pairs a unique typed member with a link type; the wizard refresh uses it for
 * entity key and wizard default inputs.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using LinkType = SolveLix.CodeCruiser.Data.Contracts.Link.LinkType;
using IPropertyMember = SolveLix.DatatypeSystem.Contracts.IUniqueTypedMember;




namespace SolveLix.CodeCruiser.Data.Actions.Inputs
{
    [Serializable]
    public sealed class PropertyInputMember : InputMemberBase<IPropertyMember>
    {
        public PropertyInputMember(IPropertyMember propertyMember, LinkType type) : base(propertyMember, type)
        {
        }
    }
}
