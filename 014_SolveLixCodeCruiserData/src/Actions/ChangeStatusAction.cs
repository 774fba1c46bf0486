/*
 * Describes an action that writes one status value into a field of an entity's records, and keeps
 * its inputs in line with the entity key. Changing Entity rebuilds the inputs through
 * RefreshInputs. The status field is looked up by name on each access, and the enum and member are
 * resolved on request from the stored enum, the field's data type and the stored value text.
 * Serialization links the entity and enum through converters and builds its input context from
 * this action.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.Common.Logging;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions
{
    /// <summary>
    /// Sets the status field of the selected records of an entity to one member of a status enum.
    /// Its inputs are the entity key fields.
    /// </summary>
    [Serializable]
    public sealed class ChangeStatusAction : ActionBase
    {
        private IEntity _entity;

        public ChangeStatusAction()
        {
        }

        private ChangeStatusAction(ChangeStatusAction origin, ICloneContext context) : base(origin, context)
        {
            // Assigns the field rather than the Entity setter, so cloning runs no RefreshInputs.
            _entity = origin._entity;
            StatusFieldName = origin.StatusFieldName;
            StatusEnum = origin.StatusEnum;
            StatusValue = origin.StatusValue;
        }

        [JsonPropertyName("$entity")]
        [EntityContractLinkJsonConverter]
        public IEntity Entity
        {
            get => _entity;
            set
            {
                if (_entity == value)
                    return;
                _entity = value;
                RefreshInputs();
            }
        }

        [JsonPropertyName("statusField")]
        public string StatusFieldName { get; set; }

        [JsonPropertyName("$statusEnum")]
        [EnumTypeLinkJsonConverter]
        public EnumType StatusEnum { get; set; }

        [JsonPropertyName("statusValue")]
        public string StatusValue { get; set; }

        [JsonIgnore]
        public IEntityField StatusField => Entity?.Fields?.FirstOrDefault(f => f.Name == StatusFieldName);

        /// <summary>
        /// Falls back to the stored name when the field is not found or is not an EntityField.
        /// </summary>
        [JsonIgnore]
        public string StatusFieldCodeName => (StatusField as Common.EntityField)?.CodeName ?? StatusFieldName;

        /// <summary>
        /// The chosen enum, or else the enum that is the data type of the status field.
        /// </summary>
        public IEnumType ResolveStatusEnum(IDataTypeManager manager)
        {
            // An enum chosen on the action wins over the field's type; otherwise the result is
            // null unless the field's data type, fetched by guid from the manager, is an
            // EnumDataType.
            if (StatusEnum != null)
                return StatusEnum;
            if (manager == null || StatusField == null)
                return null;
            return (manager.GetDataType(StatusField.GetDataType(manager).Guid) as EnumDataType)?.Enum;
        }

        /// <summary>
        /// Member by name (ignoring case) or by its guid text; null when none matches.
        /// </summary>
        public static IEnumTypeValue ResolveMember(IEnumType statusEnum, string value)
        {
            if (statusEnum?.Values == null || string.IsNullOrWhiteSpace(value))
                return null;
            // Names are tried first: value "active" picks a member named "Active". Only when no
            // name matches is the text parsed as a guid and compared with each member's Guid.
            return statusEnum.Values.FirstOrDefault(v => string.Equals(v.Name, value, StringComparison.OrdinalIgnoreCase))
                   ?? statusEnum.Values.FirstOrDefault(v => Guid.TryParse(value, out var guid) && v.Guid == guid);
        }

        /// <summary>
        /// One input per key field of the entity; inputs of fields that left the key are dropped.
        /// </summary>
        public override void RefreshInputs(ITrace trace = null)
        {
            var keyFields = Entity?.Key?.Fields?.ToArray();
            // Without a key the existing inputs are left untouched.
            if (keyFields == null)
                return;

            // The snapshot lets inputs be removed while iterating. This pass also drops inputs
            // with no member, which the next pass needs because it reads i.Member.Name for every
            // input.
            foreach (var input in Inputs.Where(i => i.Member == null || !keyFields.Any(f => f.Name == i.Member.Name)).ToArray())
                Inputs.Remove(input);

            // With key fields Id and Region and inputs for Id and Name, the first pass removes
            // Name and this one adds Region.
            foreach (var field in keyFields.Where(f => Inputs.All(i => i.Member.Name != f.Name)))
                Inputs.Add(new Input(new PropertyInputMember(field, LinkType.EntityKey)));
        }

        public override bool IsMemberSupported(LinkType type) => type is LinkType.EntityKey;

        protected override ActionType GetActionType() => ActionType.ChangeStatus;

        public override IActionItem Clone(ICloneContext context) => new ChangeStatusAction(this, context);

        internal override IInputJsonSerializationContext GetInputJsonSerializationContext(IActionSerializationContext context) =>
            new ChangeStatusActionJsonSerializationContext(context, this);
    }
}
