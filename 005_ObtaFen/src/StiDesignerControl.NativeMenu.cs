using System;
using System.IO;
using System.Windows;
using ObtaFen.Ribbon;

namespace ObtaFen
{
    /// <summary>
    /// The control's members that the application menu (File), the open and save dialogs and the
    /// dictionary's drop zone call.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Properties
        /// <summary>The application menu (File): info, new, open, save, save as, options; made with the ribbon.</summary>
        internal StiCloudNativeRibbonMenu NativeRibbonMenu { get; private set; }

        /// <summary>No cloud is reached here: the designer never works on a cloud report.</summary>
        public bool IsCloud => false;
        #endregion

        #region Methods
        /// <summary>Opens the application menu on its Save As page with This PC chosen (the save window's "more options").</summary>
        internal void GotoRibbonSaveAsThisPC()
        {
            if (this.NativeRibbonMenu == null) return;

            this.NativeRibbonMenu.IsSaveAsRibbonMode = true;
            this.NativeRibbonMenu.ribbonApplicationButton.IsChecked = true;
        }

        /// <summary>Relabels the control's parts after the language changed.</summary>
        internal void Localize()
        {
            this.Builder?.Localize();
            this.RibbonMenu?.Localize();
            this.NativeRibbonMenu?.Localize();
            this.ToolboxToolbarService?.Localize();
            this.ToolboxStandardToolbarService?.Localize();
            this.StatusBarService?.Localize();
            this.ReportTreePanelService?.Localize();
            this.DictionaryPanelService?.Localize();
            this.PropertiesPanelService?.Localize();
        }

        /// <summary>The quick access save button works only while a report is open.</summary>
        internal void UpdateQuickButtonsState(bool show)
        {
            this.quickButtonReportSave.IsEnabled = show;
        }

        /// <summary>
        /// Files dropped on the dictionary's drop zone: the first report file (.mrt, .mrz, .mrx) opens in
        /// place of the current report.
        /// </summary>
        internal void ProcessDropFiles(DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null) return;

            foreach (var file in files)
            {
                var fileName = file.ToLowerInvariant();
                if (!fileName.EndsWith(".mrt", StringComparison.InvariantCulture) &&
                    !fileName.EndsWith(".mrz", StringComparison.InvariantCulture) &&
                    !fileName.EndsWith(".mrx", StringComparison.InvariantCulture))
                    continue;

                if (!File.Exists(file)) return;

                e.Handled = true;
                StiCloudReportOpenDialog.OpenReport(this, file);
                return;
            }
        }
        #endregion
    }
}
