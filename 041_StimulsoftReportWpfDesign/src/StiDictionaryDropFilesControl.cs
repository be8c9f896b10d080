/*
 * Offers two drop targets for files dragged onto the dictionary panel: one hands the drop to the
 * designer's data-source handling, the other stores each file as a report resource.
 * ProcessDragOver highlights the button under the pointer, and ProcessDrop routes the drop by the
 * same hit test. Both should therefore receive the same drag's events. A resource drop saves an
 * undo point and adds one resource per recognised file. It then rebuilds the dictionary through
 * the panel service and selects the last resource added.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Dictionary;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiDictionaryDropFilesControl
    {
        #region Fields
        /// <summary>
        /// Designer that owns the report, the undo history and the data-source drop handling.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// Dictionary panel service used to rebuild the tree and select new resources after a drop.
        /// </summary>
        private StiWpfDictionaryPanelService service;
        #endregion

        public StiDictionaryDropFilesControl(StiWpfDesignerControl designerControl, StiWpfDictionaryPanelService service)
        {
            InitializeComponent();
            this.designerControl = designerControl;
            this.service = service;
            Localize();
        }

        private void Localize()
        {
            // Menu captions are reused as button captions, so the trailing "..." and the "&"
            // access-key marker are stripped.
            this.buttonToDataSource.Content = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty);
            this.buttonToResource.Content = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
        }

        #region Methods
        public void ProcessDragOver(DragEventArgs e)
        {
            // Each button's area is its own size placed at the origin, tested against the pointer
            // position relative to that button; a 120x40 button contains (30, 10) but not (130,
            // 10).
            var dropDataSourceArea = new Rect(0, 0, this.buttonToDataSource.ActualWidth, this.buttonToDataSource.ActualHeight);
            var dropResourceArea = new Rect(0, 0, this.buttonToResource.ActualWidth, this.buttonToResource.ActualHeight);

            // At most one button is checked at a time; when the pointer is outside both, both are
            // cleared.
            if (dropDataSourceArea.Contains(e.GetPosition(this.buttonToDataSource)))
            {
                this.buttonToResource.IsChecked = false;
                this.buttonToDataSource.IsChecked = true;
            }
            else if (dropResourceArea.Contains(e.GetPosition(this.buttonToResource)))
            {
                this.buttonToDataSource.IsChecked = false;
                this.buttonToResource.IsChecked = true;
            }
            else
            {
                this.buttonToDataSource.IsChecked = false;
                this.buttonToResource.IsChecked = false;
            }
        }

        /// <summary>
        /// Returns true only when files were taken as resources; a data-source drop or a drop
        /// outside both buttons returns false.
        /// </summary>
        public bool ProcessDrop(DragEventArgs e)
        {
            var dropDataSourceArea = new Rect(0, 0, this.buttonToDataSource.ActualWidth, this.buttonToDataSource.ActualHeight);
            var dropResourceArea = new Rect(0, 0, this.buttonToResource.ActualWidth, this.buttonToResource.ActualHeight);

            if (dropDataSourceArea.Contains(e.GetPosition(this.buttonToDataSource)))
            {
                designerControl.ProcessDropFiles(e);
                return false;
            }
            else if (dropResourceArea.Contains(e.GetPosition(this.buttonToResource)))
            {
                AddResources(e);
                return true;
            }

            return false;
        }

        private void AddResources(DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // When the drop carries no file list, nothing changes and no undo point is saved.
            if (files == null || files.Length == 0) return;

            var report = designerControl.Report;
            // The undo point is stored before any resource is added, so one undo reverts the whole
            // drop.
            designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

            StiResource newResource = null;
            foreach (var file in files)
            {
                // Lowering the extension lets ".XLSX" map to the same type as ".xlsx"; files with
                // no matching type are skipped.
                var extensions = Path.GetExtension(file).ToLowerInvariant();
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(extensions);
                if (resourceType != null)
                {
                    var newResourceName = GetNewResourceName(file, report);
                    var resource = new StiResource(newResourceName, newResourceName, resourceType.Value, File.ReadAllBytes(file));
                    report.Dictionary.Resources.Add(resource);

                    // Only the last added resource is kept for selection.
                    newResource = resource;
                }
            }

            if (designerControl.Report == null)
            {
                designerControl.Report = report;
            }

            // If no file was recognised, the dictionary is not rebuilt.
            if (newResource != null)
            {
                service.BuildDictionary();
                service.DictionaryControl.SelectedResourcesByTag(newResource);
            }
        }

        private string GetNewResourceName(string file, StiReport report)
        {
            // The base name is the file name without extension, in Unicode normalization form C;
            // on a clash a generated name is taken and checked once more, generating again on a
            // second clash.
            var resourceName = Path.GetFileNameWithoutExtension(file).Normalize();
            if (StiNameCreation.IsResourceNameExists(report, resourceName))
            {
                resourceName = StiNameCreation.CreateResourceName(report, resourceName);
                if (StiNameCreation.IsResourceNameExists(report, resourceName))
                {
                    resourceName = StiNameCreation.CreateResourceName(report, resourceName);
                }
            }

            return resourceName;
        }

        #endregion
    }
}
