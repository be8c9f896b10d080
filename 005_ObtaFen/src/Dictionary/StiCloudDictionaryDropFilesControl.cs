/*
 * Serves as a drop overlay with two target buttons, which decides what happens to files dragged
 * into the cloud dictionary panel. The owning panel is expected to call ProcessDragOver while a
 * drag moves and ProcessDrop when it ends. Both methods hit-test the pointer against the same two
 * buttons. A drop on the data-source button is passed on to the designer control. A drop on the
 * resource button turns each file with a recognised extension into a report resource, then
 * rebuilds the dictionary through the shared panel service.
 */
#region Usings
using ObtaFen.Panels;
using Stimulsoft.Report;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
#endregion Usings

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiCloudDictionaryDropFilesControl : UserControl
    {
        #region Fields

        private StiDesignerControl designerControl;
        private StiCloudDictionaryPanelService service;

        #endregion

        #region Methods

        /// <summary>
        /// Checks each button's own bounds in its local coordinates so that at most one button is
        /// highlighted; a pointer outside both clears them, and the data-source button wins if the
        /// two ever overlap.
        /// </summary>
        public void ProcessDragOver(DragEventArgs e)
        {
            if (new Rect(0, 0, buttonToDataSource.ActualWidth, buttonToDataSource.ActualHeight).Contains(e.GetPosition(buttonToDataSource)))
            {
                this.buttonToResource.IsChecked = false;
                this.buttonToDataSource.IsChecked = true;
            }
            else if (new Rect(0, 0, buttonToResource.ActualWidth, buttonToResource.ActualHeight).Contains(e.GetPosition(buttonToResource)))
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
        /// Uses the same hit test as ProcessDragOver, so the action matches the highlighted button;
        /// a drop outside both buttons does nothing.
        /// </summary>
        public void ProcessDrop(DragEventArgs e)
        {
            if (new Rect(0, 0, buttonToDataSource.ActualWidth, buttonToDataSource.ActualHeight).Contains(e.GetPosition(buttonToDataSource)))
            {
                this.designerControl.ProcessDropFiles(e);
            }
            else if (new Rect(0, 0, buttonToResource.ActualWidth, buttonToResource.ActualHeight).Contains(e.GetPosition(buttonToResource)))
            {
                this.AddResources(e);
            }
        }

        /// <summary>
        /// Runs only when the drag data holds a non-empty file list; files whose extension has no
        /// resource type are skipped silently.
        /// </summary>
        private void AddResources(DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            {
                // Without an open report, resources go into a fresh report, which is attached to
                // the designer only after the loop.
                var report = this.designerControl.Report ?? new StiReport();

                // Records the undo point before any resource is added, so a single undo removes
                // the whole batch.
                this.designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

                StiResource res = null;
                foreach (var file in files)
                {
                    // Lower-casing lets ".PNG" and ".png" map to the same resource type.
                    var extension = Path.GetExtension(file).ToLowerInvariant();
                    var resourceType = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(extension);
                    if (resourceType != null)
                    {
                        var name = this.GetNewResourceName(file, report);

                        var resource = new StiResource(name, name, resourceType.Value, File.ReadAllBytes(file));
                        report.Dictionary.Resources.Add(resource);

                        // Only the last added resource is kept; it is the one passed to the
                        // dictionary control after the rebuild.
                        res = resource;
                    }
                }

                if (this.designerControl.Report == null)
                    this.designerControl.Report = report;

                // Skips the dictionary rebuild when no dropped file produced a resource.
                if (res != null)
                {
                    this.service.BuildDictionary();
                    this.service.DictionaryControl.AddNewResource(res);
                }
            }
        }

        /// <summary>
        /// Starts from the file name without extension, Unicode-normalized. On a clash it asks
        /// StiNameCreation for a new name and checks it once more, so at most two attempts are
        /// made.
        /// </summary>
        private string GetNewResourceName(string file, StiReport report)
        {
            var name = Path.GetFileNameWithoutExtension(file).Normalize();

            if (StiNameCreation.IsResourceNameExists(report, name))
            {
                name = StiNameCreation.CreateResourceName(report, name);

                if (StiNameCreation.IsResourceNameExists(report, name))
                    name = StiNameCreation.CreateResourceName(report, name);
            }

            return name;
        }

        #endregion

        #region Methods.Localize
        private void Localize()
        {
            this.buttonToDataSource.Content = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty);
            // Removes the access-key ampersand and the trailing ellipsis so the menu captions read
            // as plain button labels.
            this.buttonToResource.Content = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
        }
        #endregion

        #region Ctor
        public StiCloudDictionaryDropFilesControl(StiDesignerControl designerControl, StiCloudDictionaryPanelService service)
        {
            InitializeComponent();

            this.designerControl = designerControl;
            this.service = service;

            Localize();
        }
        #endregion
    }
}
