/*
 * Implements the "Open" page of the ribbon application menu as a tab control whose tabs (this PC,
 * recent, cloud, import, add a place) get their child controls only when first selected, each
 * child receiving this control as its owner. The constructor must run first: it stores the owning
 * menu, localizes, loads images, migrates old recent-file settings once and hooks account changes.
 * Most opening paths close the application menu, call the designer's TestReportSave and go on only
 * when it returns false, then pass a path or load result to
 * StiCloudActions.MainMenu.InvokeReportOpen. Localize can be called again later and reaches each
 * child control already stored in a field.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using ObtaFen.Ribbon.Ribbon22;
using Stimulsoft.Report;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;
namespace ObtaFen.Ribbon
{
	[DesignTimeVisible(false)]
	public partial class StiRibbon22OpenUserControl : UserControl
	{
		/// <summary>
		/// These fields stay null until TabControl_SelectionChanged creates the matching tab's
		/// control, so Localize checks each for null.
		/// </summary>
		private StiOpenThisPCUserControl pcUserControl;
		private StiOpenRecentUserControl recentUserControl;
		private StiOpenStimulsoftCloudUserControl stimulsoftCloudUserControl;
		private StiImportUserControl importUserControl;
		private StiOpenAddAPlaceUserControl addAPlaceUserControl;
		public StiRibbon22OpenUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
		{
			this.InitializeComponent();
			// At design time the constructor stops after InitializeComponent, so no settings,
			// images or account are touched.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}
			this.NativateRibbonMenu = nativateRibbonMenu;
			this.Localize();
			this.DoScaling();
			this.InitDefaultRecentFiles();
			// The Recent tab is shown only when both the main-menu option and the ribbon option
			// allow recent files.
			if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles || !StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles)
			{
				this.tabItemRecent.Visibility = Visibility.Collapsed;
			}
			if (StiAccountSettings.CurrentAccount != null)
			{
				// The handler is attached only when an account exists, but it is also called once
				// directly so the user-name label is filled at construction.
				StiAccountSettings.CurrentAccount.UserInfoChanged += new EventHandler(this.CurrentAccount_UserInfoChanged);
			}
			this.CurrentAccount_UserInfoChanged(null, null);
			this.tabItemStimulsoftCloud.IsEnabled = (StiAccountSettings.CurrentAccount != null);
		}
		internal StiCloudNativeRibbonMenu NativateRibbonMenu { get; }
		public void Localize()
		{
			// Removes the access-key marker and ellipsis, so a value such as "&Open..." becomes
			// "Open".
			this.groupLabel.Text = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
			this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
			this.labelStimulsoftCloud.Text = "Stimulsoft Cloud";
			this.labelAddAPlace.Text = StiLocalization.Get("RecentFiles", "AddAPlace");
			this.labelImport.Text = StiLocalization.Get("ReportOpen", "Import");
			this.labelThisPC.Text = StiLocalization.Get("RecentFiles", "ThisPC");
			this.tabItemStimulsoftCloud.GroupText = StiLocalization.Get("RecentFiles", "Personal");
			this.tabItemImport.GroupText = StiLocalization.Get("ReportOpen", "Import");
			this.labelImport.Text = StiLocalization.Get("ReportOpen", "Import");
			this.tabItemThisPC.GroupText = StiLocalization.Get("RecentFiles", "OtherLocations");
			// This second assignment to labelAddAPlace replaces the one made above, so the "Cloud"
			// entry is the text shown.
			this.labelAddAPlace.Text = StiLocalization.Get("Cloud", "AddAPlace");
			this.labelBrowse.Text = StiLocalization.Get("ReportOpen", "Browse");
			StiOpenThisPCUserControl stiOpenThisPCUserControl = this.pcUserControl;
			if (stiOpenThisPCUserControl != null)
			{
				stiOpenThisPCUserControl.Localize();
			}
			StiOpenRecentUserControl stiOpenRecentUserControl = this.recentUserControl;
			if (stiOpenRecentUserControl != null)
			{
				stiOpenRecentUserControl.Localize();
			}
			StiOpenStimulsoftCloudUserControl stiOpenStimulsoftCloudUserControl = this.stimulsoftCloudUserControl;
			if (stiOpenStimulsoftCloudUserControl != null)
			{
				stiOpenStimulsoftCloudUserControl.Localize();
			}
			StiImportUserControl stiImportUserControl = this.importUserControl;
			if (stiImportUserControl != null)
			{
				stiImportUserControl.Localize();
			}
			StiOpenAddAPlaceUserControl stiOpenAddAPlaceUserControl = this.addAPlaceUserControl;
			if (stiOpenAddAPlaceUserControl == null)
			{
				return;
			}
			stiOpenAddAPlaceUserControl.Localize();
		}
		/// <summary>
		/// Returns true only when the This PC tab is selected and its control handles the Escape
		/// itself; otherwise false lets the caller deal with the key.
		/// </summary>
		internal bool CheckEscape()
		{
			if (this.tabItemThisPC.IsSelected && this.tabItemThisPC.Content != null)
			{
				StiOpenThisPCUserControl result = this.tabItemThisPC.Content as StiOpenThisPCUserControl;
				if (result != null)
				{
					return result.CheckEscape();
				}
			}
			return false;
		}
		private void DoScaling()
		{
			StiDesignerWpfImages.InitImage(this.imageRecent, StiDesignerWpfImages.Ribbon22.Recent(), false);
			StiDesignerWpfImages.InitImage(this.imageStimulsoftCloud, StiDesignerWpfImages.Actions.BigCloud(), false);
			StiDesignerWpfImages.InitImage(this.imageAddAPlace, StiDesignerWpfImages.Ribbon22.AddAPlace(), false);
			StiDesignerWpfImages.InitImage(this.imageThisPC, StiDesignerWpfImages.Ribbon22.ThisPC(), false);
			StiDesignerWpfImages.InitImage(this.imageBrowse, StiDesignerWpfImages.Ribbon22.Browse(), false);
			StiDesignerWpfImages.InitImage(this.imageImport, StiDesignerWpfImages.Ribbon22.Import(), false);
		}
		private void InitDefaultRecentFiles()
		{
			// One-time migration guarded by a setting that defaults to true; the flag is set and
			// saved before the loop, so the migration is not retried on later constructions.
			if (StiSettings.GetBool("RecentFiles", "IsFirstInit", true))
			{
				StiSettings.Set("RecentFiles", "IsFirstInit", false);
				StiSettings.Save();
				List<string> list = new List<string>();
				// Reads the designer keys "RecentFile1" through "RecentFile14"; empty or missing
				// entries are skipped.
				for (int i = 1; i < 15; i++)
				{
					string str = StiSettings.GetStr("StiDesigner", "RecentFile" + i.ToString(), null);
					if (!string.IsNullOrEmpty(str))
					{
						FileInfo fileInfo = new FileInfo(str);
						new StiRecentFile
						{
							Name = fileInfo.Name,
							Path = fileInfo.FullName,
							DateModified = DateTime.Now
						};
						// FileInfo turns each stored string into a full path before it is added to
						// the shared recent list.
						StiRecent.Current.AddLocalFile(fileInfo.FullName, false, false);
					}
				}
				// The recent list is saved once after every legacy entry has been added.
				StiRecent.Current.Save();
			}
		}
		public void OpenFile(string path)
		{
			// Unchecking the application button closes the ribbon menu before the open starts.
			this.NativateRibbonMenu.ribbonApplicationButton.IsChecked = new bool?(false);
			bool flag = this.NativateRibbonMenu.DesignerControl.TestReportSave();
			if (!flag)
			{
				StiCloudActions.MainMenu.InvokeReportOpen(this.NativateRibbonMenu.DesignerControl, path);
			}
		}
		/// <summary>
		/// GetReportAsync yields either an Exception, shown in a message box with false returned,
		/// or a StiLoadResult whose open outcome is returned; any other object, or TestReportSave
		/// returning true, also gives false.
		/// </summary>
		public async Task<bool> OpenCloudFileAsync(string itemKey)
		{
			this.NativateRibbonMenu.ribbonApplicationButton.IsChecked = new bool?(false);
			bool flag = this.NativateRibbonMenu.DesignerControl.TestReportSave();
			if (!flag)
			{
				object obj = await StiRecent.Connector.GetReportAsync(itemKey);
				Exception ex = obj as Exception;
				if (ex != null)
				{
					Exception ex2 = ex;
					CloudMessageBox.Show(this.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), ex2.Message.Trim(), StiLocalization.Get("Errors", "Error"), MessageBoxImage.Hand);
					return false;
				}
				StiLoadResult loadResult = obj as StiLoadResult;
				if (loadResult != null)
				{
					return StiCloudActions.MainMenu.InvokeReportOpen(this.NativateRibbonMenu.DesignerControl, loadResult);
				}
			}
			return false;
		}
		internal async Task GotoFolderInThisPCAsync(string path)
		{
			// Selecting the tab first lets TabControl_SelectionChanged create the This PC control
			// when the tab has no content, before Content is read.
			this.tabControl.SelectedItem = this.tabItemThisPC;
			await (this.tabItemThisPC.Content as StiOpenThisPCUserControl)?.GotoFolderAsync(path);
		}
		internal void GotoCloudFolder(StiRecentFolder folder)
		{
			if (this.tabItemStimulsoftCloud.Content == null)
			{
				// The control is created here straight into the tab's content, so the selection
				// change below finds content and creates nothing new.
				this.tabItemStimulsoftCloud.Content = new StiOpenStimulsoftCloudUserControl(this);
			}
			StiOpenStimulsoftCloudUserControl stiOpenStimulsoftCloudUserControl = (StiOpenStimulsoftCloudUserControl)this.tabItemStimulsoftCloud.Content;
			// NeedToUpdate and GotoRecentFolder are set before the tab is selected, so the cloud
			// control has the target folder when it is shown.
			stiOpenStimulsoftCloudUserControl.NeedToUpdate = true;
			stiOpenStimulsoftCloudUserControl.GotoRecentFolder = folder;
			this.tabControl.SelectedItem = this.tabItemStimulsoftCloud;
		}
		internal void ProcessBrowseReport(string initDirectory = null)
		{
			bool flag = this.NativateRibbonMenu.DesignerControl.TestReportSave();
			if (!flag)
			{
				using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
				{
					// Initial folder order: the argument if given, else the designer option, else
					// the saved setting; a fallback folder is used only when it exists on disk.
					if (string.IsNullOrEmpty(initDirectory))
					{
						string text = StiOptions.Designer.ReportSaveLoadPath;
						if (string.IsNullOrEmpty(text))
						{
							text = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);
						}
						if (!string.IsNullOrEmpty(text) && Directory.Exists(text))
						{
							openFileDialog.InitialDirectory = text;
						}
					}
					else
					{
						openFileDialog.InitialDirectory = initDirectory;
					}
					openFileDialog.Filter = StiSLService.GetReportFilters(StiSLActions.Load);
					openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
					// RestoreDirectory makes the dialog put back the process's current directory
					// after it closes.
					openFileDialog.RestoreDirectory = true;
					if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
					{
						// The menu is closed only after the user confirms a non-empty file name,
						// unlike OpenFile, which closes it before asking to save.
						this.NativateRibbonMenu.ribbonApplicationButton.IsChecked = new bool?(false);
						StiCloudActions.MainMenu.InvokeReportOpen(this.NativateRibbonMenu.DesignerControl, openFileDialog.FileName);
					}
				}
			}
		}
		private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
		{
			TextBlock textBlock = this.labelStimulsoftCloudFullName;
			IStiAccount currentAccount = StiAccountSettings.CurrentAccount;
			string user;
			// A missing account or missing user gives null, which the check below replaces with an
			// empty string.
			if (currentAccount == null)
			{
				user = null;
			}
			else
			{
				var user2 = currentAccount.User;
				user = ((user2 != null) ? user2.UserName : null);
			}
			textBlock.Text = user;
			if (string.IsNullOrEmpty(this.labelStimulsoftCloudFullName.Text))
			{
				this.labelStimulsoftCloudFullName.Text = string.Empty;
			}
		}
		private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Each branch creates its tab's control only while that tab has no content, so
			// reselecting a tab reuses the existing control.
			if (this.tabControl.SelectedItem == this.tabItemThisPC)
			{
				if (this.tabItemThisPC.Content == null)
				{
					this.pcUserControl = new StiOpenThisPCUserControl(this);
					this.tabItemThisPC.Content = this.pcUserControl;
					return;
				}
			}
			else if (this.tabControl.SelectedItem == this.tabItemRecent)
			{
				if (this.tabItemRecent.Content == null)
				{
					this.recentUserControl = new StiOpenRecentUserControl(this);
					this.tabItemRecent.Content = this.recentUserControl;
					return;
				}
			}
			else if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud)
			{
				if (this.tabItemStimulsoftCloud.Content == null)
				{
					this.stimulsoftCloudUserControl = new StiOpenStimulsoftCloudUserControl(this);
					this.tabItemStimulsoftCloud.Content = this.stimulsoftCloudUserControl;
					return;
				}
			}
			else if (this.tabControl.SelectedItem == this.tabItemImport)
			{
				if (this.tabItemImport.Content == null)
				{
					this.importUserControl = new StiImportUserControl(this);
					this.tabItemImport.Content = this.importUserControl;
					return;
				}
			}
			else if (this.tabControl.SelectedItem == this.tabItemAddAPlace && this.tabItemAddAPlace.Content == null)
			{
				this.addAPlaceUserControl = new StiOpenAddAPlaceUserControl(this);
				this.tabItemAddAPlace.Content = this.addAPlaceUserControl;
			}
		}
		private void TabItemBrowse_Click(object sender, RoutedEventArgs e)
		{
			// Marking the click handled stops it travelling further up the element tree; passing
			// null makes ProcessBrowseReport fall back to the option and setting folders.
			e.Handled = true;
			this.ProcessBrowseReport(null);
		}
	}
}
