using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.IO.Compression;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;


namespace Stimulsoft.Cloud.GoogleDocs
{
	/// <summary>
	/// Defines a Stimulsoft Cloud Dialogs set.
	/// </summary>
	public static class StiCloudDialog
	{
		#region Properties

		/// <summary>
		/// Gets or sets a value that allow to create new collection.
		/// </summary>
		public static bool AllowCreateNewCollection
        {
            get
            {
				return allowCreateNewCollection;
            }
            set
            {
				allowCreateNewCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that allow to delete.
        /// </summary>
        public static bool AllowDelete
        {
            get
            {
                return allowDelete;
            }
            set
            {
                allowDelete = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that allow to rename.
        /// </summary>
        public static bool AllowRename
        {
            get
            {
                return allowRename;
            }
            set
            {
                allowRename = value;
            }
        }

		/// <summary>
		/// Gets or sets a value that allow to show all files.
		/// </summary>
		public static bool AllowShowAllFiles
        {
            get
            {
				return allowShowAllFiles;
            }
            set
            {
				allowShowAllFiles = value;
            }
		}

        /// <summary>
        /// Gets or sets a value that allow to show Account Settings button.
        /// </summary>
        public static bool AllowAccountSettings
        {
            get
            {
                return allowAccountSettings;
            }
            set
            {
                allowAccountSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that allow to show Refresh button.
        /// </summary>
        public static bool AllowRefresh
        {
            get
            {
                return allowRefresh;
            }
            set
            {
                allowRefresh = value;
            }
        }
        /// <summary>
        /// Every switch starts as true. They are static, so a change applies to every later dialog
        /// in the process.
        /// </summary>
        private static bool allowCreateNewCollection = true;
        private static bool allowDelete = true;
        private static bool allowRename = true;
        private static bool allowShowAllFiles = true;
        private static bool allowAccountSettings = true;
        private static bool allowRefresh = true;
        #endregion

        /// <summary>
        /// Opens dialog for OpenReport.
        /// </summary>
        public static StiDocumentEntry OpenReport(StiReport report)
        {
            using (StiCloudDialogForm form = new StiCloudDialogForm(StiCloudDialogMode.OpenReport))
            {
                form.Report = report;
                // Document is read while the form is still inside the using block, before it is
                // disposed.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.Document;
                }
            }
            // Null means the dialog closed with any result other than OK.
            return null;
        }

        /// <summary>
        /// Opens dialog for SaveReport.
        /// </summary>
        public static StiDocumentEntry SaveReport(StiReport report)
        {
            // GetFileName dereferences the report, so SaveReport rejects null before any form is
            // created.
            if (report == null) throw new ArgumentNullException("Please specify StiReport object!");
            using (StiCloudDialogForm form = new StiCloudDialogForm(StiCloudDialogMode.SaveReport))
            {
                form.Report = report;
                form.FileName = GetFileName(report, StiCloudDialogMode.SaveReport);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.Document;
                }
            }
            return null;
        }

        #region Utils
        public static string GetFileName(StiReport report, StiCloudDialogMode mode)
        {
            // The alias wins over the name unless it is null or empty, so a report with alias
            // "Sales" and name "Report1" gets "Sales".
            string defFileName = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            // Used when both alias and name are null or empty, so the result is never empty.
            if (string.IsNullOrEmpty(defFileName)) defFileName = "Report";
            // Characters that Windows forbids in file names become '_', so "A/B:C" becomes
            // "A_B_C".
            defFileName = CorrectFileName(defFileName);
            // Path.ChangeExtension replaces any existing extension, so "Q1.v2" becomes "Q1.mrz".
            // Only SaveReport gets ".mrz"; every other mode gets ".mdz".
            if (mode == StiCloudDialogMode.SaveReport) defFileName = Path.ChangeExtension(defFileName, ".mrz");
            else defFileName = Path.ChangeExtension(defFileName, ".mdz");
            return defFileName;
        }

        private static string CorrectFileName(string str)
        {
            // Only these nine characters are replaced. The length stays the same and nothing is
            // trimmed.
            const string invalidChars = "/\\:*?\"<>|";
            char[] chars = str.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                if (invalidChars.IndexOf(chars[index]) != -1) chars[index] = '_';
            }
            return new string(chars);
        }
        #endregion
    }
}
