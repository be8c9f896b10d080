/*
 * Runs the scheduled task found by a key by loading its definition and processing its actions in
 * order. For each action it loads a report file, compiles it, applies parameters, renders it and
 * exports the result to a file in the action's folder. Every step writes marker lines to a
 * StiShedulerLog, and the first failed step ends the whole task, not just that action. Start adds
 * an End marker and saves the log even if an exception escapes. The report and currentAction
 * fields carry the current action's state from ProcessRunReportAction into SetParameters, so
 * parameters are set only after load and compile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Wpf;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler
{
    public sealed class StiShedulerRunner
    {
        #region Methods
        private string key;
        private StiShedulerLog log;
        /// <summary>
        /// Replaced with a new instance for each action, so nothing carries over between actions.
        /// </summary>
        private StiReport report;
        private StiRunReportActionItem currentAction;

        private StiShedulerRunner(string key)
        {
            this.key = key;
            this.log = new StiShedulerLog(key);
        }

        /// <summary>
        /// Each call builds a fresh runner, so each run gets its own log object and, when the
        /// timestamped path is used, its own log file.
        /// </summary>
        public static void Run(string key)
        {
            new StiShedulerRunner(key).Start();
        }

        private void Start()
        {
            this.log.Add(string.Format(">>>>Start {0}", DateTime.Now));
            this.log.AddEmpty();
            try
            {
                // The log is passed in so loading can record its own messages; a null task ends
                // the run, but the finally block still saves the log.
                var task = StiTaskSchedulerItem.TryLoadByKey(this.key, this.log);
                if (task == null) return;

                // One-based, used only for the Begin Action line.
                var actionIndex = 1;
                // The explicit element type makes foreach cast each item, so an item of another
                // type throws and is logged by the catch below. Any action whose type is not
                // RunReport leaves success false, so the loop stops there.
                foreach (StiRunReportActionItem action in task.Actions)
                {
                    var success = false;
                    if (action.ActionType == StiTaskActionType.RunReport)
                        success = this.ProcessRunReportAction(action, actionIndex);

                    if (!success) break;
                    actionIndex++;
                }
            }
            catch (Exception ex)
            {
                this.log.Add("=======Error=======");
                this.log.Add(ex.Message);
                if (ex.StackTrace != null)
                    this.log.Add(ex.StackTrace);
            }
            finally
            {
                // Runs on every path, including the early return, so every log ends with an End
                // marker and is written to disk.
                this.log.Add(string.Format(">>>>End {0}", DateTime.Now));
                this.log.Save();
            }
        }

        /// <summary>
        /// Returns true only when every step succeeds; each failing step logs a line starting with
        /// &gt;Error and returns false at once, which stops the task in Start.
        /// </summary>
        private bool ProcessRunReportAction(StiRunReportActionItem action, int index)
        {
            this.currentAction = action;
            this.log.Add(string.Format(">>>Begin Action {0}. {1}", index, action.ActionType));
            this.log.AddEmpty();
            this.log.Add(">>Check Report: " + action.Path);
            if (string.IsNullOrEmpty(action.Path))
            {
                this.log.Add(">Error - File not set");
                return false;
            }
            if (!File.Exists(action.Path))
            {
                this.log.Add(">Error - File not exists");
                return false;
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();

            this.log.Add(">>Check Result Folder: " + action.Folder);
            // A null or empty folder fails this check, and CreateDirectory then throws, so the
            // action ends with an error.
            if (!Directory.Exists(action.Folder))
            {
                this.log.Add(">Folder not exists. Create...");
                try
                {
                    Directory.CreateDirectory(action.Folder);
                }
                catch (Exception e)
                {
                    this.log.Add(">Error - " + e.Message);
                    return false;
                }
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();

            this.log.Add(">>Load Report: " + action.Path);
            try
            {
                this.report = new StiReport();
                // The extension check ignores case; .mrx files go through LoadEncryptedReport with
                // the task key, and any other extension uses plain Load.
                if (action.Path.ToLowerInvariant().EndsWith(".mrx"))
                    this.report.LoadEncryptedReport(action.Path, this.key);
                else
                    this.report.Load(action.Path);
            }
            catch (Exception e)
            {
                this.log.Add(">Error - " + e.Message);
                return false;
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();
            
            this.log.Add(">>Compile Report");
            try
            {
                this.report.Compile();
            }
            catch (Exception e)
            {
                this.log.Add(">Error - " + e.Message);
                return false;
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();

            // Must follow Compile, because SetParameters prefers the CompiledReport instance
            // created there.
            if (!this.SetParameters()) return false;

            this.log.Add(">>Render Report");
            try
            {
                this.report.Render(false);
                this.log.Add(string.Format(">pages: {0}", this.report.RenderedPages.Count));
            }
            catch (Exception e)
            {
                this.log.Add(">Error - " + e.Message);
                return false;
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();

            this.log.Add(">>Export Report");
            try
            {
                // Without a ResultName the output takes the report file's name: a report at
                // C:\r\Sales.mrt with folder D:\out gives D:\out\Sales, and the next line adds the
                // extension.
                var resultPath = string.IsNullOrEmpty(action.ResultName) 
                    ? Path.Combine(action.Folder, Path.GetFileNameWithoutExtension(action.Path)) 
                    : Path.Combine(action.Folder, GetResultName(action.ResultName, this.report.ReportName, action.ResultType));
                // Appended even when the ResultName template already ends with an extension.
                resultPath += this.GetExportFormatExtension(action.ExportFormat, action.ResultType);
                StiFileUtils.ProcessReadOnly(resultPath);

                // When overwrite is off, an existing file of the same name is kept and the action
                // fails.
                if (action.OverwriteIfExists && File.Exists(resultPath))
                    File.Delete(resultPath);
                else if (File.Exists(resultPath))
                {
                    this.log.Add(">Error - File already exists");
                    return false;
                }

                // FileMode.Create makes a new file here, because any existing one was deleted
                // above or made the action fail.
                using (var stream = new FileStream(resultPath, FileMode.Create, FileAccess.ReadWrite))
                {
                    this.report.ExportDocument(this.GetActualExportFormat(action.ExportFormat, action.ResultType), stream, action.ExportSettings);
                    stream.Close();
                }

            }
            catch (Exception e)
            {
                this.log.Add(">Error - " + e.Message);
                return false;
            }
            this.log.Add(">>Success");
            this.log.AddEmpty();
            this.log.Add(">>>End Action");
            return true;
        }

        /// <summary>
        /// Expands {reportname}, {type} and {date:format} in a result-name template without regard
        /// to case. A lowercased copy is searched, and both strings receive the same edits at the
        /// same index, so positions stay aligned. Passes repeat until one replaces nothing, so
        /// every occurrence is handled, including placeholders that appear inside inserted values.
        /// Example: "{ReportName}_{date:yyyyMMdd}" with report name Sales gives "Sales_" followed
        /// by the current UTC date in yyyyMMdd form.
        /// </summary>
        private static string GetResultName(string text, string reportName, StiFileType fileType)
        {
            // UTC, unlike the local time used in the log file name.
            var currentDate = DateTime.UtcNow;
            var result = text;
            var lowerResult = text.ToLowerInvariant();

            var replaceFlag = 1;
            while (replaceFlag > 0)
            {
                replaceFlag = 0;
                var replaceIndex = lowerResult.IndexOf("{reportname}", StringComparison.Ordinal);
                if (replaceIndex != -1)
                {
                    lowerResult = lowerResult.Remove(replaceIndex, "{reportname}".Length).Insert(replaceIndex, reportName);
                    result = result.Remove(replaceIndex, "{reportname}".Length).Insert(replaceIndex, reportName);
                    replaceFlag++;
                }

                replaceIndex = lowerResult.IndexOf("{type}", StringComparison.Ordinal);
                if (replaceIndex != -1)
                {
                    lowerResult = lowerResult.Remove(replaceIndex, "{type}".Length).Insert(replaceIndex, fileType.ToString());
                    result = result.Remove(replaceIndex, "{type}".Length).Insert(replaceIndex, fileType.ToString());
                    replaceFlag++;
                }

                replaceIndex = lowerResult.IndexOf("{date:", StringComparison.Ordinal);
                if (replaceIndex != -1)
                {
                    // When no closing brace follows, the partly expanded name is returned at once
                    // and skips the invalid-character pass below.
                    var endDateIndex = lowerResult.IndexOf("}", replaceIndex + 1);
                    if (endDateIndex == -1)
                        return result;

                    // The offset 6 is the length of "{date:"; the format comes from the
                    // original-case string because specifiers such as MM and mm differ.
                    var dateFormat = result.Substring(replaceIndex + 6, endDateIndex - replaceIndex - 6);
                    // An invalid format makes ToString throw; the caller's export try block
                    // catches that, and the action fails.
                    lowerResult = lowerResult.Remove(replaceIndex, endDateIndex - replaceIndex + 1).Insert(replaceIndex, currentDate.ToString(dateFormat));
                    result = result.Remove(replaceIndex, endDateIndex - replaceIndex + 1).Insert(replaceIndex, currentDate.ToString(dateFormat));
                    replaceFlag++;
                }
            }

            // Strips characters the platform forbids in file names; on Windows a date format such
            // as HH:mm loses its colon, so 14:05 becomes 1405.
            if (result.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                foreach (var c in Path.GetInvalidFileNameChars())
                {
                    if (result.Contains(c.ToString()))
                        result = result.Replace(c.ToString(), "");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when there is nothing to set, so actions without parameters pass straight
        /// through.
        /// </summary>
        private bool SetParameters()
        {
            if (this.currentAction == null) return true;
            if (this.currentAction.Parameters == null || this.currentAction.Parameters.Count == 0) return true;

            this.log.Add(">>Set Report Parameters");
            try
            {
                // Uses the compiled instance when one exists. A name matching a public field of
                // its runtime type is set by reflection; any other name goes through the report's
                // indexer.
                var report = this.report.CompiledReport ?? this.report;
                foreach (var par in this.currentAction.Parameters)
                {
                    var fieldInfo = report.GetType().GetField(par.Name);
                    if (fieldInfo != null)
                    {
                        // SetValue throws when the value's type does not fit the field; the catch
                        // below turns that into a failed action.
                        fieldInfo.SetValue(report, par.Value);
                    }
                    else
                    {
                        report[par.Name] = par.Value;
                    }
                }
            }
            catch (Exception e)
            {
                this.log.Add(">Error - " + e.Message);
                return false;
            }

            this.log.Add(">>Success");
            this.log.AddEmpty();
            return true;
        }

        /// <summary>
        /// An explicit export format decides the extension first; the file type is used only when
        /// the format matches no case, for example None. If neither matches, the name gets no
        /// extension. ExcelXml and Xml both give .xml.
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

                case StiExportFormat.Html:
                case StiExportFormat.Html5:
                    return ".html";

                case StiExportFormat.Mht:
                    return ".mht";

                case StiExportFormat.Rtf:
                    return ".rtf";

                case StiExportFormat.Word2007:
                    return ".docx";

                case StiExportFormat.Odt:
                    return ".odt";

                case StiExportFormat.Excel:
                    return ".xls";

                case StiExportFormat.ExcelXml:
                    return ".xml";

                case StiExportFormat.Excel2007:
                    return ".xlsx";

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

            switch (fileType)
            {
                case StiFileType.ReportSnapshot:
                    return ".mdc";

                case StiFileType.Pdf:
                    return ".pdf";

                case StiFileType.Xps:
                    return ".xps";

                case StiFileType.PowerPoint:
                    return ".pptx";

                case StiFileType.Html:
                    return ".html";

                case StiFileType.Text:
                    return ".txt";

                case StiFileType.RichText:
                    return ".rtf";

                case StiFileType.Word:
                    return ".docx";

                case StiFileType.OpenDocumentWriter:
                    return ".odt";

                case StiFileType.Excel:
                    return ".xls";

                case StiFileType.OpenDocumentCalc:
                    return ".ods";

                // Image gives .png, in step with GetActualExportFormat, which exports this type as
                // ImagePng.
                case StiFileType.Image:
                    return ".png";

                case StiFileType.Csv:
                    return ".csv";

                case StiFileType.Dbf:
                    return ".dbf";

                case StiFileType.Dif:
                    return ".dif";

                case StiFileType.Sylk:
                    return ".slk";

            }
            return string.Empty;
        }

        /// <summary>
        /// Any format other than None is used as given; otherwise the file type is mapped, and an
        /// unmapped type falls back to Document.
        /// </summary>
        private StiExportFormat GetActualExportFormat(StiExportFormat format, StiFileType fileType)
        {
            if (format != StiExportFormat.None) return format;

            switch (fileType)
            {
                case StiFileType.ReportSnapshot:
                    return StiExportFormat.Document;

                case StiFileType.Pdf:
                    return StiExportFormat.Pdf;

                case StiFileType.Xps:
                    return StiExportFormat.Xps;

                case StiFileType.PowerPoint:
                    return StiExportFormat.Ppt2007;

                case StiFileType.Html:
                    return StiExportFormat.Html;

                case StiFileType.Text:
                    return StiExportFormat.Text;

                case StiFileType.RichText:
                    return StiExportFormat.Rtf;

                case StiFileType.Word:
                    return StiExportFormat.Word2007;

                case StiFileType.OpenDocumentWriter:
                    return StiExportFormat.Odt;

                case StiFileType.Excel:
                    return StiExportFormat.Excel;

                case StiFileType.OpenDocumentCalc:
                    return StiExportFormat.Ods;

                case StiFileType.Image:
                    return StiExportFormat.ImagePng;

                case StiFileType.Csv:
                    return StiExportFormat.Csv;

                case StiFileType.Dbf:
                    return StiExportFormat.Dbf;

                case StiFileType.Sylk:
                    return StiExportFormat.Sylk;

                case StiFileType.Dif:
                    return StiExportFormat.Dif;
            }
            return StiExportFormat.Document;
        }
        #endregion
    }
}
