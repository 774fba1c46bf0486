/*
 * Holds a tariff-option query row as a client data object keyed by an integer Id, pairing two
 * tariff ids under ActiveTariffId and OptionTariffId. The factory sets only Id, and the copy
 * constructor duplicates both ids after the base constructor takes the origin. Each setter writes
 * through the inherited SetMemberAndMarkChanged under the property's own name.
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
    [DebuggerDisplay("TariffOptionQuery {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffOptionQuery : ClassicDataObject<int, TariffOptionQuery>
    {
        private int _activeTariffId;
        private int _optionTariffId;

        /// <summary>
        /// Both tariff ids start at 0. CreateTariffOptionQuery(3) yields Id 3 with ActiveTariffId 0
        /// and OptionTariffId 0.
        /// </summary>
        public static TariffOptionQuery CreateTariffOptionQuery(int id)
        {
            return new TariffOptionQuery { Id = id };
        }

        protected CodeBehindTariffOptionQuery()
        {
        }

        /// <summary>
        /// This constructor reads the origin's private fields, which C# allows here because the
        /// origin's type derives from this class.
        /// </summary>
        protected CodeBehindTariffOptionQuery(TariffOptionQuery origin) : base(origin)
        {
            this._activeTariffId = origin._activeTariffId;
            this._optionTariffId = origin._optionTariffId;
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffOptionQuery_ActiveTariffId")]
        public virtual int ActiveTariffId
        {
            [DebuggerStepThrough]
            get { return _activeTariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _activeTariffId, value, "ActiveTariffId"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffOptionQuery_OptionTariffId")]
        public virtual int OptionTariffId
        {
            [DebuggerStepThrough]
            get { return _optionTariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _optionTariffId, value, "OptionTariffId"); }
        }
    }
}
