using System;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects
{
    /// <summary>
    /// The definition of a setting: its name and the type its values convert to.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("SysSettingProperty {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.Key("Id")]
    public sealed class SysSettingProperty : ClassicDataObject<int, SysSettingProperty>
    {
        private string _name;
        private string _defaultType;

        public SysSettingProperty()
        { }

        private SysSettingProperty(SysSettingProperty origin) : base(origin)
        {
            _name = origin._name;
            _defaultType = origin._defaultType;
        }

        public string Name
        {
            get { return _name; }
            set { SetMemberAndMarkChanged(ref _name, value, "Name"); }
        }

        /// <summary>
        /// Assembly-qualified (or mscorlib) name of the type of the setting's values.
        /// </summary>
        public string DefaultType
        {
            get { return _defaultType; }
            set { SetMemberAndMarkChanged(ref _defaultType, value, "DefaultType"); }
        }

        /// <summary>
        /// The type named by DefaultType; null when none is named or it cannot be loaded.
        /// </summary>
        public Type GetDefaultType()
        {
            return string.IsNullOrEmpty(_defaultType) ? null : Type.GetType(_defaultType, false);
        }

        public override SysSettingProperty Clone()
        {
            return new SysSettingProperty(this);
        }
    }
}
