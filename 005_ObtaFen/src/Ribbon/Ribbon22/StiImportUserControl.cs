/*
 * Builds a list of report import formats and, when one is clicked, loads a file of that format
 * into the report designer. Fill runs once on Loaded and adds an entry for each import hook set in
 * StiOptions.Designer.MainMenu, plus two entries that are always present. The mouse-up handler
 * checks that the pointer is still over the selected entry, then routes on the entry's Tag to a
 * Process method. Most Process methods open a file dialog, pass the file bytes to the matching
 * hook, and hand the result to ShowReport, which replaces the designer's report. Each successful
 * import also closes the ribbon application menu.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Data;
using System.IO;
using Stimulsoft.Base.Wpf.SaveLoad;


#endregion

namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiImportUserControl.xaml
    /// </summary>
    public partial class StiImportUserControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Parent open-files control; it supplies the designer control and the ribbon application
        /// button that is unchecked after an import or link.
        /// </summary>
        private StiRibbon22OpenUserControl openFilesControl;
        /// <summary>
        /// Designer taken from the parent ribbon menu at construction; ShowReport writes imported
        /// reports into it.
        /// </summary>
        private StiDesignerControl designerControl;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Expects openFilesControl and its NativateRibbonMenu to be non-null, since the designer
        /// control is read from them here.
        /// </summary>
        public StiImportUserControl(StiRibbon22OpenUserControl openFilesControl)
        {
            InitializeComponent();
            this.openFilesControl = openFilesControl;
            this.designerControl = openFilesControl.NativateRibbonMenu.DesignerControl;

            this.Localize();
            // The list is filled on Loaded rather than here, and the handler removes itself so
            // items are added only once.
            this.Loaded += This_Loaded;
        }

        #endregion

        #region Methods

        public void Localize()
        {
        }

        private void Fill()
        {
            Ribbon22ImportListBoxItem item = null;

            #pragma warning disable 0618

            // Each optional entry is added only when its hook delegate is set, so a missing hook
            // hides the format from the list. The Process methods repeat the same null check
            // before calling the hook.
            if (StiOptions.Designer.MainMenu.ImportActiveReports != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Active Reports";
                item.Tag = StiRibbon22ImportType.ActiveReports;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportComponentOneReports != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Component One Reports";
                item.Tag = StiRibbon22ImportType.ComponentOneReports;
                this.listBoxImports.Items.Add(item);
            }

            // This entry and the next are added without a hook check; their Process methods only
            // open an external address and import nothing.
            item = new Ribbon22ImportListBoxItem();
            item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
            item.Text = "Crystal Reports";
            item.Tag = StiRibbon22ImportType.CrystalReports;
            this.listBoxImports.Items.Add(item);

            item = new Ribbon22ImportListBoxItem();
            item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
            item.Text = "DevExpress XtraReports";
            item.Tag = StiRibbon22ImportType.DevExpressXtraReports;
            this.listBoxImports.Items.Add(item);

            if (StiOptions.Designer.MainMenu.ImportFastReports != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Fast Reports";
                item.Tag = StiRibbon22ImportType.FastReports;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Microsoft Reporting Services";
                item.Tag = StiRibbon22ImportType.MicrosoftReportingServices;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportReportSharpShooter != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Report Sharp Shooter";
                item.Tag = StiRibbon22ImportType.ReportSharpShooter;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportRtf != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Rich Text (RTF)";
                item.Tag = StiRibbon22ImportType.RichTextRTF;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportTelerikReports != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Telerik Reporting";
                item.Tag = StiRibbon22ImportType.TelerikReporting;
                this.listBoxImports.Items.Add(item);
            }

            if (StiOptions.Designer.MainMenu.ImportVisualFoxPro != null)
            {
                item = new Ribbon22ImportListBoxItem();
                item.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Import());
                item.Text = "Visual FoxPro";
                item.Tag = StiRibbon22ImportType.VisualFoxPro;
                this.listBoxImports.Items.Add(item);
            }

            #pragma warning restore 0618
        }

        /// <summary>
        /// Applies an import result. A null result does nothing. A non-null Report replaces the
        /// designer's current report. Otherwise any errors are shown in a message box. A result
        /// with no report and an empty or null error list is dropped without any message.
        /// </summary>
        private void ShowReport(StiImportResult importResult)
        {
            if (importResult == null) return;
             
            if (importResult.Report != null)
            {
                designerControl.Report = importResult.Report;
            }
            else
            {
                if (importResult.Errors != null && importResult.Errors.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(importResult.Errors.ToString(), "Errors", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Removing the handler first keeps a later Loaded event, such as after the control is
        /// re-added to the visual tree, from adding the entries to the list a second time.
        /// </summary>
        void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            Fill();
        }

        /// <summary>
        /// Acts on mouse-up rather than on selection change, so clicking an entry that is already
        /// selected still starts its import. Entries whose Tag is not an import type are ignored.
        /// </summary>
        private void ListBoxImports_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxImports.SelectedItem as Ribbon22ImportListBoxItem;
            if (item == null || !(item.Tag is StiRibbon22ImportType)) return;

            // Hit test in the item's own coordinates. For an item 200 wide and 30 high, a release
            // at (210, 10) falls outside the rectangle and nothing runs; a release at (50, 10)
            // runs the import.
            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)))
            {
                // Each enum value maps to exactly one Process method; a value with no case here
                // does nothing.
                switch ((StiRibbon22ImportType)item.Tag)
                {
                    case StiRibbon22ImportType.ActiveReports:
                        this.ProcessActiveReports();
                        break;

                    case StiRibbon22ImportType.ComponentOneReports:
                        this.ProcessComponentOne();
                        break;

                    case StiRibbon22ImportType.CrystalReports:
                        this.ProcessCrystalReports();
                        break;

                    case StiRibbon22ImportType.DevExpressXtraReports:
                        this.ProcessDevExpress();
                        break;

                    case StiRibbon22ImportType.FastReports:
                        this.ProcessFastReport();
                        break;

                    case StiRibbon22ImportType.MicrosoftReportingServices:
                        this.ProcessMicrosoftReportingServices();
                        break;

                    case StiRibbon22ImportType.ReportSharpShooter:
                        this.ProcessReportSharpShooter();
                        break;

                    case StiRibbon22ImportType.RichTextRTF:
                        this.ProcessRichTextRTF();
                        break;

                    case StiRibbon22ImportType.TelerikReporting:
                        this.ProcessTelerikReporting();
                        break;

                    case StiRibbon22ImportType.VisualFoxPro:
                        this.ProcessVisualFoxPro();
                        break;
                }
            }
        }

        #pragma warning disable 0618

        /// <summary>
        /// Shared import pattern: the hook must be set, TestReportSave must return false, and the
        /// user must confirm a file in the dialog. The whole file is then read into memory and
        /// passed to the hook.
        /// </summary>
        private void ProcessActiveReports()
        {
            if (StiOptions.Designer.MainMenu.ImportActiveReports == null)
                return;

            // The dialog opens only when TestReportSave returns false; when it returns true the
            // method ends without any prompt.
            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    // The filter limits the dialog to .rpx files.
                    openFileDialog.Filter = "ActiveReports file (*.rpx)|*.rpx";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportActiveReports(reportFile);
                            ShowReport(importResult);
                            // The menu is closed only after the hook and ShowReport return without
                            // throwing. On an exception the menu stays open.
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            // Read or import failures are shown through the WPF provider, owned by
                            // the designer's root window; the other Process methods use
                            // StiExceptionProvider.Show without an owner.
                            StiWpfExceptionProvider.Show(e, this.designerControl.Parameters.GetRootWindow());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ProcessActiveReports, for .xml files.
        /// </summary>
        private void ProcessComponentOne()
        {
            if (StiOptions.Designer.MainMenu.ImportComponentOneReports == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "ComponentOne Reports file (*.xml)|*.xml";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportComponentOneReports(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the menu first and then starts an external address through StiProcess; no file is
        /// read and the designer report is not changed.
        /// </summary>
        private void ProcessCrystalReports()
        {
            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            Stimulsoft.Base.StiProcess.Start("https://importtools.example/Import.CrystalReports");
        }

        /// <summary>
        /// Same as ProcessCrystalReports, starting a different address.
        /// </summary>
        private void ProcessDevExpress()
        {
            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            Stimulsoft.Base.StiProcess.Start("https://importtools.example/Import.XtraReports");
        }

        /// <summary>
        /// Same flow as ProcessComponentOne, for .frx files passed to the ImportFastReports hook.
        /// </summary>
        private void ProcessFastReport()
        {
            if (StiOptions.Designer.MainMenu.ImportFastReports == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "FastReport.Net file (*.frx)|*.frx";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportFastReports(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow, for .rdl files passed to the ImportMicrosoftReportingServices hook.
        /// </summary>
        private void ProcessMicrosoftReportingServices()
        {
            if (StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "Microsoft Reporting Services file (*.rdl)|*.rdl";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow, for .rst files passed to the ImportReportSharpShooter hook.
        /// </summary>
        private void ProcessReportSharpShooter()
        {
            if (StiOptions.Designer.MainMenu.ImportReportSharpShooter == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "Report Sharp Shooter file (*.rst)|*.rst";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportReportSharpShooter(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow, for .rtf files passed to the ImportRtf hook.
        /// </summary>
        private void ProcessRichTextRTF()
        {
            if (StiOptions.Designer.MainMenu.ImportRtf == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "Rich Text Format (*.rtf)|*.rtf";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportRtf(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow, for .trdx files passed to the ImportTelerikReports hook.
        /// </summary>
        private void ProcessTelerikReporting()
        {
            if (StiOptions.Designer.MainMenu.ImportTelerikReports == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "Telerik Reports file (*.trdx)|*.trdx";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportTelerikReports(reportFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow, but this hook takes two byte arrays: the chosen .frx file and a companion
        /// file found beside it.
        /// </summary>
        private void ProcessVisualFoxPro()
        {
            if (StiOptions.Designer.MainMenu.ImportVisualFoxPro == null)
                return;

            if (!this.designerControl.TestReportSave())
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openFileDialog.Filter = "Visual FoxPro file (*.frx)|*.frx";
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            byte[] reportFile = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                            // The companion path is the chosen path with its extension replaced,
                            // so report.frx becomes report.frt in the same folder. If that file
                            // does not exist, ReadAllBytes throws and the catch below shows the
                            // error, so nothing is imported.
                            string memoPath = System.IO.Path.ChangeExtension(openFileDialog.FileName, "frt");
                            byte[] memoFile = System.IO.File.ReadAllBytes(memoPath);
                            var importResult = StiOptions.Designer.MainMenu.ImportVisualFoxPro(reportFile, memoFile);
                            ShowReport(importResult);
                            this.openFilesControl.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
                        }
                        catch (Exception e)
                        {
                            Stimulsoft.Base.StiExceptionProvider.Show(e);
                        }
                    }
                }
            }
        }

        #pragma warning restore 0618

        #endregion
    }
}
