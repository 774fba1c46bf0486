/*
 * Models a wizard step page that holds an ordered list of PropertyControl items. The backing list
 * _controls and the AdvList exposed as Controls are both created lazily from ControlsColl on first
 * access. MoveControls converts the obsolete _propertyControls pairs into PropertyControl items
 * and appends them. In JSON the list is written under controls, and every serialization phase is
 * passed on to each control in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [Serializable]
    public sealed class StepWizardPage : WizardPage
    {
        /// <summary>
        /// Not binary-serialized, so after such a load it is rebuilt on the next access to
        /// Controls.
        /// </summary>
        [NonSerialized]
        private AdvList<PropertyControl> _controlsList;

        private List<PropertyControl> _controls;

        #region Obsolete migration

        [Obsolete]
        private List<PropertyControlPair> _propertyControls;

        /// <summary>
        /// Appends one converted control per legacy pair and then nulls the legacy list, so calling
        /// it again does nothing.
        /// </summary>
        internal static void MoveControls(StepWizardPage page)
        {
            if (page._propertyControls == null)
            {
                return;
            }

            foreach (PropertyControlPair item in page._propertyControls)
            {
                page.Controls.Add(ToPropertyControl(item));
            }
            page._propertyControls = null;
        }

        /// <summary>
        /// The legacy properties are cloned, so the new control never shares them with the pair.
        /// </summary>
        private static PropertyControl ToPropertyControl(PropertyControlPair origin)
        {
            PropertyControl result = new PropertyControl
            {
                Member = origin.Member,
                DisplayName = origin.DisplayName,
                LabelPosition = origin.LabelPosition,
                IsReadOnly = origin.IsReadOnly,
            };
            result.SetGUIControl(origin.ControlGuid, origin.Properties?.Clone());
            return result;
        }

        #endregion

        public StepWizardPage()
        {
        }

        /// <summary>
        /// Each control is cloned; an origin that never created its list leaves the copy without
        /// one.
        /// </summary>
        public StepWizardPage(StepWizardPage origin) : base(origin)
        {
            if (origin._controls != null)
            {
                ControlsColl.AddRange(origin._controls.Select(c => c.Clone()));
            }
        }

        [JsonPropertyName("controls")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(PropertyControl))]
        [JsonInclude]
        internal List<PropertyControl> ItemsForSerialization
        {
            // The getter passes the backing list through NullIfEmpty. The setter appends through
            // Controls instead of replacing, so values read into a page that already has controls
            // are added after them.
            get => _controls.NullIfEmpty();
            set => Controls.AddRange(value);
        }

        /// <inheritdoc />
        [JsonIgnore]
        public override WizardPageType PageType => WizardPageType.Step;

        [JsonIgnore]
        private List<PropertyControl> ControlsColl => _controls ?? (_controls = new());

        [JsonIgnore]
        public AdvList<PropertyControl> Controls => _controlsList ?? (_controlsList = new(ControlsColl));

        /// <inheritdoc />
        public override WizardPage Clone()
        {
            return new StepWizardPage(this);
        }

        /// <summary>
        /// Only controls that implement the wizard serialization interface are visited; the After
        /// and CleanUp overrides below follow the same pattern for their own phases.
        /// </summary>
        internal override void BeforeJsonSerializationInternal(WizardJsonSerializationContext context)
        {
            foreach (ICustomJsonSerializable<WizardJsonSerializationContext> control in Controls.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                control.BeforeJsonSerialization(context);
            }
        }

        internal override void AfterJsonDeserializationInternal(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            foreach (ICustomJsonSerializable<WizardJsonSerializationContext> control in Controls.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                control.AfterJsonDeserialization(context, options);
            }
        }

        internal override void CleanUpJsonSerializationInternal()
        {
            foreach (ICustomJsonSerializable<WizardJsonSerializationContext> control in Controls.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                control.CleanUp();
            }
        }
    }
}
