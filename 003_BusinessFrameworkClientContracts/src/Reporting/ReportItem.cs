/*
 * Describes one report for XML configuration: its name, adapter (Excel by default), report and
 * source files, description, book suffix and abbreviation, number and default flag. Runtime state
 * such as type, holder, data type and validity is XmlIgnore, so it does not travel through XML.
 * Clone gives a member-by-member copy. The three book-related IReportPathPart members always
 * return null here.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BusinessFramework.Client.Contracts.Reporting
{
    [Serializable]
    public class ReportItem : IReportPathPart
    {
        #region Type

        #region Constructors

        public ReportItem()
        {
            // New reports default to the Single data type and start valid, matching
            // ReportMappingItem.
            DataType = ReportItemDataTypes.Single;
            IsValid = true;
        }

        private ReportItem(ReportItem original)
        {
            Name = original.Name;
            // Copies the backing field directly; the result is the same as copying through
            // Adapter.
            _adapter = original._adapter;
            ReportFile = original.ReportFile;
            SourceFile = original.SourceFile;
            Description = original.Description;
            Suffix = original.Suffix;
            BookAbbr = original.BookAbbr;
            CanBeDefault = original.CanBeDefault;
            ReportNumber = original.ReportNumber;
            Type = original.Type;
            HolderGuid = original.HolderGuid;
            DataType = original.DataType;
            IsValid = original.IsValid;
            ValidationMessage = original.ValidationMessage;
        }

        #endregion

        #endregion

        #region Properties

        [XmlAttribute("name")]
        public string Name { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReportItemAdapters _adapter = ReportItemAdapters.Excel;

        [XmlAttribute("adapter")]
        public ReportItemAdapters Adapter
        {
            [DebuggerStepThrough]
            get { return _adapter; }
            [DebuggerStepThrough]
            set { _adapter = value; }
        }

        [XmlAttribute("reportFile")]
        public string ReportFile { get; set; }

        [XmlAttribute("sourceFile")]
        public string SourceFile { get; set; }

        [XmlElement(IsNullable = false)]
        public string Description { get; set; }

        [XmlAttribute("suffix")]
        public string Suffix { get; set; }

        [XmlAttribute("bookAbbr")]
        public string BookAbbr { get; set; }

        [XmlAttribute("reportNumber")]
        public string ReportNumber { get; set; }

        /// <summary>
        /// Serialized as a child element rather than an attribute, and false when that element is
        /// absent.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public bool CanBeDefault { get; set; }

        [XmlIgnore]
        public ReportItemTypes Type { get; set; }

        [XmlIgnore]
        public Guid HolderGuid { get; set; }

        [XmlIgnore]
        public ReportItemDataTypes DataType { get; set; }

        [XmlIgnore]
        public bool IsValid { get; set; }

        [XmlIgnore]
        public string ValidationMessage { get; set; }

        /// <summary>
        /// These three get-only members always return null; XmlSerializer does not write read-only
        /// properties of these types, so Book and BookItem stay out of XML.
        /// </summary>
        [XmlIgnore]
        public int? InBookOrder { get { return null; } }
        public ReportBook Book { get { return null; } }
        public ReportBookItem BookItem { get { return null; } }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format("Name: {0}, ReportFile: {1}, SourceFile: {2}", Name, ReportFile, SourceFile);
        }

        public ReportItem Clone()
        {
            // The clone shares the original's string and Type references.
            return new ReportItem(this);
        }

        #endregion
    }
}
