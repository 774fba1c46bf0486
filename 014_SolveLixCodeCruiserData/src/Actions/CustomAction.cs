/*
 * Defines actions that run a named implementation taken from an action service. The server and
 * client variants differ only in the service type, the converter for "$service" and their action
 * type. Setting Implementation rebuilds the inputs from the implementation's parameters. In JSON
 * the service is written as "$service" and the implementation only by its name as "$action"; on
 * read the name is looked up in the service already assigned, so the service has to be read first.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Data.Actions
{
    /// <summary>
    /// Action that runs an implementation of an action service; its inputs are the
    /// implementation's parameters. The implementation is written by name under "$action".
    /// </summary>
    [Serializable]
    public abstract class CustomAction<TImplementation, TService> : ActionBase, ICustomAction
        where TImplementation : ActionImplementation
        where TService : ActionImplementationService<TImplementation>
    {
        private TService _service;
        private TImplementation _implementation;

        protected CustomAction()
        {
        }

        protected CustomAction(CustomAction<TImplementation, TService> origin, ICloneContext context) : base(origin, context)
        {
            // References are copied, so clone and origin share one service and one implementation.
            _service = origin._service;
            _implementation = origin._implementation;
        }

        [JsonIgnore]
        public TService Service
        {
            get => _service;
            set => _service = value;
        }

        [JsonIgnore]
        public TImplementation Implementation
        {
            get => _implementation;
            set
            {
                // Skipping an unchanged value avoids rebuilding inputs that already match it.
                if (_implementation == value)
                    return;
                _implementation = value;
                RefreshInputs();
            }
        }

        IActionImplementation ICustomAction.Implementation => Implementation;

        IActionImplementationService ICustomAction.Service => Service;

        [JsonIgnore]
        internal virtual TService ServiceForSerialization
        {
            get => _service;
            set => _service = value;
        }

        /// <summary>
        /// Resolved against the service once the action has been read.
        /// </summary>
        [JsonPropertyOrder(-1)]
        [JsonPropertyName("$action")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal string ImplementationForSerialization
        {
            get => _implementation?.Name;
            // Looks the name up in the service's implementations; with no service yet, or no
            // implementation of that name, the implementation becomes null. "$action" is ordered
            // at -1 and "$service" at -2 in the subclasses, so documents written here put the
            // service first. The field is set directly, so reading runs no RefreshInputs.
            set => _implementation = value == null ? null : _service?.Implementations.FirstOrDefault(i => i.Name == value);
        }

        public override void RefreshInputs(ITrace trace = null)
        {
            // No inputs are changed while no implementation is set.
            if (Implementation != null)
                Inputs.RefreshInputs(Implementation, trace);
        }

        /// <summary>
        /// Accepts implementation parameters on top of whatever the base action accepts.
        /// </summary>
        public override bool IsMemberSupported(LinkType type) => type == LinkType.ActionParameter || base.IsMemberSupported(type);

        public override int GetParameterIndex(IInputMember inputMember) =>
            ((IParametersHolder)Implementation ?? throw new NullReferenceException("Missed implementation")).GetParameterIndex(inputMember);

        internal override IInputJsonSerializationContext GetInputJsonSerializationContext(IActionSerializationContext context) =>
            new CustomActionJsonSerializationContext(context, this);
    }

    [Serializable]
    public sealed class CustomServerAction : CustomAction<ServerActionImplementation, ServerActionImplementationService>
    {
        public CustomServerAction()
        {
        }

        private CustomServerAction(CustomServerAction origin, ICloneContext context) : base(origin, context)
        {
        }

        /// <summary>
        /// Order -2 places "$service" before "$action" at -1, which the name lookup on read relies
        /// on.
        /// </summary>
        [JsonPropertyOrder(-2)]
        [JsonPropertyName("$service")]
        [SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link.ServerServiceLinkJsonConverter]
        [JsonInclude]
        internal override ServerActionImplementationService ServiceForSerialization
        {
            get => base.ServiceForSerialization;
            set => base.ServiceForSerialization = value;
        }

        protected override ActionType GetActionType() => ActionType.CustomServer;

        public override IActionItem Clone(ICloneContext context) => new CustomServerAction(this, context);
    }

    [Serializable]
    public sealed class CustomClientAction : CustomAction<ClientActionImplementation, ClientActionImplementationService>
    {
        public CustomClientAction()
        {
        }

        private CustomClientAction(CustomClientAction origin, ICloneContext context) : base(origin, context)
        {
        }

        /// <summary>
        /// Same ordering as the server variant, with a converter for the client service type.
        /// </summary>
        [JsonPropertyOrder(-2)]
        [JsonPropertyName("$service")]
        [SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link.ClientServiceLinkJsonConverter]
        [JsonInclude]
        internal override ClientActionImplementationService ServiceForSerialization
        {
            get => base.ServiceForSerialization;
            set => base.ServiceForSerialization = value;
        }

        protected override ActionType GetActionType() => ActionType.CustomClient;

        public override IActionItem Clone(ICloneContext context) => new CustomClientAction(this, context);
    }
}
