/*
 * Entry in a report book that refers to a report by name, with a book abbreviation and a suffix.
 * It can be built empty for XML, filled from a ReportItem, or cloned.
 */
using System;
using System.Xml.Serialization;

namespace BusinessFramework.Client.Contracts.Reporting
{
    [Serializable]
    public sealed class ReportBookItem
    {
        #region Constructors

        public ReportBookItem()
        {

        }

        /// <summary>
        /// Takes Name, BookAbbr and Suffix from the report; a null report throws
        /// NullReferenceException.
        /// </summary>
        public ReportBookItem(ReportItem report)
        {
            ReportName = report.Name;
            Abbr = report.BookAbbr;
            Suffix = report.Suffix;
        }

        /// <summary>
        /// Private copy constructor used by Clone; all three values are strings, so the copy shares
        /// them with the original.
        /// </summary>
        private ReportBookItem(ReportBookItem original)
        {
            ReportName = original.ReportName;
            Abbr = original.Abbr;
            Suffix = original.Suffix;
        }

        #endregion

        [XmlAttribute("name")]
        public string ReportName { get; set; }

        [XmlAttribute("abbr")]
        public string Abbr { get; set; }

        [XmlAttribute("suffix")]
        public string Suffix { get; set; }
        
        #region Methods

        public ReportBookItem Clone()
        {
            return new ReportBookItem(this);
        }

        #endregion
    }
}
