/*
 * Holds one system setting as a raw object value. SettingProperty resolves a SysSettingProperty
 * from SettingPropertyId through the session's manager on every read. Name reads and writes the
 * linked property's Name when it resolves, and a local fallback otherwise. GetValue tries to
 * convert the stored value to the linked property's default type with a TypeConverter, and returns
 * the raw value whenever any step cannot convert.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind;
using SolveLix.CodeCruiser.Service.Contracts;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects
{
    [Serializable]
    public sealed class SysSetting : CodeBehindSysSetting, ISysSetting
    {
        /// <summary>
        /// The raw value, written only through SetValue. It is returned unconverted whenever no
        /// conversion applies.
        /// </summary>
        private Object _value;
        /// <summary>
        /// Used by Name only while SettingProperty resolves to null.
        /// </summary>
        private string _name;

        public SysSetting()
        { }

        /// <summary>
        /// After the base copy, both fields are copied by reference, so a mutable object in _value
        /// is shared by the clone and origin.
        /// </summary>
        private SysSetting(SysSetting origin) : base(origin)
        {
            _value = origin._value;
            _name = origin._name;
        }

        // SettingProperty
        [JsonIgnore]
        public SysSettingProperty SettingProperty
        {
            // This calls the manager's lookup by key on every access. Name and GetValue read it
            // several times per call, so each read repeats the lookup.
            get { return SessionGlobalServices.GetManager<SysSettingProperty, Int32>().GetObjectByKey(SettingPropertyId); }
            // Assigning null stores id 0.
            set { SettingPropertyId = (value?.Id ?? 0); }
        }

        // Name
        public string Name
        {
            get
            {
                // A null lookup result is treated as having no linked property.
                if (SettingProperty == null)
                {
                    return _name;
                }

                return SettingProperty.Name;
            }
            set
            {
                // With a linked property, the write goes to that object's Name and _name is left
                // as it was, so an older local name returns if the link later resolves to null.
                if (SettingProperty != null)
                {
                    SettingProperty.Name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        // SetValue
        public void SetValue(Object value)
        {
            // Stores the object as given, with no conversion, through the inherited change-tracked
            // setter.
            SetMemberAndMarkChanged(ref _value, value);
        }

        // GetValue
        public Object GetValue()
        {
            // A null value returns at once, before any property lookup.
            if (_value == null)
            {
                return _value;
            }

            if (SettingProperty == null)
            {
                return _value;
            }

            // A property with no default type gives nothing to convert to.
            if (SettingProperty.GetDefaultType() == null)
            {
                return _value;
            }

            // Only an exact type match skips conversion; a value of a derived type still goes to
            // the converter.
            if (_value.GetType() == SettingProperty.GetDefaultType())
            {
                return _value;
            }

            // TypeDescriptor picks the converter registered for the target type, for example
            // Int32Converter for int.
            TypeConverter converter = TypeDescriptor.GetConverter(SettingProperty.GetDefaultType());

            // If the converter cannot convert from the stored runtime type, the raw value is
            // returned rather than throwing.
            if (converter.CanConvertFrom(_value.GetType()) == false)
            {
                return _value;
            }

            // Example: a stored "42" with default type int comes back as the int 42. A stored
            // "abc" makes ConvertFrom throw, the exception is swallowed, and "abc" is returned.
            try
            {
                return converter.ConvertFrom(_value);
            }
            catch
            { }

            return _value;
        }

        // Clone
        public override SysSetting Clone()
        {
            return new SysSetting(this);
        }

    }
}
