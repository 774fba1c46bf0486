/*
 * Root XML-serializable report configuration that owns a list of reports and a list of books, both
 * created empty by the constructor. Setters accept any value, including null. ObjType exists only
 * at run time and is excluded from XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BusinessFramework.Client.Contracts.Reporting
{
    [Serializable]
    public sealed class ReportSystemConfiguration
    {
        #region Constructors

        public ReportSystemConfiguration()
        {
            _reports = new List<ReportItem>();
            _books = new List<ReportBook>();
        }

        #endregion

        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ReportItem> _reports;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ReportBook> _books;

        #endregion

        #region Properties

        /// <summary>
        /// Written as a Reports element with one Report element per ReportItem.
        /// </summary>
        [XmlArray("Reports")]
        [XmlArrayItem("Report")]
        public List<ReportItem> Reports
        {
            [DebuggerStepThrough]
            get { return _reports; }
            [DebuggerStepThrough]
            set { _reports = value; }
        }

        /// <summary>
        /// Written as a Books element with one Book element per ReportBook.
        /// </summary>
        [XmlArray("Books")]
        [XmlArrayItem("Book")]
        public List<ReportBook> Books
        {
            [DebuggerStepThrough]
            get { return _books; }
            [DebuggerStepThrough]
            set { _books = value; }
        }

        [XmlIgnore]
        public Type ObjType { get; set; }

        #endregion
    }
}
