/*
 * Builds the list of report-import choices shown in the designer's Open/Import ribbon page and
 * runs the matching import when the user releases the mouse over a list entry. The list is filled
 * once, on the first Loaded event, and each entry carries a StiRibbon22ImportType value in its
 * Tag. The mouse-up handler reads that Tag and dispatches to one Process method. Most Process
 * methods follow the same pattern: check that an import delegate in StiOptions.Designer.MainMenu
 * is set, pass the TestReportSave gate, pick a file, read its bytes, call the delegate and hand
 * the result to ShowReport. The designer control is shared by all of them, both as the target of
 * the imported report and as the source of the application button they uncheck.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
	#region StiOpenImportUserControl
	[DesignTimeVisible(false)]
	public partial class StiOpenImportUserControl : System.Windows.Controls.UserControl
    {
		#region Class Fields
		/// <summary>
		/// Parent menu control passed to the constructor; the Process methods use it to reach
		/// DesignerControl.ribbonApplicationButton2010 after an import.
		/// </summary>
		private StiMenuItem2013OpenFilesUserControl openFilesControl;
		/// <summary>
		/// Taken from openFilesControl.DesignerControl once, in the constructor. Imported reports
		/// are assigned to it, and its TestReportSave result decides whether a file dialog opens.
		/// </summary>
		private StiWpfDesignerControl designerControl;
		#endregion

        #region Constructor
		/// <summary>
		/// openFilesControl must not be null, because its DesignerControl is read right away.
		/// InitializeComponent runs first so that listBoxImports exists before any later use.
		/// </summary>
		public StiOpenImportUserControl(StiMenuItem2013OpenFilesUserControl openFilesControl)
        {
            this.InitializeComponent();

			this.openFilesControl = openFilesControl;
			this.designerControl = openFilesControl.DesignerControl;

			this.Localize();
			// The list is not filled here. Filling waits for the first Loaded event; see
			// This_Loaded.
			this.Loaded += this.This_Loaded;
        }
        #endregion

		#region Methods
		public void Localize()
		{
		}
		#endregion

		#region Methods.Fill
		/// <summary>
		/// Adds one list entry per import option, in the order written here, which is also the
		/// display order. Most entries are added only when the matching import delegate in
		/// StiOptions.Designer.MainMenu is not null, so the list shows only options that can run.
		/// The Tag of each entry is the enum value that ListBoxImports_BeforeMouseUp switches on,
		/// so a new entry needs both a Tag here and a case there.
		/// </summary>
		private void Fill()
		{
			if (StiOptions.Designer.MainMenu.ImportActiveReports != null)
			{
				var item = new Ribbon22ImportListBoxItem
				{
					Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
					Text = "Active Reports",
					Tag = StiRibbon22ImportType.ActiveReports
				};
				this.listBoxImports.Items.Add(item);
			}
			
			if (StiOptions.Designer.MainMenu.ImportComponentOneReports != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Component One Reports",
                    Tag =  StiRibbon22ImportType.ComponentOneReports
                };
                this.listBoxImports.Items.Add(item);
            }

            {
                // Added without a check: its handler, ProcessCrystalReports, calls no import
                // delegate. It only starts an external process.
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon =  StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Crystal Reports",
                    Tag = StiRibbon22ImportType.CrystalReports
                };
                this.listBoxImports.Items.Add(item);
            }

            {
                // Added without a check: ProcessDevExpress starts an external process when
                // ImportXtraReports is null. Note that it tests ImportXtraReports, not a delegate
                // named for this entry.
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "DevExpress XtraReports",
                    Tag = StiRibbon22ImportType.DevExpressXtraReports
                };
                this.listBoxImports.Items.Add(item);
            }
            
			// Fill and ProcessFastReport test the same delegate. Clearing it after the list is
			// built still hides nothing, but a click then returns at once.
			if (StiOptions.Designer.MainMenu.ImportFastReports != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Fast Reports",
                    Tag = StiRibbon22ImportType.FastReports
                };
                this.listBoxImports.Items.Add(item);
            }

			if (StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Microsoft Reporting Services",
                    Tag = StiRibbon22ImportType.MicrosoftReportingServices
                };
                this.listBoxImports.Items.Add(item);
            }
            
			if (StiOptions.Designer.MainMenu.ImportReportSharpShooter != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Report Sharp Shooter",
                    Tag = StiRibbon22ImportType.ReportSharpShooter
                };
                this.listBoxImports.Items.Add(item);
            }

			if (StiOptions.Designer.MainMenu.ImportRtf != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Rich Text (RTF)",
                    Tag = StiRibbon22ImportType.RichTextRTF
                };
                this.listBoxImports.Items.Add(item);
            }
            
			if (StiOptions.Designer.MainMenu.ImportTelerikReports != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Telerik Reporting",
                    Tag = StiRibbon22ImportType.TelerikReporting
                };
                this.listBoxImports.Items.Add(item);
            }

			if (StiOptions.Designer.MainMenu.ImportVisualFoxPro != null)
            {
                var item = new Ribbon22ImportListBoxItem
                {
                    Icon = StiControlsWpfImages.Ribbon22.Import().ToImage(),
                    Text = "Visual FoxPro",
                    Tag = StiRibbon22ImportType.VisualFoxPro
                };
                this.listBoxImports.Items.Add(item);
            }
        }
		#endregion

		#region Methods.Show
		/// <summary>
		/// Applies an import result to the designer. A null result is ignored. A non-null Report
		/// replaces the designer's current report. Otherwise, any errors are shown in a message
		/// box.
		/// </summary>
		private void ShowReport(StiImportResult importResult)
		{
			if (importResult == null) return;

			if (importResult.Report != null)
			{
				// The imported report replaces the current one with no further prompt; the caller
				// has already run TestReportSave.
				this.designerControl.Report = importResult.Report;
			}
			else
			{
				// When Report is null and Errors is null or empty, nothing happens, so the user
				// gets no feedback.
				if (importResult.Errors != null && importResult.Errors.Count > 0)
				{
					System.Windows.Forms.MessageBox.Show(importResult.Errors.ToString(), "Errors",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Unsubscribes before filling, so Fill runs only once. If the control is unloaded and
		/// loaded again, for example by reopening the menu, the list would otherwise get a second
		/// copy of every entry.
		/// </summary>
		private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Fill();
        }

        /// <summary>
        /// Acts on the selected item, not on the item under the mouse. Because selection normally
        /// changes on mouse-down, by mouse-up the selected item is the one the press landed on.
        /// </summary>
        private void ListBoxImports_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
			var listBox = this.listBoxImports.SelectedItem as Ribbon22ImportListBoxItem;
            // Returns when nothing is selected or the Tag is not an import type. This also
            // protects the cast in the switch below.
            if (listBox == null || !(listBox.Tag is StiRibbon22ImportType)) return;

            // Runs an import only if the release point lies inside the selected item's own bounds.
            // For an item 200 by 30, a release at (50, 10) runs the import, while (210, 10) or
            // (50, -5) does not. This lets the user cancel by dragging off the item before
            // releasing.
            if (new Rect(0, 0, listBox.ActualWidth, listBox.ActualHeight).Contains(e.GetPosition(listBox)))
            {
                // Each case calls one Process method. Values with no case do nothing.
                switch ((StiRibbon22ImportType)listBox.Tag)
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

                    case StiRibbon22ImportType.ListAndLabelReports:
                        this.ProcessListAndLabel();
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
        #endregion

        #region Processes
		/// <summary>
		/// Import from a .rpx file. Unlike the other file-based imports, errors are reported
		/// through the WPF exception provider, with the designer's window as owner.
		/// </summary>
		private void ProcessActiveReports()
        {
			if (StiOptions.Designer.MainMenu.ImportActiveReports == null) return;

			// The dialog opens only when TestReportSave returns false. When it returns true, the
			// method ends silently.
			if (!this.designerControl.TestReportSave())
			{
				using (var openReportDialog = new OpenFileDialog())
				{
					openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
					openReportDialog.Filter = "ActiveReports file (*.rpx)|*.rpx";

					// Cancelling the dialog leaves the designer and the application button
					// unchanged.
					if (openReportDialog.ShowDialog() == DialogResult.OK)
					{
						try
						{
							// Reads the whole file into memory. I/O failures, such as a locked or
							// deleted file, are caught below like import failures.
							var fileReport = File.ReadAllBytes(openReportDialog.FileName);

							var importResult = StiOptions.Designer.MainMenu.ImportActiveReports(fileReport);
							this.ShowReport(importResult);
							// Reached only when neither the read nor the import threw. It also
							// runs when the result carries only errors, so the button is cleared
							// even after a failed conversion.
							this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
						}
						catch (Exception exc)
						{
                            // If anything in the try block throws, the application button stays
                            // checked.
                            StiWpfExceptionProvider.Show(exc, StiWindowHelper.FindWindow(this.designerControl), false);
						}
					}
				}
			}
        }

        /// <summary>
        /// Same flow as ProcessActiveReports, for .xml files. Exceptions go to
        /// StiExceptionProvider.Show with no owner window.
        /// </summary>
        private void ProcessComponentOne()
        {
			if (StiOptions.Designer.MainMenu.ImportComponentOneReports == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "ComponentOne Reports file (*.xml)|*.xml";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportComponentOneReports(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Calls no import delegate and does not call TestReportSave, so the current report is
		/// never checked. It unchecks the application button first, then passes a fixed string to
		/// StiProcess.Start.
		/// </summary>
		private void ProcessCrystalReports()
		{
			this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
			StiProcess.Start("https://import-tools.example/crystal-reports");
		}

		/// <summary>
		/// Unlike the other imports, it unchecks the application button before anything else, so
		/// the button is cleared even if the user cancels the dialog or TestReportSave stops the
		/// import.
		/// </summary>
		private void ProcessDevExpress()
        {
            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;

			// With no delegate set, it falls back to the same external-process behavior as
			// ProcessCrystalReports and returns before any file dialog.
			if (StiOptions.Designer.MainMenu.ImportXtraReports == null)
			{
				StiProcess.Start("https://import-tools.example/xtra-reports");
				return;
			}

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "XtraReports file (*.repx)|*.repx";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            // On success the button is unchecked a second time, which has no
                            // further effect.
                            var importResult = StiOptions.Designer.MainMenu.ImportXtraReports(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Same flow as ProcessActiveReports, for .srt files, with ImportListAndLabel as the
		/// delegate and StiExceptionProvider for errors.
		/// </summary>
		private void ProcessListAndLabel()
		{
			if (StiOptions.Designer.MainMenu.ImportListAndLabel == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "ListAndLabel file (*.srt)|*.srt";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportListAndLabel(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Same flow for .frx files, with the ImportFastReports delegate. ProcessVisualFoxPro uses
		/// the same .frx filter; the two differ only in which delegate runs and in the companion
		/// .frt read.
		/// </summary>
		private void ProcessFastReport()
        {
			if (StiOptions.Designer.MainMenu.ImportFastReports == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "FastReport.Net file (*.frx)|*.frx";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportFastReports(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Same flow for .rdl files, with the ImportMicrosoftReportingServices delegate.
		/// </summary>
		private void ProcessMicrosoftReportingServices()
        {
			if (StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "Microsoft Reporting Services file (*.rdl)|*.rdl";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Same flow for .rst files, with the ImportReportSharpShooter delegate.
		/// </summary>
		private void ProcessReportSharpShooter()
		{
			if (StiOptions.Designer.MainMenu.ImportReportSharpShooter == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "Report Sharp Shooter file (*.rst)|*.rst";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportReportSharpShooter(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Same flow for .rtf files, with the ImportRtf delegate. The byte array is passed
		/// unchanged; any text decoding is left to the delegate.
		/// </summary>
		private void ProcessRichTextRTF()
		{
			if (StiOptions.Designer.MainMenu.ImportRtf == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "Rich Text Format (*.rtf)|*.rtf";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportRtf(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Same flow for .trdx files, with the ImportTelerikReports delegate.
		/// </summary>
		private void ProcessTelerikReporting()
		{
			if (StiOptions.Designer.MainMenu.ImportTelerikReports == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "Telerik Reports file (*.trdx)|*.trdx";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var fileReport = File.ReadAllBytes(openReportDialog.FileName);
                            var importResult = StiOptions.Designer.MainMenu.ImportTelerikReports(fileReport);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Needs two files, the chosen .frx and a companion .frt next to it. Both byte arrays are
		/// passed to the delegate, in that order.
		/// </summary>
		private void ProcessVisualFoxPro()
		{
			if (StiOptions.Designer.MainMenu.ImportVisualFoxPro == null) return;

			if (!this.designerControl.TestReportSave())
			{
                using (OpenFileDialog openReportDialog = new OpenFileDialog())
                {
                    openReportDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                    openReportDialog.Filter = "Visual FoxPro file (*.frx)|*.frx";

                    if (openReportDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            var frx = File.ReadAllBytes(openReportDialog.FileName);
                            // Only the extension changes, so the companion must sit in the same
                            // folder with the same base name: report.frx becomes report.frt.
                            var path = Path.ChangeExtension(openReportDialog.FileName, "frt");
                            // If the companion file is missing, ReadAllBytes throws. The catch
                            // below shows the error, no import is attempted and the application
                            // button stays checked.
                            var frt = File.ReadAllBytes(path);

                            // The argument order matters: the .frx bytes come first and the .frt
                            // bytes second.
                            var importResult = StiOptions.Designer.MainMenu.ImportVisualFoxPro(frx, frt);
                            this.ShowReport(importResult);
                            this.openFilesControl.DesignerControl.ribbonApplicationButton2010.IsChecked = false;
                        }
                        catch (Exception exc)
                        {
                            StiExceptionProvider.Show(exc);
                        }
                    }
                }
            }
		}
		#endregion
	}
	#endregion
}
