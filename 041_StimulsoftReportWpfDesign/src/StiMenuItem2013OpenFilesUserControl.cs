using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The Open page of the designer's application menu: the recent files and folders, the folders of this computer and the import of other formats;
    /// a file chosen on a page opens in the designer and closes the menu. A cloud folder is not reached (not signed in).
    /// </summary>
    public class StiMenuItem2013OpenFilesUserControl : UserControl
    {
        #region Fields
        private readonly TabControl tabControl = new TabControl { TabStripPlacement = Dock.Left };
        private readonly TabItem tabItemRecent = new TabItem();
        private readonly TabItem tabItemThisPC = new TabItem();
        private readonly TabItem tabItemImport = new TabItem();
        #endregion

        #region Properties
        public StiWpfDesignerControl DesignerControl { get; }
        #endregion

        #region Methods
        private StiOpenThisPCUserControl GetThisPCControl()
        {
            if (tabItemThisPC.Content == null)
                tabItemThisPC.Content = new StiOpenThisPCUserControl(this);
            return (StiOpenThisPCUserControl)tabItemThisPC.Content;
        }

        public void GotoCloudFolder(StiRecentFolder folder)
        {
        }

        public async Task GotoFolderInThisPCAsync(string path)
        {
            var control = GetThisPCControl();
            tabItemThisPC.IsSelected = true;
            await control.GotoFolderAsync(path);
        }

        public void OpenFile(string path)
        {
            DesignerControl.ribbonApplicationButton2010.IsChecked = false;
            StiWpfReportOpenDialog.OpenReport(DesignerControl, path);
        }

        public void ProcessBrowseReport(string path)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = StiSLService.GetReportFilters(StiSLActions.Load),
                InitialDirectory = path,
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() == true)
                OpenFile(dialog.FileName);
        }
        #endregion

        public StiMenuItem2013OpenFilesUserControl(StiWpfDesignerControl designer)
        {
            this.DesignerControl = designer;

            tabItemRecent.Header = StiLocalization.Get("FormDesigner", "Recent");
            tabItemThisPC.Header = StiLocalization.Get("FormDesigner", "ThisPC");
            tabControl.Items.Add(tabItemRecent);
            tabControl.Items.Add(tabItemThisPC);
            tabItemImport.Header = StiLocalization.Get("FormDesigner", "Import");
            tabControl.Items.Add(tabItemImport);
            this.Content = tabControl;

            tabControl.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource != tabControl) return;
                if (tabItemRecent.IsSelected && tabItemRecent.Content == null)
                    tabItemRecent.Content = new StiOpenRecentUserControl(this);
                else if (tabItemThisPC.IsSelected)
                    GetThisPCControl();
                else if (tabItemImport.IsSelected && tabItemImport.Content == null)
                    tabItemImport.Content = new StiOpenImportUserControl(this);
            };
            tabItemRecent.IsSelected = true;
        }
    }
}
