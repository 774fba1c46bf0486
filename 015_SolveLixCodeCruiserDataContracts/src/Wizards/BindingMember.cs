using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    /// <summary>
    /// The member a wizard control is bound to: a property of the wizard's model or a wizard
    /// parameter.
    /// </summary>
    [Serializable]
    public sealed class BindingMember
    {
        public BindingMember(ITypedMember member)
        {
            Member = member ?? throw new ArgumentNullException(nameof(member));
        }

        public ITypedMember Member { get; }

        public BindingMemberType Type => Member is IWizardParameter ? BindingMemberType.WizardParameter : BindingMemberType.Property;

        public string Name => Member.Name;

        public string CodeName => Member.CodeName;

        public string DisplayName => (Member as IDisplayedObject)?.DisplayName ?? Member.Name;

        public Guid DataTypeKey => Member.DataTypeKey;

        public DataTypeHandle GetDataType(IDataTypeManager manager) => Member.GetDataType(manager);

        /// <summary>
        /// Writes the member as a JSON link, e.g. "$field(Price)" or "$wizard_param(Count)"; null
        /// for no member.
        /// </summary>
        public static string GetJsonSerializationName(BindingMember member) => member == null
            ? null
            : Links.Json.ToLink(member.Type == BindingMemberType.WizardParameter ? LinkType.WizardParameter : LinkType.Field, member.Name);

        /// <summary>
        /// Reads a member written by GetJsonSerializationName back from the wizard's model
        /// properties or parameters; null when the text is empty or names nothing.
        /// </summary>
        public static BindingMember GetJsonMember(string serializationName, IWizard wizard)
        {
            if (string.IsNullOrEmpty(serializationName))
                return null;

            var (name, type) = Links.Json.ResolveLink(serializationName);
            ITypedMember member = type == LinkType.WizardParameter
                ? wizard.Parameters?.FirstOrDefault(p => p.Name == name)
                : wizard.Model?.PropertyMembers.FirstOrDefault(p => p.Name == name);
            return member == null ? null : new BindingMember(member);
        }
    }
}
