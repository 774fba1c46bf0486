/*
 * Reconciles a list of inputs against a wizard or an action implementation. It drops inputs whose
 * members no longer exist, adds inputs that are missing, and writes each change to a trace. The
 * wizard overload first makes a removal pass, recording the keys and parameters that survive. The
 * add pass then uses those records, and region links recorded from key inputs let re-added keys
 * keep their region. Fields match by reference or by name ignoring case, and two further methods
 * stamp member names before serialization and turn them into links afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.Common;
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using static SolveLix.CodeCruiser.Data.Contracts.Expressions.Links;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;




namespace SolveLix.CodeCruiser.Data.Actions.Inputs
{
    public static class InputsExtensions
    {
        /// <summary>
        /// Changes inputs in place. Any member type other than entity key, wizard default or wizard
        /// parameter throws ArgumentOutOfRangeException. A null wizard returns before the list is
        /// touched.
        /// </summary>
        public static void RefreshInputs(this IList<IInput> inputs, IWizard wizard, bool addKey, bool addWizardParameters, ITrace trace = null)
        {
            if (trace == null)
            {
                trace = EmptyTrace.Instance;
            }

            if (wizard == null)
            {
                return;
            }

            var existedKeys = new List<IEntityField>();
            var existedWizardParameters = new List<IWizardParameter>();
            // Keyed by member name ignoring case, so a key re-added as "Id" finds a link stored
            // under "ID".
            var propertyLinks = new Dictionary<string, RegionLinkInputValue>(StringComparer.OrdinalIgnoreCase);

            // Iterates over a snapshot because the loop removes entries from inputs.
            foreach (var i in inputs.ToArray())
            {
                if (i?.Member == null)
                {
                    inputs.Remove(i);
                    trace.WriteLine("Input without member was removed");
                    continue;
                }

                switch (i.Member.Type)
                {
                    case LinkType.EntityKey:
                        // Recorded before the validity check, so the link outlives the removal of
                        // its input.
                        if (i.Value is RegionLinkInputValue regionLink)
                        {
                            propertyLinks[i.Member.Name] = regionLink;
                        }

                        var key = (IEntityField)((PropertyInputMember)i.Member).Value;

                        // A key stays only if the model has a matching property member. When the
                        // model is an entity with key fields, one of those fields must also match;
                        // if the model is not an entity or has no key, the last test yields null,
                        // not false, and the key stays.
                        if (wizard?.Model == null || !ContainsPropertyMember(wizard.Model.PropertyMembers, key) || (wizard.Model as IEntity)?.Key?.Fields?.Any(k => FieldsMatch(k, key)) == false)
                        {
                            inputs.Remove(i);
                            trace.WriteLine($"Primary key for '{i.Member.Name}' was removed");
                        }
                        else
                        {
                            // Stores the model's own field instance when one matches, so the add
                            // pass compares against current members.
                            existedKeys.Add(ResolvePropertyMember(wizard.Model.PropertyMembers, key) ?? key);
                        }

                        break;
                    case LinkType.WizardDefault:
                        var @default = (IEntityField)((PropertyInputMember)i.Member).Value;

                        if (wizard?.Model == null || !ContainsPropertyMember(wizard.Model.PropertyMembers, @default))
                        {
                            inputs.Remove(i);
                            trace.WriteLine($"Default value for '{i.Member.Name}' was removed");
                        }

                        break;
                    case LinkType.WizardParameter:
                        // Uses the parameter collection's Contains, not name matching.
                        if (wizard?.Parameters == null || !wizard.Parameters.Contains((IWizardParameter)i.Member))
                        {
                            inputs.Remove(i);
                            trace.WriteLine($"Wizard parameter for '{i.Member.Name}' was removed");
                        }
                        else
                        {
                            existedWizardParameters.Add((IWizardParameter)i.Member);
                        }
                        break;
                    case LinkType.ActionParameter:
                    case LinkType.None:
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Each wizard parameter not already present gets an input with an empty region link.
            if (addWizardParameters)
            {
                foreach (var wizardParameter in wizard.Parameters.Where(p => !existedWizardParameters.Contains(p)))
                {
                    inputs.Add(new Input(wizardParameter, new RegionLinkInputValue(null, null)));
                    trace.WriteLine($"Wizard parameter for '{wizardParameter.Name}' was added");
                }
            }

            if (addKey)
            {
                var entity = wizard?.Model as IEntity;

                if (entity != null)
                {
                    var keyFields = entity.Key?.Fields;

                    // Returning here ends the method, but wizard parameters added above remain in
                    // the list.
                    if (keyFields == null)
                    {
                        trace.WriteLine($"Wizard '{wizard.Name}' has no key fields for '{entity.Name}'.");
                        return;
                    }

                    // A key field matching a surviving key input, by reference or by name, is not
                    // added twice.
                    foreach (var field in keyFields.Where(f => !existedKeys.Any(k => FieldsMatch(k, f))))
                    {
                        propertyLinks.TryGetValue(field.Name, out var link);

                        var member = new PropertyInputMember(field, LinkType.EntityKey);
                        // Without a recorded link the new key input has a null value.
                        var value = link == null ? null : RebindRegionLink(link, field);
                        inputs.Add(new Input(member, value));
                        trace.WriteLine($"Primary key for '{field.Name}' was added");
                    }
                }
            }
        }

        private static bool ContainsPropertyMember(IEnumerable<IUniqueTypedMember> members, IEntityField field)
        {
            return members
                .OfType<IEntityField>()
                .Any(candidate => FieldsMatch(candidate, field));
        }

        private static IEntityField ResolvePropertyMember(IEnumerable<IUniqueTypedMember> members, IEntityField field)
        {
            return members
                .OfType<IEntityField>()
                .FirstOrDefault(candidate => FieldsMatch(candidate, field));
        }

        /// <summary>
        /// Reference equality first, then name ignoring case, so "OrderId" matches "ORDERID".
        /// </summary>
        private static bool FieldsMatch(IEntityField left, IEntityField right)
        {
            return ReferenceEquals(left, right) || string.Equals(left.Name, right.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rebuilds a recorded link against the region's own field of the same name, falling back
        /// to the given field. A link with no region gives null, so such a key gets no value.
        /// </summary>
        private static IInputValue RebindRegionLink(RegionLinkInputValue link, IEntityField field)
        {
            if (link.Region == null)
            {
                return null;
            }

            var resolvedField = link.Region
                .GetFields()
                .FirstOrDefault(candidate => FieldsMatch(candidate, field))
                ?? field;

            return new RegionLinkInputValue(link.Region, resolvedField);
        }

        /// <summary>
        /// Same reconciliation for action implementation parameters. A null implementation empties
        /// the list, and any member type other than action parameter throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static void RefreshInputs(this IList<IInput> inputs, IActionImplementation actionImplementation, ITrace trace = null)
        {
            if (trace == null)
            {
                trace = EmptyTrace.Instance;
            }

            if (actionImplementation == null)
            {
                inputs.Clear();
                return;
            }

            var existed = new List<IActionImplementationParameter>();

            foreach (var i in inputs.ToArray())
            {
                switch (i.Member.Type)
                {
                    case LinkType.ActionParameter:
                        // Membership uses the Parameters collection's Contains on the wrapped
                        // parameter.
                        if (!actionImplementation.Parameters.Contains(((ActionParameterInputMember)i.Member).Value))
                        {
                            inputs.Remove(i);
                            trace.WriteLine($"Action parameter for '{i.Member.Name}' was removed");
                        }
                        else
                        {
                            existed.Add(((ActionParameterInputMember)i.Member).Value);
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Each implementation parameter not kept above is added with a null value.
            foreach (var p in actionImplementation?.Parameters.Where(p => !existed.Contains(p)))
            {
                inputs.Add(new Input(new ActionParameterInputMember(p), null));
                trace.WriteLine($"Action parameter for '{p.Name}' was added");
            }
        }

        /// <summary>
        /// Keeps inputs of the given link type and casts them to Input; Cast throws
        /// InvalidCastException if an element is not an Input. It stamps each one's
        /// MemberForSerialization with its member name and sorts by that name before building the
        /// list.
        /// </summary>
        public static List<Input> GetInputsForSerialization<T>(this List<T> inputs, LinkType linkType) where T : IInput
        {
            return inputs
                .Where(i => i.Member?.Type == linkType)
                .Cast<Input>()
                .ForEach(i => i.MemberForSerialization = i.Member.Name)
                .OrderBy(i => i.MemberForSerialization)
                .ToList()
                .NullIfEmpty();
        }

        /// <summary>
        /// Rewrites each MemberForSerialization through Json.ToLink with the given link type,
        /// reversing the plain-name stamping.
        /// </summary>
        public static IEnumerable<Input> HandleInputsAfterSerialization(this IEnumerable<Input> inputs, LinkType linkType)
        {
            return inputs
                .ForEach(i => i.MemberForSerialization = Json.ToLink(linkType, i.MemberForSerialization));
        }
    }
}
