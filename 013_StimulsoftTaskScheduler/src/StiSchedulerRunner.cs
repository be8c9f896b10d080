/*
 * Runs one scheduled task, chosen by its key, and logs each step. It loads the task's saved
 * definition, runs every run-report action, and then runs every send-email action. A run-report
 * action loads a report file and exports its dashboard pages through the dashboard exporter. It
 * then compiles, sets parameters on, renders and exports the remaining pages into the result
 * folder. Each produced file path goes into a per-run dictionary keyed by action ID, and the email
 * actions read that dictionary for their attachments, so reports must run before emails. Most
 * failed steps add to a shared counter, and the count decides the run status saved back onto the
 * task.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;
using Stimulsoft.TaskScheduler.Logs;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.TaskScheduler.SaveLoad.Helpers;
using Stimulsoft.TaskScheduler.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Windows;

namespace Stimulsoft.TaskScheduler
{
    /// <summary>
    /// One instance serves one run. The constructor is private and Run creates a fresh object, so
    /// the file cache, the failure counter and the log all start empty for each run.
    /// </summary>
    public sealed class StiSchedulerRunner
    {
        #region Properties

        /// <summary>
        /// Task key; it is passed to the log and used to load the task definition.
        /// </summary>
        private string key;

        /// <summary>
        /// Holds the start item and, beneath it, every step item; it is written out once, in
        /// Start's finally block.
        /// </summary>
        private StiSchedulerLog log;

        /// <summary>
        /// Report being processed. A new object is created for each run-report action, and
        /// SetParameters reads its compiled form.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// Run-report action currently being processed; SetParameters takes its parameter list from
        /// this field rather than from an argument.
        /// </summary>
        private StiRunReportActionItem currentAction;

        /// <summary>
        /// Run outcome computed at the end of Start and written to the task only when it differs
        /// from the stored status.
        /// </summary>
        private StiTaskSchedulerRunStatus runStatus = StiTaskSchedulerRunStatus.Success;

        /// <summary>
        /// Maps a run-report action ID to every file that action produced in this run: the
        /// snapshot, the dashboard files and the exported document. Email actions look up their
        /// Files entries here.
        /// </summary>
        private Dictionary<string, List<string>> runReportFilesCache = new Dictionary<string, List<string>>();

        /// <summary>
        /// Count of recorded failures. Each failing run-report or email action adds one and
        /// returns, and an exception caught in Start adds one more.
        /// </summary>
        private int failedCount = 0;

        #endregion

        #region Methods

        /// <summary>
        /// The log is created here so Start can attach its start item before any other work runs.
        /// </summary>
        private StiSchedulerRunner(string key)
        {
            this.key = key;
            this.log = new StiSchedulerLog(key);
        }

        /// <summary>
        /// Entry point; builds a runner for the key and runs the task synchronously. Exceptions
        /// from loading and processing are caught inside Start and recorded in the log.
        /// </summary>
        public static void Run(string key)
        {
            new StiSchedulerRunner(key).Start();
        }

        /// <summary>
        /// Shows the log viewer for the given log file as a modal window centred on screen;
        /// ShowDialog blocks until the window is closed.
        /// </summary>
        public static void RunLogViewer(string logFileName)
        {
            Window window = new StiLogsWindow(logFileName);
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.ShowDialog();
        }

        #region Run

        /// <summary>
        /// Drives a whole run: it loads the task, runs the report actions and then the email
        /// actions, and in finally it derives the status, saves the task if the status changed, and
        /// saves the log.
        /// </summary>
        private void Start()
        {
            // Start item stamped with the current time; its end time is set in the finally block,
            // so the log shows the run's duration.
            var startLog = StiStartLogItem.Get("Run:", DateTime.Now);
            this.log.StartItem = startLog;

            StiTaskSchedulerItem item = null;
            try
            {
                // A null result ends the run early, but the finally block still sets the status
                // and saves the log.
                item = StiTaskSchedulerItem.TryLoadByKey(this.key, startLog);
                this.runStatus = StiTaskSchedulerRunStatus.Failed;
                if (item == null) return;

                // pos is not reset between the two loops, so the email pass keeps counting after
                // the last action. With three actions, an email action in second place is logged
                // with index 5.
                int pos = 1;
                // Return values are not used; an action's outcome reaches the status only through
                // failedCount.
                foreach (var action in item.Actions)
                {
                    if (action.ActionType == StiActionItemType.RunReport)
                    {
                        this.ProcessRunReportAction((StiRunReportActionItem)action, pos, startLog);
                    }

                    pos++;
                }

                // Email actions run only after every report action, so the files cache already
                // holds everything produced in this run, whatever order the actions were listed
                // in.
                foreach (var action in item.Actions)
                {
                    if (action.ActionType == StiActionItemType.SendEmail)
                    {
                        this.ProcessSendEmailAction((StiSendEmailActionItem)action, pos, startLog);
                    }

                    pos++;
                }
            }
            catch (Exception e)
            {
                // Reached when loading throws or a processing step lets an exception escape; the
                // message and stack trace go on the start item.
                this.failedCount++;
                startLog.Message = e.Message;
                startLog.StackTrace = e.StackTrace;
            }
            finally
            {
                // No failures means Success. The caught exception above counts as a failure.
                if (this.failedCount == 0)
                {
                    this.runStatus = StiTaskSchedulerRunStatus.Success;
                }
                else
                {
                    // A null item, or as many failures as there are actions, gives Failed;
                    // anything in between gives SuccessWithErrors. For example, one failure among
                    // four actions gives SuccessWithErrors, and four failures give Failed.
                    this.runStatus = item == null || this.failedCount == item.Actions.Count
                        ? StiTaskSchedulerRunStatus.Failed
                        : StiTaskSchedulerRunStatus.SuccessWithErrors;
                }

                // The task is saved only when its status changes, so repeated runs with the same
                // outcome do not rewrite it.
                if (item != null && item.RunStatus != this.runStatus)
                {
                    item.RunStatus = this.runStatus;
                    item.TrySave();
                }

                // The end time and the log save run even after an exception, so every run leaves a
                // log.
                startLog.EndTime = DateTime.Now;
                this.log.Save();
            }
        }

        /// <summary>
        /// Runs one run-report action as a chain of logged steps. A failing step adds one to
        /// failedCount, records the error on its own log item and returns false, so the later steps
        /// never run.
        /// </summary>
        private bool ProcessRunReportAction(StiRunReportActionItem action, int index, StiStartLogItem startLog)
        {
            // Stored for SetParameters, which reads the parameters from this field.
            this.currentAction = action;
            var groupLog = StiGroupActionsLogItem.Get("Begin Action", string.Format("{0}. {1}", index, action.ActionType));
            startLog.Items.Add(groupLog);

            var checkReport = StiActionLogItem.Get("Check Report", action.Path);
            groupLog.Items.Add(checkReport);

            // An empty path or a missing file is reported through the log item's Exception text,
            // not through a caught exception.
            if (string.IsNullOrEmpty(action.Path))
            {
                this.failedCount++;
                checkReport.Exception = "Error - File not set";
                return false;
            }

            if (File.Exists(action.Path) == false)
            {
                this.failedCount++;
                checkReport.Exception = "Error - File not exists";
                return false;
            }

            var checkFolder = StiActionLogItem.Get("Check Result Folder", action.Folder);
            groupLog.Items.Add(checkFolder);

            // A missing result folder is created, including any missing parent folders; only a
            // failure to create it stops the action.
            if (!Directory.Exists(action.Folder))
            {
                checkFolder.SubAction = "Folder not exists. Create...";
                try
                {
                    Directory.CreateDirectory(action.Folder);
                }
                catch (Exception e)
                {
                    this.failedCount++;
                    checkFolder.Message = e.Message;
                    checkFolder.StackTrace = e.StackTrace;
                    return false;
                }
            }

            var loadReport = StiActionLogItem.Get("Load Report", action.Path);
            groupLog.Items.Add(loadReport);

            #region Load report

            try
            {
                this.report = new StiReport();

                // The extension is compared case-insensitively, so '.MRX' files also use the
                // encrypted loader with the action's password; every other extension uses the
                // plain loader.
                if (action.Path.ToLowerInvariant().EndsWith(".mrx"))
                {
                    this.report.LoadEncryptedReport(action.Path, action.Password);
                }
                else
                {
                    this.report.Load(action.Path);
                }
            }
            catch (Exception e)
            {
                this.failedCount++;
                loadReport.Message = e.Message;
                loadReport.StackTrace = e.StackTrace;
                return false;
            }

            #endregion

            // ExportDashboards writes the dashboard pages itself. It returns false when nothing
            // else should be exported: either the report was saved as a snapshot or it has no
            // regular pages. The action then ends here as a success, because dashboard export
            // errors appear only in the log and do not change failedCount.
            if (!this.ExportDashboards(action, groupLog, this.report))
            {
                return true;
            }

            #region Remove Dashboards

            // The index advances only when a page is kept, because RemoveAt shifts later pages
            // down. Pages [D, R, D] become [R, D] at index 0, then index 1 removes the second D,
            // leaving [R].
            int numPage = 0;
            while (numPage < this.report.Pages.Count)
            {
                if (this.report.Pages[numPage].IsDashboard)
                {
                    this.report.Pages.RemoveAt(numPage);
                }
                else
                {
                    numPage++;
                }
            }

            #endregion Remove Dashboards

            // Compiling happens after the dashboard pages are removed, so only regular pages are
            // compiled and rendered.
            var compileReport = StiActionLogItem.Get("Compile Report");
            groupLog.Items.Add(compileReport);

            #region Compile

            try
            {
                this.report.Compile();
            }
            catch (Exception e)
            {
                this.failedCount++;
                compileReport.Message = e.Message;
                compileReport.StackTrace = e.StackTrace;
                return false;
            }

            #endregion

            #region Set Parameters

            // Parameters are applied after Compile because they are written into the compiled
            // report, and before Render so the render uses them. SetParameters logs its own error,
            // so only the counter is updated here.
            if (this.SetParameters(groupLog) == false)
            {
                this.failedCount++;
                return false;
            }

            #endregion

            var renderReport = StiActionLogItem.Get("Render Report");
            groupLog.Items.Add(renderReport);

            #region Render

            try
            {
                // The number of rendered pages is added to the log as extra information.
                this.report.Render(false);
                renderReport.AdditionalInfo = string.Format("RenderedPages: {0}", this.report.RenderedPages.Count);
            }
            catch (Exception e)
            {
                this.failedCount++;
                renderReport.Message = e.Message;
                renderReport.StackTrace = e.StackTrace;
                return false;
            }

            #endregion

            var exportReport = StiActionLogItem.Get("Export Report");
            groupLog.Items.Add(exportReport);

            #region Export

            try
            {
                // The file name is the ResultName template with its placeholders expanded, or,
                // when there is no template, the source file name without its extension. In both
                // cases the file goes in the action's folder.
                string resultPath = !string.IsNullOrEmpty(action.ResultName)
                    ? Path.Combine(action.Folder, GetResultName(action.ResultName, this.report.ReportName, action.ResultType))
                    : Path.Combine(action.Folder, Path.GetFileNameWithoutExtension(action.Path));

                // The extension is appended unless it already occurs anywhere in the path, since
                // the test is Contains rather than EndsWith. An empty extension, where neither
                // format nor file type is mapped, is contained in every string, so nothing is
                // appended.
                string extension = this.GetExportFormatExtension(action.ExportFormat, action.ResultType);

                if (!resultPath.Contains(extension))
                {
                    resultPath += this.GetExportFormatExtension(action.ExportFormat, action.ResultType);
                }

                StiFileUtils.ProcessReadOnly(resultPath);

                // Depending on OverwriteIfExists, an existing file is either deleted or kept, with
                // the new file given a GUID suffix instead.
                if (File.Exists(resultPath))
                {
                    if (action.OverwriteIfExists)
                    {
                        File.Delete(resultPath);
                    }
                    else
                    {
                        resultPath = this.GenerateNewFileName(resultPath);
                    }
                }

                // Only the HTML-family formats get default settings here; any other format with no
                // settings keeps null. Settings created here stay on the action object.
                if (action.ExportSettings == null)
                {
                    switch (this.GetActualExportFormat(action.ExportFormat, action.ResultType))
                    {
                        case StiExportFormat.HtmlTable:
                        case StiExportFormat.HtmlSpan:
                        case StiExportFormat.HtmlDiv:
                        case StiExportFormat.Html:
                            action.ExportSettings = new StiHtmlExportSettings();
                            break;

                        case StiExportFormat.Html5:
                            action.ExportSettings = new StiHtml5ExportSettings();
                            break;

                        case StiExportFormat.Mht:
                            action.ExportSettings = new StiMhtExportSettings();
                            break;
                    }
                }

                // HTML output is always archived with embedded images, which matches the '.zip'
                // extension that GetExportFormatExtension gives the HTML formats.
                if (action.ExportSettings is StiHtmlExportSettings)
                {
                    ((StiHtmlExportSettings)action.ExportSettings).CompressToArchive = true;
                    ((StiHtmlExportSettings)action.ExportSettings).UseEmbeddedImages = true;
                }

                // FileMode.Create creates the file or truncates an existing one; the using block
                // also disposes the stream after the explicit Close.
                using (var fileStream = new FileStream(resultPath, FileMode.Create, FileAccess.ReadWrite))
                {
                    this.report.ExportDocument(this.GetActualExportFormat(action.ExportFormat, action.ResultType), fileStream, action.ExportSettings);
                    fileStream.Close();
                }

                // The path is cached only after a successful export, so a failed export adds no
                // attachment for the email actions.
                if (this.runReportFilesCache.ContainsKey(action.ID))
                {
                    this.runReportFilesCache[action.ID].Add(resultPath);
                }
                else
                {
                    this.runReportFilesCache.Add(action.ID, new List<string>() { resultPath });
                }
            }
            catch (Exception e)
            {
                this.failedCount++;
                exportReport.Message = e.Message;
                exportReport.StackTrace = e.StackTrace;
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// Sends one email action. It checks the shared SMTP configuration and the recipient list,
        /// gathers attachments from files cached by earlier report actions, and sends. Each failure
        /// adds one to failedCount and returns false.
        /// </summary>
        private bool ProcessSendEmailAction(StiSendEmailActionItem action, int index, StiStartLogItem startLog)
        {
            var groupLog = StiGroupActionsLogItem.Get("Begin Action", string.Format("{0}. {1}", index, action.ActionType));
            startLog.Items.Add(groupLog);

            var checkConfig = StiActionLogItem.Get("Check SmtpConfig");
            groupLog.Items.Add(checkConfig);

            // SMTP settings come from a shared configuration, not from the action; an invalid
            // configuration fails the action before the recipients are checked.
            var smtpConfig = StiSmtpConfig.Get();
            if (!smtpConfig.IsValid())
            {
                failedCount++;
                checkConfig.Exception = "Error - Config not valid";
                return false;
            }

            var checkEmails = StiActionLogItem.Get("Check SendTo");
            groupLog.Items.Add(checkEmails);
            // A null or empty recipient list fails the action; this error is recorded in Message
            // rather than Exception.
            if (action.To == null || action.To.Count == 0)
            {
                failedCount++;
                checkEmails.Message = "Error - EmailList not valid";
                return false;
            }

            var attachments = new List<Attachment>();

            // Entries in Files are run-report action IDs, not paths. Each ID pulls in every file
            // that action produced in this run, and IDs with no cached files add nothing, so an
            // email can go out with fewer attachments than listed, or with none.
            if (action.Files != null && action.Files.Count > 0)
            {
                foreach (var path in action.Files)
                {
                    if (this.runReportFilesCache.ContainsKey(path))
                    {
                        foreach (var file in this.runReportFilesCache[path])
                        {
                            attachments.Add(new Attachment(file));
                        }
                    }
                }
            }

            var groupEmails = StiActionLogItem.Get("Send Email");
            groupLog.Items.Add(groupEmails);

            try
            {
                // Any exception from sending is logged on the Send Email item and counted as one
                // failure.
                StiEmailAgent.SendEmail(action, smtpConfig, attachments);
            }
            catch (Exception e)
            {
                failedCount++;
                groupEmails.Message = e.Message;
                groupEmails.StackTrace = e.StackTrace;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts a GUID before the extension, so 'C:\out\report.pdf' becomes
        /// 'C:\out\report-&lt;guid&gt;.pdf'. A name without an extension gets the GUID appended at
        /// the end.
        /// </summary>
        private string GenerateNewFileName(string fileName)
        {
            var fileExtension = Path.GetExtension(fileName);
            var tempFileName = fileName.Remove(fileName.Length - fileExtension.Length);
            return $"{tempFileName}-{Guid.NewGuid()}{fileExtension}";
        }

        /// <summary>
        /// Expands the {reportname}, {type} and {date:format} placeholders in a result-name
        /// template, matching them case-insensitively, then removes characters that are not allowed
        /// in file names.
        /// </summary>
        private static string GetResultName(string text, string reportName, StiFileType fileType)
        {
            var now = DateTime.UtcNow;
            var result = text;
            var textLow = text.ToLowerInvariant();

            // Each pass replaces at most one occurrence of each placeholder kind, and passes
            // repeat until one replaces nothing, so every occurrence is expanded.
            int count = 1;
            while (count > 0)
            {
                count = 0;

                #region ReportName

                // Placeholders are found in the lowercase copy so that their case does not matter.
                // Inserting the same text at the same index in both strings keeps their lengths
                // and positions aligned for the next search.
                int value = textLow.IndexOf("{reportname}", StringComparison.Ordinal);
                if (value != -1)
                {
                    textLow = textLow
                        .Remove(value, "{reportname}".Length)
                        .Insert(value, reportName);
                    result = result
                        .Remove(value, "{reportname}".Length)
                        .Insert(value, reportName);
                    count++;
                }

                #endregion ReportName

                #region Type

                // The file type is inserted as its enum member name.
                value = textLow.IndexOf("{type}", StringComparison.Ordinal);
                if (value != -1)
                {
                    textLow = textLow
                        .Remove(value, "{type}".Length)
                        .Insert(value, fileType.ToString());
                    result = result
                        .Remove(value, "{type}".Length)
                        .Insert(value, fileType.ToString());
                    count++;
                }

                #endregion Type

                #region DateTime.UtcNow

                value = textLow.IndexOf("{date:", StringComparison.Ordinal);
                if (value != -1)
                {
                    // An unclosed '{date:' ends expansion at once and returns the text as it
                    // stands, skipping the invalid-character pass below.
                    int end = textLow.IndexOf("}", value + 1);
                    if (end == -1)
                    {
                        return result;
                    }
                    // The format is cut from the original-case text because date format specifiers
                    // are case-sensitive ('MM' is month, 'mm' is minute). For '{date:yyyy}' at
                    // index 0, end is 10, the format is Substring(6, 4) = 'yyyy', and 11
                    // characters are replaced with the UTC year.
                    string format = result.Substring(value + 6, end - value - 6);

                    textLow = textLow
                        .Remove(value, end - value + 1)
                        .Insert(value, now.ToString(format));
                    result = result
                        .Remove(value, end - value + 1)
                        .Insert(value, now.ToString(format));
                    count++;
                }

                #endregion DateTime.UtcNow
            }

            #region Remove bad chars

            // Path separators and ':' are among the characters removed, so a ResultName cannot
            // point into a subfolder. With ':' as the time separator, '{date:HH:mm}' at 14:05
            // gives '1405'.
            if (result.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                foreach (var letter in Path.GetInvalidFileNameChars())
                {
                    if (result.Contains(letter.ToString()))
                    {
                        result = result.Replace(letter.ToString(), "");
                    }
                }
            }

            #endregion Remove bad chars

            return result;
        }

        /// <summary>
        /// Writes the current action's parameters into the compiled report. It returns true when
        /// there is nothing to set, and false after logging any exception; the caller counts that
        /// failure.
        /// </summary>
        private bool SetParameters(StiGroupActionsLogItem rootLog)
        {
            if (this.currentAction == null) return true;

            if (this.currentAction.Parameters == null || this.currentAction.Parameters.Count == 0)
                return true;

            var log = StiActionLogItem.Get("Set Report Parameters");
            rootLog.Items.Add(log);

            try
            {
                // If there is no compiled report, rep is null and the GetType call below throws;
                // the catch logs this and the method returns false.
                var rep = this.report.CompiledReport ?? this.report.CompiledReport;

                foreach (var parameter in this.currentAction.Parameters)
                {
                    // A public field with the parameter's name is set by reflection; otherwise the
                    // value goes through the compiled report's indexer by name. A value of the
                    // wrong type makes SetValue throw, which fails the whole parameter step.
                    var field = rep.GetType().GetField(parameter.Name);
                    if (field != null) field.SetValue(rep, parameter.Value);
                    else rep[parameter.Name] = parameter.Value;
                }
            }
            catch (Exception e)
            {
                log.Message = e.Message;
                log.StackTrace = e.StackTrace;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the output file extension. The export format decides first, and the file type is
        /// consulted only when the format has no case here.
        /// </summary>
        private string GetExportFormatExtension(StiExportFormat format, StiFileType fileType)
        {
            switch (format)
            {
                case StiExportFormat.Document:
                    return ".mdc";

                case StiExportFormat.Pdf:
                    return ".pdf";

                case StiExportFormat.Xps:
                    return ".xps";

                case StiExportFormat.Ppt2007:
                    return ".pptx";

                case StiExportFormat.Text:
                    return ".txt";

                // The HTML formats map to '.zip' because their export settings are forced to
                // compress to an archive before export.
                case StiExportFormat.HtmlTable:
                case StiExportFormat.HtmlSpan:
                case StiExportFormat.HtmlDiv:
                case StiExportFormat.Html:
                case StiExportFormat.Html5:
                    return ".zip";

                case StiExportFormat.Mht:
                    return ".mht";

                case StiExportFormat.Rtf:
                    return ".rtf";

                case StiExportFormat.Word2007:
                    return ".docx";

                case StiExportFormat.Odt:
                    return ".odt";

                case StiExportFormat.Excel2007:
                    return ".xlsx";

                case StiExportFormat.Excel:
                    return ".xls";

                case StiExportFormat.ExcelXml:
                    return ".xml";

                case StiExportFormat.Ods:
                    return ".ods";

                case StiExportFormat.Csv:
                    return ".csv";

                case StiExportFormat.Dbf:
                    return ".dbf";

                case StiExportFormat.Xml:
                    return ".xml";

                case StiExportFormat.Json:
                    return ".json";

                case StiExportFormat.Dif:
                    return ".dif";

                case StiExportFormat.Sylk:
                    return ".slk";

                case StiExportFormat.ImageBmp:
                    return ".bmp";

                case StiExportFormat.ImageGif:
                    return ".gif";

                case StiExportFormat.ImageJpeg:
                    return ".jpg";

                case StiExportFormat.ImagePng:
                    return ".png";

                case StiExportFormat.ImagePcx:
                    return ".pcx";

                case StiExportFormat.ImageTiff:
                    return ".tiff";

                case StiExportFormat.ImageEmf:
                    return ".emf";

                case StiExportFormat.ImageSvg:
                    return ".svg";

                case StiExportFormat.ImageSvgz:
                    return ".svgz";
            }

            // Reached when the export format matched no case above, for example None.
            switch (fileType)
            {
                case StiFileType.Cache:
                    return ".mdc";

                case StiFileType.Pdf:
                    return ".pdf";

                case StiFileType.Xps:
                    return ".xps";

                case StiFileType.Pptx:
                    return ".pptx";

                case StiFileType.Html5:
                    return ".zip";

                case StiFileType.Text:
                    return ".txt";

                case StiFileType.Rtf:
                    return ".rtf";

                case StiFileType.Docx:
                    return ".docx";

                case StiFileType.Odt:
                    return ".odt";

                case StiFileType.Xls:
                    return ".xls";

                case StiFileType.Ods:
                    return ".ods";

                case StiFileType.ImagePng:
                    return ".png";

                case StiFileType.Csv:
                    return ".csv";

                case StiFileType.Dbf:
                    return ".dbf";

                case StiFileType.Slk:
                    return ".slk";

                case StiFileType.Dif:
                    return ".dif";
            }

            // No mapping gives an empty extension, which the caller's Contains test treats as
            // already present.
            return string.Empty;
        }

        /// <summary>
        /// Maps a file type to an export format when no format is set. For example, None with Docx
        /// gives Word2007, while any format other than None is returned unchanged, whatever the
        /// file type.
        /// </summary>
        private StiExportFormat GetActualExportFormat(StiExportFormat format, StiFileType fileType)
        {
            if (format != StiExportFormat.None)
            {
                return format;
            }

            switch (fileType)
            {
                case StiFileType.Cache: return StiExportFormat.Document;
                case StiFileType.Pdf: return StiExportFormat.Pdf;
                case StiFileType.Xps: return StiExportFormat.Xps;
                case StiFileType.Pptx: return StiExportFormat.Ppt2007;
                case StiFileType.Html5: return StiExportFormat.Html;
                case StiFileType.Text: return StiExportFormat.Text;
                case StiFileType.Rtf: return StiExportFormat.Rtf;
                case StiFileType.Docx: return StiExportFormat.Word2007;
                case StiFileType.Odt: return StiExportFormat.Odt;
                case StiFileType.Xls: return StiExportFormat.Excel2007;
                case StiFileType.Ods: return StiExportFormat.Ods;
                case StiFileType.ImagePng: return StiExportFormat.ImagePng;
                case StiFileType.Csv: return StiExportFormat.Csv;
                case StiFileType.Dbf: return StiExportFormat.Dbf;
                case StiFileType.Slk: return StiExportFormat.Sylk;
                case StiFileType.Dif: return StiExportFormat.Dif;

                // Unlisted file types fall back to the document format.
                default: return StiExportFormat.Document;
            }
        }

        /// <summary>
        /// Counts dashboard and regular pages and exports the dashboard pages. It returns whether
        /// regular pages still need the normal render and export; the snapshot mode always returns
        /// false. Errors are logged on the step items but never added to failedCount.
        /// </summary>
        private bool ExportDashboards(StiRunReportActionItem action, StiGroupActionsLogItem rootLog, StiReport report)
        {
            int numNoDashboard = 0;
            int numDashboard = 0;
            foreach (StiPage page in report.Pages)
            {
                if (page.IsDashboard)
                {
                    numDashboard++;
                }
                else
                {
                    numNoDashboard++;
                }
            }

            // The base path is built the same way as in the regular export, so the dashboard files
            // share the report's result name.
            var resultPath = !string.IsNullOrEmpty(action.ResultName)
                    ? Path.Combine(action.Folder, GetResultName(action.ResultName, report.ReportName, action.ResultType))
                    : Path.Combine(action.Folder, Path.GetFileNameWithoutExtension(action.Path));

            // A report with no dashboards exports nothing here and simply returns whether it has
            // regular pages.
            if (numDashboard > 0)
            {
                // Snapshot mode saves the report as one '.mrt' file and returns false whether or
                // not the save succeeds, so the caller skips compiling and rendering even when
                // regular pages exist.
                if (action.ResultDbsType == StiDashboardExportFormat.StiReport)
                {
                    if (!resultPath.ToLowerInvariant().EndsWith(".mrt"))
                    {
                        resultPath += ".mrt";
                    }

                    var groupLogItemStiReport = StiActionLogItem.Get("Export Dashboards", resultPath);
                    rootLog.Items.Add(groupLogItemStiReport);
                    try
                    {
                        report.SaveSnapshot(resultPath);
                        if (this.runReportFilesCache.ContainsKey(action.ID))
                        {
                            this.runReportFilesCache[action.ID].Add(resultPath);
                        }
                        else
                        {
                            this.runReportFilesCache.Add(action.ID, new List<string>() { resultPath });
                        }
                    }
                    catch (Exception e)
                    {
                        groupLogItemStiReport.Exception = e.Message;
                        groupLogItemStiReport.StackTrace = e.StackTrace;
                    }

                    return false;
                }
                else
                {
                    // Each format makes sure DbsExportSettings is of the matching type, replacing
                    // null or mismatched settings with defaults, and adds the format's extension
                    // if it is missing.
                    switch (action.ResultDbsType)
                    {
                        case StiDashboardExportFormat.Excel:
                            if (action.DbsExportSettings == null ||
                                !(action.DbsExportSettings is StiExcelDashboardExportSettings))
                                action.DbsExportSettings = new StiExcelDashboardExportSettings();
                            if (!resultPath.ToLowerInvariant().EndsWith(".xlsx"))
                            {
                                resultPath += ".xlsx";
                            }
                            // When regular pages are also present, the action's ResultType and
                            // ExportSettings are replaced so those pages export in a matching
                            // format. ResultType changes the export only when ExportFormat is
                            // None, because GetActualExportFormat returns any other format
                            // unchanged.
                            if (numNoDashboard > 0)
                            {
                                action.ResultType = StiFileType.Xls;
                                action.ExportSettings = new StiExcelExportSettings();
                            }

                            break;

                        case StiDashboardExportFormat.Pdf:
                            if (action.DbsExportSettings == null ||
                                !(action.DbsExportSettings is StiPdfDashboardExportSettings))
                                action.DbsExportSettings = new StiPdfDashboardExportSettings();
                            if (!resultPath.ToLowerInvariant().EndsWith(".pdf"))
                            {
                                resultPath += ".pdf";
                            }
                            if (numNoDashboard > 0)
                            {
                                action.ResultType = StiFileType.Pdf;
                                action.ExportSettings = new StiPdfExportSettings();
                            }

                            break;

                        case StiDashboardExportFormat.Html:
                            if (action.DbsExportSettings == null ||
                                !(action.DbsExportSettings is StiHtmlDashboardExportSettings))
                                action.DbsExportSettings = new StiHtmlDashboardExportSettings();
                            if (!resultPath.ToLowerInvariant().EndsWith(".html"))
                            {
                                resultPath += ".html";
                            }
                            if (numNoDashboard > 0)
                            {
                                action.ResultType = StiFileType.Html5;
                                action.ExportSettings = new StiHtmlExportSettings() { CompressToArchive = true };
                            }
                            break;

                        case StiDashboardExportFormat.Image:
                            if (action.DbsExportSettings == null ||
                                !(action.DbsExportSettings is StiImageDashboardExportSettings))
                                action.DbsExportSettings = new StiImageDashboardExportSettings();
                            string extension = string.Empty;

                            // For every image kind the regular pages get the ImagePng file type,
                            // but the export settings for the chosen image kind.
                            switch (((StiImageDashboardExportSettings)action.DbsExportSettings).ImageType)
                            {
                                case StiImageType.Bmp:
                                    extension = ".bmp";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiBmpExportSettings();
                                    }

                                    break;

                                case StiImageType.Gif:
                                    extension = ".gif";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiGifExportSettings();
                                    }

                                    break;

                                case StiImageType.Png:
                                    extension = ".png";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiPngExportSettings();
                                    }

                                    break;

                                case StiImageType.Tiff:
                                    extension = ".tiff";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiTiffExportSettings();
                                    }

                                    break;

                                case StiImageType.Jpeg:
                                    extension = ".jpg";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiJpegExportSettings();
                                    }

                                    break;

                                case StiImageType.Pcx:
                                    extension = ".pcx";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiPcxExportSettings();
                                    }

                                    break;

                                case StiImageType.Emf:
                                    extension = ".emf";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiEmfExportSettings();
                                    }

                                    break;

                                case StiImageType.Svg:
                                    extension = ".svg";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiSvgExportSettings();
                                    }

                                    break;

                                case StiImageType.Svgz:
                                    extension = ".svgz";
                                    if (numNoDashboard > 0)
                                    {
                                        action.ResultType = StiFileType.ImagePng;
                                        action.ExportSettings = new StiSvgzExportSettings();
                                    }

                                    break;
                            }
                            // If the image type matched no case, the extension stays empty;
                            // EndsWith("") is true, so nothing is appended.
                            if (!resultPath.ToLowerInvariant().EndsWith(extension))
                            {
                                resultPath += extension;
                            }

                            break;
                    }

                    // Counts successful dashboard exports only; its current value builds the
                    // fallback name for a dashboard whose name is made only of invalid characters.
                    int numExport = 1;
                    foreach (StiPage page in report.Pages)
                    {
                        if (page.IsDashboard)
                        {
                            var groupLogItem = StiActionLogItem.Get("Export Dashboard '" + page.Name + "'");
                            rootLog.Items.Add(groupLogItem);
                            try
                            {
                                IStiDashboard dashboard = (IStiDashboard)page;

                                // Each dashboard gets its own file, with its name inserted before
                                // the extension of the shared base path.
                                var path = this.GetCorrectDbsPath(
                                    dashboard,
                                    resultPath,
                                    $"dashboard{numExport}");

                                groupLogItem.Path = path;
                                // Each exported file is added to the cache under the action's ID,
                                // so an email action can attach the dashboard files alongside the
                                // report output.
                                StiDashboardExportTools.ExportToFile((IStiElement)dashboard, path, action.DbsExportSettings, false);
                                if (this.runReportFilesCache.ContainsKey(action.ID))
                                {
                                    this.runReportFilesCache[action.ID].Add(path);
                                }
                                else
                                {
                                    this.runReportFilesCache.Add(action.ID, new List<string>() { path });
                                }

                                numExport++;
                            }
                            catch (Exception e)
                            {
                                // A failed dashboard export is logged and the loop moves on to the
                                // next dashboard.
                                groupLogItem.Exception = e.Message;
                                groupLogItem.StackTrace = e.StackTrace;
                            }
                        }
                    }
                }
            }

            // True means the caller goes on to render and export the regular pages.
            return numNoDashboard > 0;
        }

        /// <summary>
        /// Inserts '_' and the dashboard name before the last dot of the path. 'C:\out\Sales.pdf'
        /// with a dashboard named 'Overview' gives 'C:\out\Sales_Overview.pdf'. If stripping
        /// invalid characters empties the name, the default name is used.
        /// </summary>
        private string GetCorrectDbsPath(IStiDashboard dashboard, string path, string defaultName)
        {
            string name = ((IStiElement)dashboard).Name;

            if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                StringBuilder sb = new StringBuilder(name);
                foreach (char letter in Path.GetInvalidFileNameChars())
                {
                    sb.Replace(letter.ToString(), "");
                }
                name = sb.Length == 0 ? defaultName : sb.ToString();
            }

            // A path with no dot gives -1 here and Insert throws; the exception reaches the catch
            // in ExportDashboards and is logged on that dashboard's item.
            var pos = path.LastIndexOf(".");
            path = path.Insert(pos, "_" + name);
            return path;
        }

        #endregion

        #endregion
    }
}
