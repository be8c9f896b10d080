/*
 * Saves the viewer's current report document to a file the user picks through Avalonia's storage
 * provider. The last three letters of the chosen name select a save service, and "mdx" first asks
 * for a password. SaveAsync opens the target stream and shows an indeterminate progress control.
 * It then runs the service's Save on a BackgroundWorker and polls until the worker is done. Fields
 * carry state between the UI thread and the worker: OnSaving sets isStoped when the user breaks
 * the progress, so the partial file is deleted, and Worker_DoWork sets saveFailed on errors, which
 * skips the optional e-mail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Export;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.Platform.Storage;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public sealed class StiSaveDialog
    {
        private StiViewerControl viewerControl;
        private StiDocumentSLService service;
        private StiProgressControl progressControl;
        private IStorageFile file;
        private Stream fileStream;
        private string fileName;
        private bool sendEMail;
        /// <summary>
        /// Set on the worker thread by OnSaving and read on the UI thread only after the worker has
        /// stopped, to decide whether to delete the written file.
        /// </summary>
        private bool isStoped = false;
        /// <summary>
        /// Set by Worker_DoWork for any exception other than StopProgressException; blocks the
        /// e-mail step.
        /// </summary>
        private bool saveFailed = false;

        public async System.Threading.Tasks.Task SaveAsync()
        {
            var app = Application.Current;
            var lifetime = app?.ApplicationLifetime;
            // Without a desktop lifetime and main window there is no parent for the pickers, so
            // the call does nothing.
            if (lifetime is IClassicDesktopStyleApplicationLifetime desktop && desktop.MainWindow != null)
            {
                // Both flags are reset because one instance may run several saves.
                this.isStoped = false;
                this.saveFailed = false;

                if (viewerControl.CurrentReport != null)
                {
                    viewerControl.CloseEditor();

                    // A true result from the global saving hook skips the built-in save entirely.
                    if (!StiOptions.Engine.GlobalEvents.InvokeSavingDocumentInViewer(viewerControl.CurrentReport))
                    {
                        // Get filename, extension and full path with file name
                        var options = new FilePickerSaveOptions
                        {
                            Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save")),
                            SuggestedFileName = "Report",
                            DefaultExtension = ".mdc",
                            FileTypeChoices = new List<FilePickerFileType>
                            {
                                new FilePickerFileType(StiLocalization.Get("FileFilters", "DocumentFiles").Replace("|*.mdc", ""))
                                {
                                    // Each localized filter string has its "|*.ext" suffix removed
                                    // so only the label is shown, and the pattern is given
                                    // separately.
                                    Patterns = new[] { "*.mdc" }
                                },

                                new FilePickerFileType(StiLocalization.Get("FileFilters", "EncryptedDocumentFiles").Replace("|*.mdx", ""))
                                {
                                    Patterns = new[] { "*.mdx" }
                                },

                                new FilePickerFileType(StiLocalization.Get("FileFilters", "PackedDocumentFiles").Replace("|*.mdz", ""))
                                {
                                    Patterns = new[] { "*.mdz" }
                                }
                            },
                            ShowOverwritePrompt = true
                        };

                        file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(options);

                        if (file == null)
                            return;

                        fileName = file.Name;
                        if (string.IsNullOrEmpty(fileName)) return;

                        // Takes the last three characters in lower case, so "Report.MDX" becomes
                        // "mdx" and picks the encrypted service. Any extension other than the
                        // three handled below returns without writing.
                        string ext = fileName.Substring(fileName.Length - 3, 3).ToLowerInvariant();

                        switch (ext)
                        {
                            case "mdc":
                                service = new StiXmlDocumentSLService();
                                break;

                            case "mdz":
                                service = new CydeRoedDocumentSLService();
                                break;

                            case "mdx":
                                // A cancelled or empty password aborts the save before any stream
                                // is opened.
                                string password = await new StiSavePasswordWindow().ShowDialog<string>(desktop.MainWindow);

                                if (string.IsNullOrEmpty(password))
                                    return;

                                service = new StiEncryptedDocumentSLService { Key = password };
                                break;

                            default:
                                return;
                        }

                        // For multi-page services, "001" is inserted before the first dot:
                        // "Report.mdc" becomes "Report001.mdc", and "a.b.mdc" becomes
                        // "a001.b.mdc". The picked file itself is unchanged; this name is only
                        // used later as the e-mail fallback path.
                        if (service.MultiplePages)
                        {
                            string containingsExt = "";
                            int index = fileName.IndexOf('.');
                            if (index >= 0)
                            {
                                containingsExt = fileName.Substring(index, fileName.Length - index);
                                fileName = fileName.Substring(0, index);
                            }

                            fileName += "001";
                            fileName += containingsExt;
                        }

                        progressControl = new StiProgressControl
                        {
                            VerticalAlignment = VerticalAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Center
                        };
                        progressControl.progressBarInformation.IsIndeterminate = true;
#pragma warning disable CS0618 // Type or member is obsolete
                        // Clearing first leaves this progress control as the only child.
                        viewerControl.progressContainer.Children.Clear();
                        viewerControl.progressContainer.Children.Add(progressControl);
#pragma warning restore CS0618 // Type or member is obsolete

                        // The stream is opened on the UI thread before the worker starts, because
                        // Worker_DoWork writes into this shared field.
                        fileStream = await file.OpenWriteAsync();

                        // Attached before the worker runs so that the service's Saving events can
                        // reach OnSaving and cancel it midway.
                        service.Saving += OnSaving;

                        using (var worker = new BackgroundWorker())
                        {
                            worker.WorkerSupportsCancellation = true;
                            worker.DoWork += Worker_DoWork;

                            worker.RunWorkerAsync();

                            progressControl.ProgressText = StiLocalization.Get("Report", "SavingReport");

                            // Polling with Task.Delay keeps the UI thread free to repaint and
                            // accept the break request while the worker saves.
                            while (worker.IsBusy)
                            {
                                await System.Threading.Tasks.Task.Delay(50);
                            }

                            service.Saving -= OnSaving;

                            // The stream is closed before a possible delete, so the cancelled
                            // partial file is no longer held open.
                            fileStream.Flush();
                            fileStream.Close();

                            if (isStoped)
                            {
                                await file.DeleteAsync();
                            }

                            progressControl.progressBarInformation.IsIndeterminate = false;
#pragma warning disable CS0618 // Type or member is obsolete
                            viewerControl.progressContainer.Children.Clear();
#pragma warning restore CS0618 // Type or member is obsolete

                            // The subject is the report alias when it is non-blank, otherwise the
                            // report name. The attachment path is the local path, or else
                            // fileName.
                            if (sendEMail && !saveFailed)
                            {
                                MAPI.SendEMail((viewerControl.CurrentReport.ReportAlias != null && viewerControl.CurrentReport.ReportAlias.Trim().Length > 0)
                                        ? viewerControl.CurrentReport.ReportAlias
                                        : viewerControl.CurrentReport.ReportName, 
                                    viewerControl.CurrentReport.ReportDescription,
                                    file.TryGetLocalPath() ?? fileName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each of the nine characters / \ : * ? " &lt; &gt; | with an underscore, so
        /// "a/b:c" becomes "a_b_c". Other characters pass through unchanged.
        /// </summary>
        private string CorrectFileName(string str)
        {
            string incorrect = "/\\:*?\"<>|";
            char[] strChars = str.ToCharArray();
            for (int index = 0; index < strChars.Length; index++)
            {
                if (incorrect.IndexOf(strChars[index]) != -1)
                {
                    strChars[index] = '_';
                }
            }
            return new string(strChars);
        }

        /// <summary>
        /// Runs on the worker thread. StopProgressException is the cancel signal from OnSaving and
        /// is swallowed, leaving saveFailed false. Other errors are logged and set saveFailed, and
        /// they are rethrown unless StiOptions.Engine.HideExceptions is set.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                service?.Save(viewerControl.CurrentReport, fileStream);
            }
            catch (StopProgressException)
            {
            }
            catch (Exception ex)
            {
                saveFailed = true;
                StiLogService.Write(viewerControl.GetType(), "Save document...ERROR");
                StiLogService.Write(viewerControl.GetType(), ex);

                if (!StiOptions.Engine.HideExceptions) throw;
            }
        }

        /// <summary>
        /// Raised by the service while it saves. Throwing here unwinds the service's Save, and
        /// Worker_DoWork catches it as a cancel.
        /// </summary>
        private void OnSaving(object sender, EventArgs e)
        {
            if (this.progressControl == null) return;

            if (progressControl.IsBreaked)
            {
                // The break flag is cleared so the same progress control does not stop the next
                // check again.
                this.progressControl.IsBreaked = false;
                isStoped = true;
                throw new StopProgressException();
            }
        }

        /// <summary>
        /// Drops the service and file references. The stream and the progress control are left as
        /// they are.
        /// </summary>
        public void Clear()
        {
            this.service = null;
            this.file = null;
        }

        /// <summary>
        /// The viewer control is required: SaveAsync and Worker_DoWork both dereference it.
        /// sendEMail decides whether a successful save is followed by sending the file by e-mail.
        /// </summary>
        public StiSaveDialog(StiViewerControl viewerControl, bool sendEMail)
        {
            this.viewerControl = viewerControl;
            this.sendEMail = sendEMail;
        }
    }
}
