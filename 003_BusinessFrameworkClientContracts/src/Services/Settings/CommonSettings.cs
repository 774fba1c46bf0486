/*
 * Collects the key names of application settings: culture and security, refresh and close
 * notifications, appearance colours, views, SMTP mail, currency format, and report output
 * locations. Each constant's text equals its name. Because C# const values are compiled into the
 * code that references them, changing a string requires rebuilding every consumer, and stored keys
 * with the old text will no longer match. The class is abstract and holds only constants, so it
 * groups keys rather than being instantiated.
 */
namespace BusinessFramework.Client.Contracts.Services.Settings
{
    public abstract class CommonSettings
    {
        public const string Culture = "Culture";
        public const string IntegratedSecurity = "IntegratedSecurity";
        public const string AutoRefreshPeriodInHours = "AutoRefreshPeriodInHours";
        public const string NotifyBeforeRefresh = "NotifyBeforeRefresh";
        public const string ApplicationStyle = "ApplicationStyle";
        public const string RequiredFieldColor = "RequiredFieldColor";
        public const string RequiredTabColor = "RequiredTabColor";
        public const string InvalidTabColor = "InvalidTabColor";

        public const string LastView = "LastView";

        public const string SmtpHost = "SmtpHost";
        public const string SmtpUserName = "SmtpUserName";
        public const string SmtpUserPassword = "SmtpUserPassword";
        public const string SmtpNotificationsEnabled = "SmtpNotificationsEnabled";
        public const string CurrencyFormat = "CurrencyFormat";
        public const string HierarchicalColumnChooser = "HierarchicalColumnChooser";

        public const string MailRecipients = "MailRecipients";
        public const string SmtpPort = "SmtpPort";
        public const string SmtpSenderAddress = "SmtpSenderAddress";

        public const string NotifyBeforeClose = "NotifyBeforeClose";

        public const string DefaultViews = "DefaultViews";

        public const string ReportSystemReadOnly = "ReportSystemReadOnly";

        /// <summary>
        /// The report output keys come in directory and file pairs for single reports, report books
        /// and book-separated reports.
        /// </summary>
        public const string ReportOutputDirectory = "ReportOutputDirectory";

        public const string ReportOutputFile = "ReportOutputFile";

        public const string ReportBookOutputDirectory = "ReportBookOutputDirectory";

        public const string ReportBookOutputFile = "ReportBookOutputFile";

        public const string BookSeparatedReportOutputDirectory = "BookSeparatedReportOutputDirectory";

        public const string BookSeparatedReportOutputFile = "BookSeparatedReportOutputFile";

        public const string WatermarkReport = "WatermarkReport";
    }
}
