/*
 * Carries the wizard, its module, the control templates and an enum-member resolver that JSON
 * converters for controls, inputs and filter conditions need while a wizard is written or read.
 * All values are captured in the constructor. The explicit interface members expose the module,
 * its type manager and the resolver under the names each contract expects. Input members resolve
 * only for field links, and value-link JSON is refused outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.DataFilter;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    internal readonly struct WizardJsonSerializationContext 
        :IControlJsonSerializationContext
        , IInputJsonSerializationContext
    {
        /// <summary>
        /// Created once from the module and returned by both interfaces'
        /// TryResolveEnumMemberConstantByGuid, so both contracts resolve through the same function.
        /// </summary>
        private readonly Func<string, object> _enumMemberGuidFallback;

        public WizardJsonSerializationContext(Wizard wizard, Module module)
        {
            Wizard = wizard;
            Module = module;
            Controls = ControlTemplatesHelper.Controls;
            _enumMemberGuidFallback = EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(module);
        }

        Contracts.Wizards.IWizard IControlJsonSerializationContext.Wizard
            => Wizard;
        public Wizard Wizard { get; }
        Contracts.Solution.IModule IControlJsonSerializationContext.Module
            => Module;
        private Module Module { get; }
        public IReadOnlyList<IControlTemplate> Controls { get; }

        Func<string, object> IControlJsonSerializationContext.TryResolveEnumMemberConstantByGuid
            => _enumMemberGuidFallback;

        /// <summary>
        /// The two directions pass the same link kinds in swapped order: runtime to JSON for
        /// writing, JSON to runtime for reading.
        /// </summary>
        public FilterJsonSerializationContext GetFilterContextForSerialization()
        {
            return Wizard.GetFilterSetSerializationContext(Module, Links.Runtime, Links.Json);
        }

        public FilterJsonSerializationContext GetFilterContextForDeserialization()
        {
            return Wizard.GetFilterSetSerializationContext(Module, Links.Json, Links.Runtime);
        }

        IDataTypeManager IInputJsonSerializationContext.TypesManager => Module.GetTypesManager();

        IDataTypeManager IConstantInputJsonSerializationContext.TypeManager =>
            Module.GetTypesManager();

        Func<string, object> IConstantInputJsonSerializationContext.TryResolveEnumMemberConstantByGuid =>
            _enumMemberGuidFallback;

        /// <summary>
        /// Only field links resolve. The name must match a property member of the wizard's model
        /// exactly, otherwise First throws InvalidOperationException. Any other link type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        IInputMember IInputJsonSerializationContext.GetInputMember(LinkType type, string name)
        {
            switch (type)
            {
                case LinkType.Field:
                {
                    var property =
                        Wizard.Model.PropertyMembers.First(p => p.Name == name);
                    return new PropertyInputMember(
                        property
                        , LinkType.Field
                    );
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// A field member serializes under its plain Name, so the name round-trips through the
        /// lookup in GetInputMember; other types throw.
        /// </summary>
        string IInputJsonSerializationContext.GetInputMemberSerializationName(IInputMember member)
        {
            switch (member.Type)
            {
                case LinkType.Field:
                {
                    return member.Type == LinkType.Field
                        ? member.Name
                        : throw new ArgumentOutOfRangeException(nameof(member), member.Type, null);
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(member), member.Type, null);
            }
        }


        /// <summary>
        /// Always throws, so any call aborts the current operation with a JsonException that
        /// includes the link JSON.
        /// </summary>
        public IInputValue HandleValueLinkJson(IInputValueJson linkJson)
        {
            throw new JsonException($"Cannot handle link json. {linkJson}");
        }

        /// <summary>
        /// Ignores the member and returns the one shared default value instance.
        /// </summary>
        public IInputValue CreateDefaultValue(IInputMember member)
        {
            return DefaultInputValue.Instance;
        }
    }
}
