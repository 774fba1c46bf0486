/*
 * Supplies the abstract base for TariffFeature, a client data object keyed by an int Id for the
 * OData client, with labels and messages from ObjectResources. It stores two required ints,
 * FeatureId and TariffId, and two nullable ints, Quantity and UnitId. CreateTariffFeature sets
 * only the Id. The copy constructor copies the four fields after the base constructor. Each setter
 * forwards the write, with the property's name, to the inherited SetMemberAndMarkChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using Microsoft.OData.Client;
using Newtonsoft.Json;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    ///     <para>
    ///         TariffFeature
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("TariffFeature {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.ObjectResources))]
    public abstract class CodeBehindTariffFeature : ClassicDataObject<int, TariffFeature>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of TariffFeature
        /// </summary>
        public static TariffFeature CreateTariffFeature(int id)
        {
            // Only Id is set. CreateTariffFeature(2) yields Id 2, FeatureId and TariffId 0,
            // Quantity and UnitId null, unless TariffFeature's constructor assigns them.
            return new TariffFeature { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindTariffFeature()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindTariffFeature(TariffFeature origin)
            : base(origin)
        {
            // Fields are copied directly, so no setter or SetMemberAndMarkChanged call runs. A
            // newly added property needs its own line here too.
            var @other = origin;
            this._featureId = @other._featureId;
            this._quantity = @other._quantity;
            this._tariffId = @other._tariffId;
            this._unitId = @other._unitId;
        }

        #endregion
    
        private int _featureId;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "TariffFeature_FeatureId_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "TariffFeature_FeatureId")]
        public virtual int FeatureId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _featureId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _featureId, value, "FeatureId");
            }
        }

        /// <summary>
        /// Nullable, so null means no quantity was given, which is distinct from 0. No range check
        /// is made in this class.
        /// </summary>
        private int? _quantity;
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "TariffFeature_Quantity")]
        public virtual int? Quantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _quantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _quantity, value, "Quantity");
            }
        }

        /// <summary>
        /// A plain int carrying a RequiredValidator; an unset value still reads as 0, not null.
        /// </summary>
        private int _tariffId;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "TariffFeature_TariffId_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "TariffFeature_TariffId")]
        public virtual int TariffId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _tariffId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _tariffId, value, "TariffId");
            }
        }

        /// <summary>
        /// Nullable like Quantity, so a feature can have no unit. Quantity and UnitId are set
        /// separately, and nothing here keeps them consistent.
        /// </summary>
        private int? _unitId;
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "TariffFeature_UnitId")]
        public virtual int? UnitId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _unitId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The name literal must equal the property name; the compiler does not check it,
                // so a rename has to update it by hand.
                SetMemberAndMarkChanged(ref _unitId, value, "UnitId");
            }
        }
    }
}
