/*
 * Base for a single wizard page: stores its title, description, banner texts and an applicability
 * condition, and maps them to short JSON names. The banner title is filled lazily from the display
 * name and is dropped when the display name changes while the banner still equals the old one. At
 * runtime the condition is a string; BeforeJsonSerialization converts it into a JSON-only
 * FilterSet, CleanUp clears that, and AfterJsonDeserialization converts a read FilterSet back.
 * Each step then calls an overridable hook.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.Data;
using SolveLix.DatatypeSystem.Contracts;
using WizardPageType = SolveLix.CodeCruiser.Data.Contracts.Wizards.WizardPageType;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [System.Serializable]
    public abstract class WizardPage
        : BaseTreeItemModel
            ,ICodeObject
            , IDisplayedObject
            , IWizardPage
            , IWizardItem
            , ICustomJsonSerializable<WizardJsonSerializationContext>
    {
        #region Construction

        protected WizardPage()
        {
            
        }

        /// <summary>
        /// Copies the stored fields directly rather than through the setters, so the banner logic
        /// does not run. ApplicableConditionForSerialization is not carried over.
        /// </summary>
        protected WizardPage(WizardPage origin)
            : base(origin)
        {
            _displayName = origin._displayName;
            _description = origin._description;
            _applicableCondition = origin._applicableCondition;
            _bannerTitle = origin._bannerTitle;
            _bannerDescription = origin._bannerDescription;
        }

        #endregion
        [JsonIgnore]
        public abstract WizardPageType PageType { get; }
        public abstract WizardPage Clone();
        #region Properties

        [JsonPropertyName("title")]
        [JsonInclude]
        internal string DisplayNameForSerialization
        {
            get => this.GetDisplayNameSerializationValue();
            // Goes through the DisplayName setter, so deserialized titles get the same handling
            // and banner checks; the description setter below writes its field directly.
            set => DisplayName = value;
        }

        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string DescriptionForSerialization
        {
            get => this.GetDescriptionSerializationValue();
            set => _description = value;
        }
        
        [JsonPropertyName("bannerTitle")]
        [JsonInclude]
        internal string BannerTitleForSerialization
        {
            // Writes null for a blank banner. It reads the field, not BannerTitle, so a banner
            // that was never filled lazily is written as null.
            get => string.IsNullOrWhiteSpace(_bannerTitle) ? null : _bannerTitle;
            set => _bannerTitle = value;
        }

        [JsonPropertyName("bannerDesc")]
        [JsonInclude]
        internal string BannerDescriptionForSerialization
        {
            get => string.IsNullOrWhiteSpace(_bannerDescription) ? null : _bannerDescription;
            set => _bannerDescription = value;
        }

        [JsonPropertyName("cond")]
        [RawFilterSetJsonConverter]
        [JsonInclude]
        [field: NonSerialized]
        internal FilterSet ApplicableConditionForSerialization { get; set; }

        [JsonIgnore]
        public override string Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        [JsonIgnore]
        public Contracts.Wizards.WizardItemType Type => Contracts.Wizards.WizardItemType.Page;

        [JsonIgnore]
        public string CodeName => Name.ToCamelCase();
        
        private string _displayName;

        [JsonIgnore]
        public string DisplayName
        {
            // Falls back to Name only when nothing was set; an empty string is kept as the display
            // name.
            get => _displayName ?? Name;
            set
            {
                var newValue = this.HandleBeforeSetDisplayName(value);
                if (_displayName == newValue)
                {
                    return;
                }
                // The old title is captured before the field changes. Example: banner "Setup", old
                // title "Setup", new title "Config": the banner matches and is cleared, so the
                // next BannerTitle read yields "Config". A banner edited to other text is kept.
                var currentAsTitle = DisplayName;
                _displayName = newValue;
                // BannerTitle is read after the field already holds the new value, so a blank
                // banner is filled from the new title here and does not match the old one.
                if (BannerTitle == FormatBannerCaption(currentAsTitle))
                {
                    BannerTitle = null;
                }
                if (BannerDescription == FormatBannerTitle(currentAsTitle))
                {
                    BannerDescription = null;
                }
            }
        }

        private string _description;

        [JsonIgnore]
        public string Description
        {
            get => _description;
            set => _description = value;
        }
        
        private string _bannerTitle = string.Empty;

        [JsonIgnore]
        public string BannerTitle
        {
            get
            {
                // Fills the field from the display name when it is blank. From then on the value
                // is stored, and BannerTitleForSerialization writes it.
                if (string.IsNullOrWhiteSpace(_bannerTitle) && !string.IsNullOrWhiteSpace(DisplayName))
                {
                    _bannerTitle = FormatBannerCaption(DisplayName);
                }
                return _bannerTitle;
            }
            set => _bannerTitle = value;
        }

        private string _bannerDescription = string.Empty;

        [JsonIgnore]
        public string BannerDescription
        {
            get => _bannerDescription;
            set => _bannerDescription = value;
        }


        private string _applicableCondition;

        [JsonIgnore]
        public string ApplicableCondition
        {
            get => _applicableCondition;
            set => _applicableCondition = value;
        }

        [JsonIgnore]
        public bool HasApplicableCondition => !string.IsNullOrEmpty(ApplicableCondition);
        
        /// <summary>
        /// Both formatters return the name unchanged, so the banner checks in the DisplayName
        /// setter are plain equality with the old title.
        /// </summary>
        private static string FormatBannerTitle(string name)
        {
            return name;
        }

        private static string FormatBannerCaption(string name)
        {
            return name;
        }
        #endregion

        #region IWizardItem

        IWizardItem IWizardItem.Clone()
        {
            return Clone();
        }

        #endregion

        #region ICustomJsonSerializable<WizardJsonSerializationContext>

        void ICustomJsonSerializable<WizardJsonSerializationContext>.BeforeJsonSerialization(WizardJsonSerializationContext context)
        {
            // Only a non-null condition is converted; an empty string still goes through the
            // filter context, while null leaves the JSON property untouched.
            if (ApplicableCondition != null)
            {
                var filterContext = context.GetFilterContextForSerialization();
                ApplicableConditionForSerialization = filterContext.Before(ApplicableCondition);
            }

            BeforeJsonSerializationInternal(context);
        }

        void ICustomJsonSerializable<WizardJsonSerializationContext>.AfterJsonDeserialization(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            // Converts back only when the reader supplied a cond value; otherwise
            // ApplicableCondition keeps what it held.
            if (ApplicableConditionForSerialization != null)
            {
                var filterContext = context.GetFilterContextForDeserialization();
                ApplicableCondition = filterContext.After(ApplicableConditionForSerialization, options);
            }

            AfterJsonDeserializationInternal(context, options);
        }

        void ICustomJsonSerializable<WizardJsonSerializationContext>.CleanUp()
        {
            // Clearing is needed because the step before writing skips a null condition, so a
            // later write after the condition became null would otherwise emit the old FilterSet.
            ApplicableConditionForSerialization = null;
            CleanUpJsonSerializationInternal();
        }

        /// <summary>
        /// Run after the page's own conversion step, so overrides see the converted property or
        /// condition already updated.
        /// </summary>
        internal virtual void BeforeJsonSerializationInternal(WizardJsonSerializationContext context)
        {
            
        }
        internal virtual void AfterJsonDeserializationInternal(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            
        }
        internal virtual void CleanUpJsonSerializationInternal()
        {
            
        }

        #endregion
    }
}
