/*
 * Keeps a delete action tied to one entity and keeps its inputs in step with that entity's primary
 * key fields, one EntityKey input per key field. Setting Entity triggers RefreshInputs, which
 * first drops inputs whose field is no longer a key field of the entity and then adds inputs for
 * key fields that have none. Region link values from earlier inputs are carried over by member
 * name and re-pointed at the matching field. RebindEntityReference and the cloning constructor set
 * the entity field directly, so neither of them refreshes inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Data.Actions
{
    /// <summary>
    /// Represents delete entity action
    /// </summary>
    [Serializable]
    public sealed class DeleteEntityAction : ActionBase
    {
        private IEntity _entity;
        private bool _allowMultipleDelete;

        /// <summary>
        /// Creates new instance of <see cref="DeleteEntityAction"/> class
        /// </summary>
        public DeleteEntityAction()
        {
        }

        /// <summary>
        /// Clones <see cref="DeleteEntityAction"/> instance
        /// </summary>
        public DeleteEntityAction(DeleteEntityAction origin, ICloneContext context) :
            base(origin, context)
        {
            // The clone points at the same entity instance as origin; assigning the field rather
            // than Entity skips RefreshInputs.
            AllowMultipleDelete = origin.AllowMultipleDelete;
            _entity = origin._entity;
        }

        /// <summary>
        /// gets or sets delete entity
        /// </summary>
        [EntityContractLinkJsonConverter]
        public IEntity Entity
        {
            get => _entity;
            set
            {
                // Assigning the instance already held, including null over null, does nothing, so
                // inputs are refreshed only on a real change.
                if (_entity == value) return;
                _entity = value;
                // perform inputs refresh
                RefreshInputs();
            }
        }

        /// <summary>
        /// Swaps the entity without touching inputs; null and the instance already held are
        /// ignored, so this can never clear the entity.
        /// </summary>
        internal void RebindEntityReference(IEntity entity)
        {
            if (entity == null || ReferenceEquals(_entity, entity))
                return;

            _entity = entity;
        }

        /// <summary>
        /// gets or sets allow multiple entities delete mode
        /// </summary>
        [JsonPropertyName("multiple")]
        public bool AllowMultipleDelete
        {
            get => _allowMultipleDelete;
            set => _allowMultipleDelete = value;
        }

        public override void RefreshInputs(ITrace trace = null)
        {
            trace ??= SolveLix.Common.Logging.EmptyTrace.Instance;
            // With no entity, the existing inputs are left as they are.
            if (Entity == null) return;

            var fields = Entity.Fields;
            if (fields == null)
            {
                Inputs.Clear();
                trace.WriteLine($"Entity '{Entity.Name}' has no fields; inputs cleared");
                return;
            }

            // Key fields that already have an input, stored as the entity's own field instance
            // where one matches.
            List<IEntityField> existedKeys = [];

            // Region link values keyed by member name, ignoring case, so a link survives when its
            // input is removed and the same key field is added back in the second pass.
            var existedLinks = new Dictionary<string, RegionLinkInputValue>(StringComparer.OrdinalIgnoreCase);

            // remove inputs that no longer belong to the current entity.
            foreach (var input in Inputs.ToArray())
            {
                if (input?.Member == null)
                {
                    Inputs.Remove(input);
                    continue;
                }

                // This action supports only key members, so any other member type throws rather
                // than being dropped.
                if (input.Member.Type != LinkType.EntityKey)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // The link is saved before the field check so it can be reused even if this input
                // is removed just below.
                if (input.Value is RegionLinkInputValue link)
                    existedLinks[input.Member.Name] = link;

                // Assumes every EntityKey member is a PropertyInputMember wrapping an
                // IEntityField; any other shape throws InvalidCastException.
                var field = (IEntityField)((PropertyInputMember)input.Member).Value;
                // An input is kept only if its field matches both a field of the entity and a key
                // field; a null Key counts as no match, so a key-less entity loses all its inputs
                // here.
                if (!ContainsEntityField(fields, field) || Entity.Key?.Fields?.Any(k => FieldsMatch(k, field)) != true)
                {
                    Inputs.Remove(input);
                    trace.WriteLine($"Primary key for '{input.Member.Name}' was removed");
                    continue;
                }

                existedKeys.Add(ResolveEntityField(fields, field) ?? field);
            }

            // add inputs that are not presented
            if (Entity.Key?.Fields == null)
            {
                // The loop above has already removed every input in this case, so the action is
                // left with no inputs.
                trace.WriteLine($"Entity '{Entity.Name}' has no key fields; skipping key inputs");
                return;
            }

            // Adds key fields with no match in existedKeys; e.g. with key fields Id and Code and a
            // kept input for "id", only Code gets a new input.
            foreach (var field in Entity.Key.Fields.Where(f => existedKeys.All(k => !FieldsMatch(k, f))))
            {
                existedLinks.TryGetValue(field.Name, out var existedLink);
                // A saved link is rebound to this field; with no saved link, or a saved link
                // without a region, the input gets a null value.
                Inputs.Add(new Input(new PropertyInputMember(field, LinkType.EntityKey), existedLink == null ? null : RebindRegionLink(existedLink, field)));
                trace.WriteLine($"Primary key for '{field.Name}' was added");
            }
        }

        private static bool ContainsEntityField(IEnumerable<IEntityField> fields, IEntityField field)
        {
            return fields.Any(candidate => FieldsMatch(candidate, field));
        }

        private static IEntityField ResolveEntityField(IEnumerable<IEntityField> fields, IEntityField field)
        {
            return fields.FirstOrDefault(candidate => FieldsMatch(candidate, field));
        }

        /// <summary>
        /// Same instance or names equal ignoring case, so "Id" and "ID" count as one field.
        /// </summary>
        private static bool FieldsMatch(IEntityField left, IEntityField right)
        {
            return ReferenceEquals(left, right) || string.Equals(left.Name, right.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Re-points a saved link at the region's field that matches the key field, falling back to
        /// the key field itself when the region has none.
        /// </summary>
        private static IInputValue RebindRegionLink(RegionLinkInputValue link, IEntityField field)
        {
            if (link.Region == null)
                return null;

            var actualField = link.Region.GetFields()
                .FirstOrDefault(candidate => FieldsMatch(candidate, field)) ?? field;
            return new RegionLinkInputValue(link.Region, actualField);
        }

        /// <summary>
        /// Check whether action supports entity member
        /// </summary>
        public override bool IsMemberSupported(LinkType type) => type is LinkType.EntityKey;

        protected override ActionType GetActionType()
        {
            return ActionType.DeleteEntity;
        }

        public override IActionItem Clone(ICloneContext context)
        {
            return new DeleteEntityAction(this, context);
        }

        internal override IInputJsonSerializationContext GetInputJsonSerializationContext(IActionSerializationContext context)
        {
            return new DeleteEntityActionJsonSerializationContext(context, this);
        }
    }
}
