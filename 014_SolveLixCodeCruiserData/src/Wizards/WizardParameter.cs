/*
 * Represents a typed wizard parameter that reports the WizardParameter link type. It can be keyed
 * either by its numeric index or by its name.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [Serializable]
    public sealed class WizardParameter : TypedBase, IWizardParameter
    {
        [JsonIgnore]
        public override LinkType Type
        {
            get { return LinkType.WizardParameter; }
        }

        private int _uniqueIndex;
        [JsonIgnore]
        public int UniqueIndex
        {
            get { return _uniqueIndex; }
            set { _uniqueIndex = value; }
        }

        public string GetUniqueIndex(UniqueIndexType type)
        {
            // UniqueIndx gives the index as text and UniqueName gives the Name. Any other value
            // throws ArgumentOutOfRangeException.
            switch (type) {
                case UniqueIndexType.UniqueIndx: return UniqueIndex.ToString();
                case UniqueIndexType.UniqueName: return Name;
                default: throw new ArgumentOutOfRangeException("type", type, null);
            }
        }



        public WizardParameter()
        {
        }

        private WizardParameter(WizardParameter origin) : base(origin)
        {
        }

        /// <summary>
        /// The context is not used. This overload gives the same copy as Clone().
        /// </summary>
        public IWizardParameter Clone(ICloneContext context)
        {
            return new WizardParameter(this);
        }

        public WizardParameter Clone()
        {
            return new WizardParameter(this);
        }

    }
}
