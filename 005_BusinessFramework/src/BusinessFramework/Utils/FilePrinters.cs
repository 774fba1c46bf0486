using System;
using BusinessFramework.Contracts.Utils;
using System.Collections.Generic;
using Microsoft.Win32;

namespace BusinessFramework.Utils
{
    public static class FilePrinters
    {
        #region const

        /// <summary>
        /// Microsoft print to XPS writer
        /// </summary>
        public const string XPSWriter = "Microsoft XPS Document Writer";
        /// <summary>
        /// Adobe print to pdf writer
        /// </summary>
        public const string AdobeAcrobat = "Adobe PDF";

        #endregion

        #region private

        /// <summary>
        /// Keys are exact, case-sensitive printer names; only these two printers count as file
        /// printers.
        /// </summary>
        private static readonly Dictionary<string, FileExtensionContext> Dict = new Dictionary<string, FileExtensionContext>
        {
            { XPSWriter, new FileExtensionContext(".xps", "xps files(*.xps)|*.xps")},
            { AdobeAcrobat,  new FileExtensionContext(".pdf", "Adobe pdf files(*.pdf)|*.pdf")}
        };

        #endregion

        #region Methods

        public static bool IsPrintToFile(string printerName)
        {
            return Dict.ContainsKey(printerName);
        }

        public static FileExtensionContext GetFileContext(string printerName)
        {
            FileExtensionContext extension;
            // An unknown printer name leaves extension null, so callers must check IsPrintToFile
            // first or handle null.
            Dict.TryGetValue(printerName, out extension);

            return extension;
        }

        /// <summary>
        /// Sets the output path of adobe acrobat to the given path
        /// </summary>
        /// <param name="applicationPath">The application's path, used as the value name in the adobe acrobat printer job control key</param>
        /// <param name="outputPath">The wanted output destination to override</param>
        /// <returns>true if out path registry updated, otherwise false</returns>
        public static bool PreparePrintByAdobeAcrobat(string applicationPath, string outputPath)
        {
            // Opens the current user's Acrobat Distiller job-control key with SetValue rights
            // only, so no admin rights are needed; returns null if the key does not exist.
            using (var outputKey = Registry.CurrentUser.OpenSubKey(@"Software\Adobe\Acrobat Distiller\PrinterJobControl", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.SetValue))
            {
                // A missing key means Acrobat Distiller settings are absent for this user, so
                // nothing is written.
                if (outputKey == null)
                    return false;

                // Each application path is its own value name, so calls for different applications
                // never overwrite each other.
                outputKey.SetValue(applicationPath, outputPath, RegistryValueKind.String);
                return true;
            }
        }

        #endregion
    }
}
