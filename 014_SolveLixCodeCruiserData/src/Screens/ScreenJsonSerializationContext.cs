/*
 * Serves as the single JSON context for the blocks, actions and inputs of one screen within one
 * module. Type lookups go to the module's type manager on each call, while the enum-member GUID
 * resolver is built once in the constructor and reused. Input members can only be resolved for
 * entity keys, and region links are rebuilt by looking up the region and then the field by name on
 * the screen.
 */
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using System;
using System.Linq;
using System.Text.Json;

using IDataTypeManager =
    SolveLix.DatatypeSystem.Contracts.IDataTypeManager;

using IScreenBlockJsonSerializationContext =
    SolveLix.CodeCruiser.Data.ScreenBlocks.IScreenBlockJsonSerializationContext;

using IEntityField =
    SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField;

/// <summary>
/// <see cref="ScreenBlock"/>, <see cref="Screen"/>, <see cref="Action"/>
/// These three things can each save and load <see cref="InputValue"/>s.
/// In some cases, one loads that another will save.
/// Therefore, they're all unified under a single serialization context, which
/// contains one screen and one module.
/// </summary>
namespace SolveLix.CodeCruiser.Data.Screens {
    internal sealed class ScreenJsonSerializationContext :
        IScreenBlockJsonSerializationContext,
        IActionSerializationContext,
        IInputJsonSerializationContext,
        IInputValueJsonSerializationContext,
        IConstantInputJsonSerializationContext
    {
        /// <summary>
        /// Built once per context from the module and handed out through
        /// TryResolveEnumMemberConstantByGuid.
        /// </summary>
        private readonly Func<string, object> _enumMemberGuidFallback;

        public ScreenJsonSerializationContext(Screen screen, Module module) {
            Screen = screen;
            Module = module;
            _enumMemberGuidFallback =
                DataFilter.EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(module);
        }

        public Screen Screen { get; }
        public Module Module { get; }
        IDataTypeManager IInputJsonSerializationContext.TypesManager => Module.GetTypesManager();
        IDataTypeManager IConstantInputJsonSerializationContext.TypeManager => Module.GetTypesManager();
        Func<string, object> IConstantInputJsonSerializationContext.TryResolveEnumMemberConstantByGuid => _enumMemberGuidFallback;

        /// <summary>
        /// Only entity-key members are supported; they are resolved by name against Screen. Any
        /// other link type throws ArgumentOutOfRangeException.
        /// </summary>
        IInputMember IInputJsonSerializationContext.GetInputMember(LinkType type, string name) {
            return type switch {
                LinkType.EntityKey => ScreenCrudActionAuthoring.ResolveEntityKeyInputMember(Screen, name),
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        /// <summary>
        /// Acts as the inverse of GetInputMember: an entity-key member is written under its plain
        /// Name, so reading that name back resolves the same member.
        /// </summary>
        string IInputJsonSerializationContext.GetInputMemberSerializationName(IInputMember member) {
            return member.Type switch {
                LinkType.EntityKey => member.Name,
                _ => throw new ArgumentOutOfRangeException(nameof(member), member.Type, null)
            };
        }

        /// <summary>
        /// Only region-link JSON is accepted, and any other link JSON raises JsonException.
        /// </summary>
        public IInputValue HandleValueLinkJson(IInputValueJson linkJson) {
            return linkJson switch {
                RegionLinkInputValue.Json regionJson =>
                    GetBlockRegion(regionJson),

                _ => throw new JsonException($"Unknown Json link {linkJson}")
            };
        }

        /// <summary>
        /// The member is not used: every default is an empty region link with no region and no
        /// field.
        /// </summary>
        public IInputValue CreateDefaultValue(IInputMember member) {
            return new RegionLinkInputValue(null, null);
        }

        /// <summary>
        /// Matches the region on RegionName and then the field inside that region on FieldName,
        /// taking the first match each time. If the region is not found, both the region and the
        /// field are null. If only the field is missing, the region is kept and the field is null.
        /// No exception is thrown in either case.
        /// </summary>
        private RegionLinkInputValue GetBlockRegion(RegionLinkInputValue.Json json) {
            var region = Screen.GetBlockRegions()
                .FirstOrDefault(r => r.Name == json.RegionName);

            var field = region?.GetFields().FirstOrDefault(f => f.Name == json.FieldName);
            return new RegionLinkInputValue(region, field);
        }
    }
}
