/*
 * Contract for a report viewer. It exposes a report directory and an event raised on configuration
 * change, and tells whether a type supports reports. It opens a report form for a type, one object
 * or a collection, and can run a report directly. It also clears a temporary folder, lists report
 * items and registers controllers.
 */
using System;
using System.Collections.Generic;
using BusinessFramework.Contracts.DataObjects;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public interface IReportViewer
    {
        string ReportDirectory { get; }
        event EventHandler ReportConfigurationChanged;
        bool IsReportSupported(Type objectType);

        /// <summary>
        /// Configuration defaults to None. reportFilter and reportSelector are predicates over
        /// ReportItem, and both default to null.
        /// </summary>
        void OpenReportForm(
            Type objectType,
            ReportViewerConfiguration configuration = ReportViewerConfiguration.None,
            Func<ReportItem, bool> reportFilter = null,
            Func<ReportItem, bool> reportSelector = null);
        
        void OpenReportForm(
            IClassicDataObject obj,
            ReportViewerConfiguration configuration = ReportViewerConfiguration.None,
            Func<ReportItem, bool> reportFilter = null,
            Func<ReportItem, bool> reportSelector = null
            );
        
        void OpenReportForm(
            IReadOnlyCollection<IClassicDataObject> objects,
            ReportViewerConfiguration configuration = ReportViewerConfiguration.None,
            Func<ReportItem, bool> reportFilter = null,
            Func<ReportItem, bool> reportSelector = null
            );

        /// <summary>
        /// Runs a report without opening a form. This overload takes the report as a file name; the
        /// next takes a ReportItem.
        /// </summary>
        void ForcedRun<T>(string reportFileName, ReportSaveFormat format, ReportViewActions action,
            params T[] objects)
            where T : IClassicDataObject;
        
        void ForcedRun<T>(ReportItem report, ReportSaveFormat format, ReportViewActions action,
            params T[] objects)
            where T : IClassicDataObject;

        void ClearTempFolder();
        IEnumerable<ReportItem> GetReportItems(Type objType);
        List<ReportItem> GetDefaultReportNames(Type objType);
        void RegisterController(ReportController controller);
    }
}
