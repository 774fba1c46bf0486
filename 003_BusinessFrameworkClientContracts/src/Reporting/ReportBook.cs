/*
 * XML-serializable named group of report references with a suffix and a description; its Reports
 * list is kept non-null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BusinessFramework.Client.Contracts.Reporting
{
    [Serializable]
    public sealed class ReportBook
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ReportBookItem> _reports;

        public ReportBook()
        {
            _reports = new List<ReportBookItem>();
        }

        #endregion
        
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("suffix")]
        public string Postfix { get; set; }

        [XmlAttribute("desc")]
        public string Description { get; set; }

        [XmlArray("Reports")]
        [XmlArrayItem("Report")]
        public List<ReportBookItem> Reports
        {
            get { return _reports; }
            // Assigning null swaps in a new empty list, so Reports never returns null and callers
            // can iterate it without a check.
            set { _reports = value ?? new List<ReportBookItem>(); }
        }
    }
}
