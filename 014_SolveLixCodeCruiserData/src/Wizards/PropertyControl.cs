/*
 * Models one control on a wizard step. It holds a bound member, label, hint, read-only and
 * line-break flags, visibility and accessibility condition strings, and a control template chosen
 * by GUID together with that template's properties. JSON goes through three phases:
 * BeforeJsonSerialization fills the internal *ForSerialization shadow properties from live state
 * and the context, the serializer reads and writes those shadows, AfterJsonDeserialization
 * rebuilds live state from them, and CleanUp clears them. In JSON the template GUID appears as the
 * template's JsonName, the member as its serialization name, and the conditions as filter sets.
 * Name follows the member while it still equals the generated default.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.Common;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [Serializable]
    public class PropertyControl : BaseTreeItemModel, IDisplayedObject, ICustomJsonSerializable<WizardJsonSerializationContext>
    {
        private LabelPosition _labelPosition;

        private string _displayName;

        /// <summary>
        /// Identifies the control template; GetGUIControl matches it against ControlTemplateId, and
        /// JSON carries it only as that template's JsonName.
        /// </summary>
        private Guid _controlGuid;

        private BindingMember _member;

        private bool _isReadOnly;

        private ControlProperties _properties;

        private string _hint;

        private string _visibilityCondition;

        private string _accessibilityCondition;

        /// <summary>
        /// Starts true, so a new control ends its line unless told to continue; in JSON it is
        /// written inverted as continueLine.
        /// </summary>
        private bool _isEndLine = true;

        public PropertyControl()
        {
        }

        /// <summary>
        /// Member is assigned through its setter before Name, so whatever the rename rule does to
        /// Name is overwritten by the copied Name on the next line; Properties is cloned rather
        /// than assigned.
        /// </summary>
        private PropertyControl(PropertyControl origin)
        {
            Member = origin._member;
            Name = origin.Name;
            _controlGuid = origin._controlGuid;
            _displayName = origin._displayName;
            _hint = origin._hint;
            _labelPosition = origin._labelPosition;
            _isReadOnly = origin._isReadOnly;
            _isEndLine = origin._isEndLine;
            _accessibilityCondition = origin._accessibilityCondition;
            _visibilityCondition = origin._visibilityCondition;
            _properties = origin._properties?.Clone();
        }

        /// <summary>
        /// Filled only between BeforeJsonSerialization and CleanUp, or by the reader; the field
        /// attribute keeps the backing field out of binary serialization, as it does on the other
        /// shadow properties.
        /// </summary>
        [field: NonSerialized]
        [JsonPropertyName("type")]
        [JsonInclude]
        internal string ControlNameForSerialization { get; set; }

        [field: NonSerialized]
        [JsonPropertyName("$binding")]
        [JsonInclude]
        internal string MemberForSerialization { get; set; }

        /// <summary>
        /// Reading goes through DisplayedObjectExtensions, and writing goes through DisplayName, so
        /// HandleBeforeSetDisplayName also applies to values read from JSON.
        /// </summary>
        [JsonPropertyName("title")]
        [JsonInclude]
        internal string DisplayNameForSerialization
        {
            get => DisplayedObjectExtensions.GetDisplayNameSerializationValue(this);
            set => DisplayName = value;
        }

        /// <summary>
        /// Unlike the title, the setter writes _hint directly with no extra handling.
        /// </summary>
        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string DescriptionForSerialization
        {
            get => DisplayedObjectExtensions.GetDescriptionSerializationValue(this);
            set => _hint = value;
        }

        [field: NonSerialized]
        [JsonPropertyName("cond")]
        [RawFilterSetJsonConverter]
        [JsonInclude]
        internal FilterSet VisibilityConditionForSerialization { get; set; }

        [field: NonSerialized]
        [JsonPropertyName("accessCond")]
        [RawFilterSetJsonConverter]
        [JsonInclude]
        internal FilterSet AccessibilityConditionForSerialization { get; set; }

        [JsonPropertyName("pos")]
        public LabelPosition LabelPosition
        {
            get { return _labelPosition; }

            set { _labelPosition = value; }
        }

        [JsonPropertyName("readOnly")]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }

            set { _isReadOnly = value; }
        }

        /// <summary>
        /// Inverts IsEndLine: the default IsEndLine true is written as continueLine false, and
        /// reading continueLine true sets IsEndLine false.
        /// </summary>
        [JsonPropertyName("continueLine")]
        [JsonInclude]
        internal bool ContinueLineForSerialization
        {
            get => !IsEndLine;
            set => IsEndLine = !value;
        }

        /// <summary>
        /// On write it holds the Properties object. Because the declared type is object, the reader
        /// leaves a JsonElement here, which AfterJsonDeserialization casts and passes to
        /// ControlProperties.Deserialize.
        /// </summary>
        [field: NonSerialized]
        [JsonPropertyName("props")]
        [JsonInclude]
        internal object ControlPropertiesForSerialization { get; set; }

        [JsonIgnore]
        public override string Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        [JsonIgnore]
        public BindingMember Member
        {
            get { return _member; }

            set
            {
                // Assigning the same instance does nothing, so Name is left alone.
                if (ReferenceEquals(_member, value))
                {
                    return;
                }

                BindingMember oldMember = _member;
                _member = value;
                // Renames only when Name still equals the default derived from the old member, so
                // a name set by hand survives a change of member; a null old member is compared
                // against the default built from "unknown".
                if (Name == GenerateDefaultName(oldMember))
                {
                    Name = GenerateDefaultName(_member);
                }
            }
        }

        [JsonIgnore]
        public bool IsEndLine
        {
            get => _isEndLine;
            set => _isEndLine = value;
        }

        [JsonIgnore]
        public Guid ControlGuid => _controlGuid;

        [JsonIgnore]
        public ControlProperties Properties
        {
            get { return _properties; }
        }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                // A null or empty stored name falls back to the member's display name, which is
                // null when no member is bound.
                if (String.IsNullOrEmpty(_displayName))
                {
                    return GetDefaultDisplayName();
                }
                return _displayName;
            }
            set { _displayName = DisplayedObjectExtensions.HandleBeforeSetDisplayName(this, value); }
        }

        [JsonIgnore]
        public string Description
        {
            get => _hint;
            set => _hint = value;
        }

        [JsonIgnore]
        public string VisibilityCondition
        {
            get => _visibilityCondition;
            set => _visibilityCondition = value;
        }

        [JsonIgnore]
        public string AccessibilityCondition
        {
            get => _accessibilityCondition;
            set => _accessibilityCondition = value;
        }

        [JsonIgnore]
        public bool HasAccessibilityCondition => !string.IsNullOrEmpty(AccessibilityCondition);

        [JsonIgnore]
        public bool HasVisibilityCondition => !string.IsNullOrEmpty(VisibilityCondition);

        public override string GetDefaultDisplayName()
        {
            return Member?.DisplayName;
        }

        /// <summary>
        /// Sets the template id and properties together and stores the given properties instance
        /// without cloning it.
        /// </summary>
        public void SetGUIControl(Guid templateId, ControlProperties properties)
        {
            _controlGuid = templateId;
            _properties = properties;
        }

        /// <summary>
        /// Appends Editor to the member's CodeName, or to "unknown" when the member is null, then
        /// camel-cases the result; this is used both for the Name default and for the item key
        /// fallback.
        /// </summary>
        private static string GenerateDefaultName(BindingMember value)
        {
            return ((value is null ? "unknown" : value.CodeName) + "Editor").ToCamelCase();
        }

        /// <summary>
        /// Returns the first template whose id matches, or null when none does.
        /// </summary>
        public IControlTemplate GetGUIControl(System.Collections.Generic.IEnumerable<IControlTemplate> controls)
        {
            return controls.FirstOrDefault(c => c.ControlTemplateId == _controlGuid);
        }

        public PropertyControl Clone()
        {
            return new PropertyControl(this);
        }

        /// <summary>
        /// Produces the member name, a dash and the GUID in braced "B" format, with "none" in place
        /// of the member name when no member is bound.
        /// </summary>
        public override string ToString()
        {
            string member = Member != null ? Member.Member.Name : "none";
            string id = _controlGuid.ToString("B");

            return member + " - " + id;
        }

        #region ICustomJsonSerializable Implementation

        /// <summary>
        /// Requires context.Controls to contain this control's template, because the lookup result
        /// is dereferenced directly. The properties get their own Before hook before they are
        /// stored for writing. The conditions are converted only if at least one is non-null, and
        /// both are then passed to Before even if one of them is null.
        /// </summary>
        void ICustomJsonSerializable<WizardJsonSerializationContext>.BeforeJsonSerialization(WizardJsonSerializationContext context)
        {
            //	control type name
            IControlTemplate controlTemplate = GetGUIControl(context.Controls);
            ControlNameForSerialization = controlTemplate.JsonName;
            (Properties as ICustomJsonSerializable<IControlJsonSerializationContext>)?.BeforeJsonSerialization(context);
            ControlPropertiesForSerialization = Properties;
            MemberForSerialization = BindingMember.GetJsonSerializationName(Member);
            if ((VisibilityCondition != null) || (AccessibilityCondition != null))
            {
                FilterJsonSerializationContext filterContext = context.GetFilterContextForSerialization();
                VisibilityConditionForSerialization = filterContext.Before(VisibilityCondition);
                AccessibilityConditionForSerialization = filterContext.Before(AccessibilityCondition);
            }
        }

        void ICustomJsonSerializable<WizardJsonSerializationContext>.AfterJsonDeserialization(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            // Without a type name in the JSON, the current GUID and properties stay as they are.
            // First throws when no template has the given JsonName.
            if (!String.IsNullOrEmpty(ControlNameForSerialization))
            {
                IControlTemplate controlTemplate = context.Controls.First(c => c.JsonName == ControlNameForSerialization);
                _controlGuid = controlTemplate.ControlTemplateId;
                // A null props value clears the properties; otherwise they are rebuilt from the
                // raw JsonElement against the matched template, and only then does their own After
                // hook run.
                _properties = ControlPropertiesForSerialization == null ? null : ControlProperties.Deserialize(controlTemplate, (JsonElement)ControlPropertiesForSerialization, options);
                (Properties as ICustomJsonSerializable<IControlJsonSerializationContext>)?.AfterJsonDeserialization(context, options);
            }
            // Name is ignored by JSON, so it changes here only through the rename rule in the
            // Member setter.
            Member = BindingMember.GetJsonMember(MemberForSerialization, context.Wizard);
            if ((VisibilityConditionForSerialization != null) || (AccessibilityConditionForSerialization != null))
            {
                FilterJsonSerializationContext filterContext = context.GetFilterContextForDeserialization();
                VisibilityCondition = filterContext.After(VisibilityConditionForSerialization, options);
                AccessibilityCondition = filterContext.After(AccessibilityConditionForSerialization, options);
            }
        }

        /// <summary>
        /// Clears only the shadow values so they do not linger until the next write; live state is
        /// left as it is.
        /// </summary>
        void ICustomJsonSerializable<WizardJsonSerializationContext>.CleanUp()
        {
            ControlNameForSerialization = null;
            ControlPropertiesForSerialization = null;
            MemberForSerialization = null;
            VisibilityConditionForSerialization = null;
            AccessibilityConditionForSerialization = null;
        }

        #endregion

        /// <summary>
        /// When the base key is null or empty, falls back to the generated name; for example, an
        /// unnamed control bound to a member with CodeName Amount gets the camel-cased form of
        /// AmountEditor.
        /// </summary>
        protected override string GetItemKeyInternal()
        {
            string key = base.GetItemKeyInternal();
            if (String.IsNullOrEmpty(key))
            {
                key = GenerateDefaultName(Member);
            }
            return key;
        }
    }
}
