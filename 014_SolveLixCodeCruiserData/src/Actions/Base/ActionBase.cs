/*
 * Base of actions that carry inputs, kept for both binary and JSON serialization. In JSON the
 * action type is written first as "type", an optional image as "img" and the concrete Input items
 * as "inputs". The custom serialization hooks then pass each input a context, which a subclass may
 * replace with its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Common.Logging;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Base
{
    /// <summary>
    /// Action with inputs; its kind is written as "type" and decides the class it is read into.
    /// </summary>
    [Serializable]
    public abstract class ActionBase : ActionItem, IAction, ICustomJsonSerializable<IActionSerializationContext>
    {
        /// <summary>
        /// _inputs is the stored list, and _inputsList is a non-serialized AdvList wrapper over it
        /// that Inputs rebuilds lazily after binary deserialization.
        /// </summary>
        private List<IInput> _inputs;
        [NonSerialized]
        private AdvList<IInput> _inputsList;
        [OptionalField]
        private ResImagePackLink _imageLink;

        protected ActionBase()
        {
        }

        protected ActionBase(ActionBase origin, ICloneContext context) : base(origin, context)
        {
            Shortcut = origin.Shortcut;
            _imageLink = origin._imageLink;
            // Each input is cloned with the same context and the image link is copied by
            // reference; a null input list stays null.
            _inputs = origin._inputs?.Select(i => i.Clone(context)).ToList();
        }

        [JsonIgnore]
        public override WorkActionItemType Type => WorkActionItemType.Action;

        /// <summary>
        /// Order -3 writes the type before the other properties, and it has no setter because the
        /// concrete class supplies it through GetActionType.
        /// </summary>
        [JsonPropertyName("type")]
        [JsonPropertyOrder(-3)]
        public ActionType ActionType => GetActionType();

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ShortcutKey Shortcut { get; set; }

        /// <summary>
        /// Image of the action; the default links none and the export picks one by action type.
        /// </summary>
        [JsonIgnore]
        public ResImagePackLink ImageLink { get => _imageLink ?? ResImagePackLink.Default; set => _imageLink = value; }

        [JsonPropertyName("img")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal ResImagePackLink ImageLinkForSerialization
        {
            // The default image is written as nothing, and a missing or null img reads back as
            // Default, which ImageLink also falls back to.
            get => ImageLink.IsDefault ? null : ImageLink;
            set => ImageLink = value ?? ResImagePackLink.Default;
        }

        /// <summary>
        /// Creates the backing list and its wrapper on first use, so actions built with the
        /// parameterless constructor still have a list to add to.
        /// </summary>
        [JsonIgnore]
        public AdvList<IInput> Inputs => _inputsList ??= new AdvList<IInput>(_inputs ??= []);

        IAdvList<IInput> IAction.Inputs => Inputs;

        [JsonPropertyName("inputs")]
        [JsonPropertyOrder(20)]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [ListAsObjectJsonConverter(typeof(Input))]
        internal List<Input> InputsForSerialization
        {
            // Only items of the concrete Input class are written; other IInput implementations are
            // left out of the JSON.
            get => _inputs?.OfType<Input>().ToList().NullIfEmpty();
            // Reading appends to Inputs instead of replacing it, and creates the backing list if
            // needed.
            set => Inputs.AddRange(value);
        }

        protected abstract ActionType GetActionType();

        public virtual void RefreshInputs(ITrace trace = null)
        {
        }

        public virtual bool IsMemberSupported(LinkType type) => false;

        /// <summary>
        /// The base has no parameters, so it throws for every input member.
        /// </summary>
        public virtual int GetParameterIndex(IInputMember inputMember) =>
            throw new NotSupportedException($"{GetType().Name} has no parameters");

        /// <summary>
        /// Actions whose inputs name their own members wrap the owner's context in one of theirs.
        /// </summary>
        internal virtual IInputJsonSerializationContext GetInputJsonSerializationContext(IActionSerializationContext context) => context;

        /// <summary>
        /// Both hooks derive the input context once and hand it to each input that implements the
        /// custom serialization interface; other inputs are skipped.
        /// </summary>
        void ICustomJsonSerializable<IActionSerializationContext>.BeforeJsonSerialization(IActionSerializationContext context)
        {
            var inputContext = GetInputJsonSerializationContext(context);
            foreach (var input in Inputs.OfType<ICustomJsonSerializable<IInputJsonSerializationContext>>())
                input.BeforeJsonSerialization(inputContext);
        }

        void ICustomJsonSerializable<IActionSerializationContext>.AfterJsonDeserialization(IActionSerializationContext context, JsonSerializerOptions options)
        {
            var inputContext = GetInputJsonSerializationContext(context);
            foreach (var input in Inputs.OfType<ICustomJsonSerializable<IInputJsonSerializationContext>>())
                input.AfterJsonDeserialization(inputContext, options);
        }

        /// <summary>
        /// CleanUp needs no context and reaches the same inputs.
        /// </summary>
        void ICustomJsonSerializable<IActionSerializationContext>.CleanUp()
        {
            foreach (var input in Inputs.OfType<ICustomJsonSerializable<IInputJsonSerializationContext>>())
                input.CleanUp();
        }
    }
}
