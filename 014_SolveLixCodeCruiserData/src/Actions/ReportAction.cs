/*
 * Custom action of type Report, built on a server action implementation and its service. It adds
 * no state of its own and overrides only the serialized service property.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link;

namespace SolveLix.CodeCruiser.Data.Actions
{
    [Serializable]
    public sealed class ReportAction : CustomAction<ServerActionImplementation, ServerActionImplementationService>
    {
        /// <summary>
        /// Creates new instance of <see cref="ReportAction"/> class
        /// </summary>
        public ReportAction()
        {
        }

        /// <summary>
        /// The clone carries its state over from origin through the cloning base
        /// constructor.
        /// </summary>
        private ReportAction(ReportAction origin, ICloneContext context)
            : base(origin, context)
        {
        }

        /// <summary>
        /// Order -1 places "$service" ahead of properties with the default order of 0. JsonInclude
        /// lets the serializer read and write this internal property, and the converter writes it
        /// as a link to the server service.
        /// </summary>
        [JsonPropertyOrder(-1)]
        [JsonPropertyName("$service")]
        [ServerServiceLinkJsonConverter]
        [JsonInclude]
        internal override ServerActionImplementationService ServiceForSerialization
        {
            // Both accessors defer to the base, so the override changes only the JSON attributes
            // and not the behaviour.
            get => base.ServiceForSerialization;
            set => base.ServiceForSerialization = value;
        }

        protected override ActionType GetActionType()
        {
            return ActionType.Report;
        }

        public override IActionItem Clone(ICloneContext context)
        {
            return new ReportAction(this, context);
        }
    }
}
