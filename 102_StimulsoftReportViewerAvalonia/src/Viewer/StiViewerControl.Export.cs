/*
 * Exports a StiReport to a file the user chooses, with one static async method per format family:
 * XPS, PowerPoint, HTML/MHT/HTML5, Excel, ODS and RTF. Each method returns early on a null report
 * and needs a classic desktop lifetime for its main window. It then shows a format-specific setup
 * dialog modally, reads the settings back, asks for a target file through the Avalonia storage
 * provider, writes the export into that file's stream, and can launch the saved file. Cancelling
 * either the dialog or the file picker ends the method without writing anything, and no state is
 * shared between calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl
    {
        /// <summary>
        /// Exports to XPS by presetting the setup window to the Xps format; the dialog's settings
        /// are cast to StiXpsExportSettings before writing, and that cast throws
        /// InvalidCastException if the dialog returns any other settings type.
        /// </summary>
        public static async Task ExportXpsAsync(StiReport report)
        {
            // A null report yields a completed task with no UI, so callers cannot tell it apart
            // from an export the user cancelled.
            if (report == null)
                return;

            try
            {
                // Only a classic desktop lifetime exposes MainWindow, which both the modal dialog
                // and the storage provider need; under any other lifetime, or with no current
                // application, the method completes and does nothing.
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    // The service is created up front because it supplies ExportNameInMenu for the
                    // picker title and later performs the write.
                    var xpsExportService = new StiXpsExportService();

                    var dialog = new StiXpsExportSetupWindow
                    {
                        ExportFormat = StiExportFormat.Xps
                    };

                    // ShowDialog resolves to null when the window closes without a result, so the
                    // check below treats both false and null as a cancel.
                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // The settings object from the dialog is changed in place: copying
                    // report.CurrentPrintPage into the page range lets a current-page selection
                    // resolve to that page when the export runs.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The picker title comes from StiHint.CreateHint, and the filter title and
                    // patterns come from the dialog, while the extension suggested for "Report" is
                    // fixed to .xps.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(xpsExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".xps",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    // SaveFilePickerAsync resolves to null when the user dismisses the picker,
                    // which ends the export before any file is created or opened.
                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    // The stream is flushed inside the using block and disposed before the
                    // open-after-export step, so the file is fully written and closed by the time
                    // another program opens it.
                    using (var stream = await file.OpenWriteAsync())
                    {
                        // ExportXps is called synchronously, so between the awaited open and the
                        // awaited flush the method does not yield while the document is written.
                        xpsExportService.ExportXps(report, stream, (StiXpsExportSettings)exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        // TryGetLocalPath returns null for a storage item that has no local file
                        // system path, and that value is passed to StiProcessHelper.Start as it
                        // is.
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                // A failure from the dialog, picker, stream or export service reaches the awaiting
                // caller with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// PowerPoint 2007 export follows the same flow as XPS, except that the setup window gets
        /// no format preset and its settings go to ExportPowerPoint without a cast.
        /// </summary>
        public static async Task ExportPpt2007Async(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var powerPointExportService = new StiPowerPointExportService();

                    var dialog = new StiPptExportSetupWindow();

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // The current page is set after the dialog closes and before the picker opens,
                    // so the settings are final once the stream is written.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The suggested extension is fixed to .pptx, while the filter title and
                    // patterns still come from the dialog.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(powerPointExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".pptx",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    // A null result from the picker means the user cancelled, and nothing is
                    // written.
                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // The export service writes directly into the picker's stream, so no
                        // temporary file is involved.
                        powerPointExportService.ExportPowerPoint(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        // Launching the file happens only after the using block has closed the
                        // stream.
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One setup window serves three formats; it opens preset to Html, but the user can switch
        /// format, so the title, extension, filter and writing service are all read back from the
        /// dialog instead of coming from one fixed service.
        /// </summary>
        public static async Task ExportHtmlAsync(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var dialog = new StiHtmlSetupWindow
                    {
                        ExportFormat = StiExportFormat.Html
                    };

                    // Both false and null results count as a cancel, so closing the window by its
                    // frame stops the export.
                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // For example, if the user switches to Mht in the dialog, GetExportNameInMenu
                    // and GetDefaultExtension report that format, so the picker title and
                    // suggested name match what will be written.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(dialog.GetExportNameInMenu()),
                        SuggestedFileName = "Report",
                        DefaultExtension = dialog.GetDefaultExtension(),
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // The format is read from the dialog again at write time, and each case
                        // builds its own service; a format outside these three cases writes
                        // nothing to the stream before the flush.
                        switch (dialog.GetExportFormat())
                        {
                            case StiExportFormat.Mht:
                                {
                                    var mhtExportService = new StiMhtExportService();
                                    mhtExportService.ExportMht(report, stream, exportSettings);
                                    break;
                                }

                            case StiExportFormat.Html:
                                {
                                    var htmlExportService = new StiHtmlExportService();
                                    htmlExportService.ExportHtml(report, stream, exportSettings);
                                    break;
                                }

                            // Html5 output goes through StiHtml5ExportService.ExportHtml with the
                            // settings passed uncast, unlike ExportHtml5Async, which casts them.
                            case StiExportFormat.Html5:
                                {
                                    var html5ExportService = new StiHtml5ExportService();
                                    html5ExportService.ExportHtml(report, stream, exportSettings);
                                    break;
                                }
                        }

                        // The flush runs whichever case was taken, before the using block disposes
                        // the stream.
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Html5 export opens the shared HTML setup window preset to Html5; the service, picker
        /// title and .zip extension stay fixed regardless of any format chosen inside the dialog,
        /// and the settings are cast to StiHtml5ExportSettings, which throws if another type comes
        /// back.
        /// </summary>
        public static async Task ExportHtml5Async(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var html5ExportService = new StiHtml5ExportService();

                    var dialog = new StiHtmlSetupWindow
                    {
                        ExportFormat = StiExportFormat.Html5
                    };

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // The current page is copied into the returned settings before they are cast
                    // and used for writing.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The suggested name gets a .zip extension, while the filter title and
                    // patterns still come from the dialog.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(html5ExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".zip",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // The cast happens here, after the file has already been created by
                        // OpenWriteAsync, so an incompatible settings type fails once the target
                        // file exists.
                        html5ExportService.ExportHtml(report, stream, (StiHtml5ExportSettings)exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// MHT export reuses the HTML setup window preset to Mht, but writes through its own
        /// StiMhtExportService whatever the dialog reports.
        /// </summary>
        public static async Task ExportMhtAsync(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var mhtExportService = new StiMhtExportService();

                    var dialog = new StiHtmlSetupWindow
                    {
                        ExportFormat = StiExportFormat.Mht
                    };

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // As in the other exporters, the page range gets the report's current print
                    // page after the dialog is accepted.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(mhtExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".mht",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                // Unlike the other exporters, the filter patterns are a fixed list
                                // holding only "*.mht" rather than the dialog's patterns; the
                                // filter title still comes from the dialog.
                                Patterns = new List<string>{"*.mht"},
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // The settings go to ExportMht uncast, as they come from the dialog.
                        mhtExportService.ExportMht(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Excel export lets the setup window pick both the settings and the concrete export
        /// service, so a single method covers all the Excel flavours the dialog offers.
        /// </summary>
        public static async Task ExportExcelAsync(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var dialog = new StiExcelSetupWindow();

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The service comes from the dialog, so its ExportNameInMenu names the flavour
                    // the user selected, and it decides which switch case writes the file below.
                    var excelExportService = dialog.GetExportService();
                    // DefaultExtension takes the first of the dialog's filter patterns and is null
                    // when the dialog returns no patterns.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(excelExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = dialog.GetFilterPatterns().FirstOrDefault(),
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // Cases are tested top to bottom, and the first type that matches wins, so
                        // a service deriving from a later case's type is handled by the earlier
                        // case; a service matching none of them writes nothing before the flush.
                        switch (excelExportService)
                        {
                            // Each case calls ExportExcel on the typed variable, so the overload
                            // resolved depends on the case that matched.
                            case StiExcel2007ExportService xlsxExportService:
                                {
                                    xlsxExportService.ExportExcel(report, stream, exportSettings);
                                    break;
                                }

                            case StiExcelXmlExportService xlsXmlExportService:
                                {
                                    xlsXmlExportService.ExportExcel(report, stream, exportSettings);
                                    break;
                                }

                            case StiExcelExportService xlsExportService:
                                {
                                    xlsExportService.ExportExcel(report, stream, exportSettings);
                                    break;
                                }
                        }
                        // The flush follows the switch, so it runs whether or not a case wrote
                        // anything.
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        // The path handed to StiProcessHelper.Start is null when the chosen
                        // storage item has no local path.
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ODS export uses a dedicated setup window and a fixed StiOdsExportService, whose
        /// ExportNameInMenu titles the picker and which writes the file.
        /// </summary>
        public static async Task ExportOdsAsync(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var odsExportService = new StiOdsExportService();

                    var dialog = new StiOdsExportSetupWindow();

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // The settings returned by the dialog get the report's current print page
                    // before the picker is shown.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The suggested extension is fixed to .ods, while the filter title and
                    // patterns come from the dialog.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(odsExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".ods",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // ExportOds receives the dialog's settings as they are, without a cast.
                        odsExportService.ExportOds(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// RTF export uses a dedicated setup window and a fixed StiRtfExportService, following the
        /// same dialog, picker, write and launch order as the other exporters.
        /// </summary>
        public static async Task ExportRtfAsync(StiReport report)
        {
            if (report == null)
                return;

            try
            {
                if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
                {
                    var rtfExportService = new StiRtfExportService();

                    var dialog = new StiRtfExportSetupWindow();

                    var dialogResult = await dialog.ShowDialog<bool?>(desktop.MainWindow);
                    if (dialogResult != true)
                        return;

                    var exportSettings = dialog.GetExportSettings();
                    // The current page is copied into the dialog's settings after acceptance, so a
                    // current-page range refers to the report's CurrentPrintPage.
                    exportSettings.PageRange.CurrentPage = report.CurrentPrintPage;

                    // The suggested extension is fixed to .rtf, while the filter title and
                    // patterns come from the dialog.
                    var saveOptions = new FilePickerSaveOptions
                    {
                        Title = StiHint.CreateHint(rtfExportService.ExportNameInMenu),
                        SuggestedFileName = "Report",
                        DefaultExtension = ".rtf",
                        FileTypeChoices = new List<FilePickerFileType>
                        {
                            new(dialog.GetFilterTitle())
                            {
                                Patterns = dialog.GetFilterPatterns(),
                                MimeTypes = new[] { "text/*" }
                            }
                        },
                        ShowOverwritePrompt = true
                    };

                    var file = await desktop.MainWindow.StorageProvider.SaveFilePickerAsync(saveOptions);
                    if (file == null)
                        return;

                    using (var stream = await file.OpenWriteAsync())
                    {
                        // ExportRtf writes synchronously into the stream opened from the picked
                        // file, and the stream is then flushed and disposed.
                        rtfExportService.ExportRtf(report, stream, exportSettings);
                        await stream.FlushAsync();
                    }

                    if (dialog.OpenAfterExport)
                    {
                        // Opening happens only when the dialog's OpenAfterExport flag is set, and
                        // only after the written file has been closed.
                        StiProcessHelper.Start(file.TryGetLocalPath());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
