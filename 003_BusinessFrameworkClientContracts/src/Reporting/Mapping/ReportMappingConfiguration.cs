/*
 * Holds an XML-serializable list of report mapping entries, each naming a source file and a
 * description, plus runtime-only fields that the XML serializer skips. The configuration class
 * owns one list, which its constructor creates empty and the Mappings property can replace. Each
 * item starts as a valid Single entry and can be duplicated through Clone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BusinessFramework.Client.Contracts.Reporting.Mapping
{
    [Serializable]
    public sealed class ReportMappingConfiguration
    {
        #region Constructors

        public ReportMappingConfiguration()
        {
            // Starting with an empty list means Mappings is non-null on a new object; the setter
            // does no check, so it can still be set to null.
            _mappings = new List<ReportMappingItem>();
        }

        #endregion

        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ReportMappingItem> _mappings;

        #endregion

        #region Properties

        /// <summary>
        /// Serialized as a Mappings element holding one Mapping element per item.
        /// </summary>
        [XmlArray("Mappings")]
        [XmlArrayItem("Mapping")]
        public List<ReportMappingItem> Mappings
        {
            [DebuggerStepThrough]
            get { return _mappings; }
            [DebuggerStepThrough]
            set { _mappings = value; }
        }

        #endregion
    }

    [Serializable]
    public class ReportMappingItem
    {
        #region Type

        #region Constructors

        public ReportMappingItem()
        {
            // New items default to the Single data type and are marked valid until something sets
            // otherwise.
            DataType = ReportItemDataTypes.Single;
            IsValid = true;
        }

        /// <summary>
        /// Copies each property in turn; strings and ObjType share the original's references, while
        /// the enum, bool and Guid values are copied.
        /// </summary>
        private ReportMappingItem(ReportMappingItem original)
        {
            Name = original.Name;
            SourceFile = original.SourceFile;
            Description = original.Description;
            DataType = original.DataType;
            ObjType = original.ObjType;
            HolderGuid = original.HolderGuid;
            IsValid = original.IsValid;
            ValidationMessage = original.ValidationMessage;
        }

        #endregion Constructors

        #endregion Type

        #region Properties

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("sourceFile")]
        public string SourceFile { get; set; }

        [XmlElement(IsNullable = false)]
        public string Description { get; set; }

        /// <summary>
        /// This property and the next four are XmlIgnore, so they are neither written nor read.
        /// After deserialization they hold the constructor defaults (Single, valid) or null and
        /// Guid.Empty.
        /// </summary>
        [XmlIgnore]
        public ReportItemDataTypes DataType { get; set; }

        [XmlIgnore]
        public bool IsValid { get; set; }

        [XmlIgnore]
        public string ValidationMessage { get; set; }

        [XmlIgnore]
        public Type ObjType { get; set; }

        [XmlIgnore]
        public Guid HolderGuid { get; set; }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            return string.Format("Name: {0}, SourceFile: {1}", Name, SourceFile);
        }

        public ReportMappingItem Clone()
        {
            return new ReportMappingItem(this);
        }

        #endregion Methods
    }
}
