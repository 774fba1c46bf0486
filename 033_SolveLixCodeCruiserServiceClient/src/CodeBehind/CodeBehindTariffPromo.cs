/*
 * Holds a promo code tied to a tariff price id, as an editable client data object keyed by an
 * integer Id. Alongside the code it stores an optional comment, a creation timestamp, an active
 * flag and TariffPriceId. Display and message texts come from ObjectResources, and every property
 * except Comment carries a RequiredValidator. Instances are made by the factory with only Id set
 * or by the copy constructor, and all writes go through the inherited SetMemberAndMarkChanged
 * under the property's name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    [global::System.Serializable]
    [DebuggerDisplay("TariffPromo {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffPromo : ClassicDataObject<int, TariffPromo>
    {
        private string _code;
        private string _comment;
        /// <summary>
        /// DateTimeOffset keeps the offset together with the moment. A value set as 10:00 +02:00
        /// therefore stays distinguishable from 08:00 +00:00, even though both are the same
        /// instant.
        /// </summary>
        private DateTimeOffset _createDate;
        private bool _isActive;
        private int _tariffPriceId;

        /// <summary>
        /// Only Id is set here. CreateTariffPromo(4) yields Code and Comment null, CreateDate at
        /// DateTimeOffset.MinValue, IsActive false and TariffPriceId 0, so CreateDate has to be
        /// assigned to hold a real timestamp.
        /// </summary>
        public static TariffPromo CreateTariffPromo(int id)
        {
            return new TariffPromo { Id = id };
        }

        protected CodeBehindTariffPromo()
        {
        }

        /// <summary>
        /// All five fields are copied. CreateDate, IsActive and TariffPriceId are value types, so
        /// later edits to the origin do not reach the copy.
        /// </summary>
        protected CodeBehindTariffPromo(TariffPromo origin) : base(origin)
        {
            this._code = origin._code;
            this._comment = origin._comment;
            this._createDate = origin._createDate;
            this._isActive = origin._isActive;
            this._tariffPriceId = origin._tariffPriceId;
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPromo_Code_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPromo_Code")]
        public virtual string Code
        {
            [DebuggerStepThrough]
            get { return _code; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _code, value, "Code"); }
        }

        /// <summary>
        /// Comment is the only property here without a RequiredValidator.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPromo_Comment")]
        public virtual string Comment
        {
            [DebuggerStepThrough]
            get { return _comment; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _comment, value, "Comment"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPromo_CreateDate_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPromo_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get { return _createDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPromo_IsActive_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPromo_IsActive")]
        public virtual bool IsActive
        {
            [DebuggerStepThrough]
            get { return _isActive; }
            // IsActive is a plain bool with no null state, so a new instance reads as inactive
            // until it is set to true.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isActive, value, "IsActive"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPromo_TariffPriceId_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPromo_TariffPriceId")]
        public virtual int TariffPriceId
        {
            [DebuggerStepThrough]
            get { return _tariffPriceId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffPriceId, value, "TariffPriceId"); }
        }
    }
}
