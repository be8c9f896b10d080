/*
 * Shows two drop targets while files are dragged over the dictionary and sends the drop to
 * whichever target the pointer is over. A drop on the data-source button goes to the designer
 * control's ProcessDropFiles. A drop on the resource button turns each dropped file with a known
 * extension into a report resource. ProcessDragOver and ProcessDrop take the caller's
 * DragEventArgs, so the host panel drives both from its own drag events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Localization;
using ObtaFen.Panels;
using System.IO;

#region StiDictionaryDropFilesControl
namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiDictionaryDropFilesControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiDictionaryDropFilesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Supplies the report, undo recording and the data-source drop handling.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Used after adding resources to rebuild the dictionary tree and show the new item.
        /// </summary>
        private StiDictionaryPanelService service;
        #endregion

        #region Methods
        public StiDictionaryDropFilesControl(StiDesignerControl designerControl, StiDictionaryPanelService service)
        {
            this.InitializeComponent();
            this.designerControl = designerControl;
            this.service = service;            
            this.Localize();
        }

        private void Localize()
        {
            // Menu captions are reused as button text, so the trailing ellipsis and the access-key
            // ampersand are removed.
            this.buttonToDataSource.Content = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty);
            this.buttonToResource.Content = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
        }

        public void ProcessDragOver(DragEventArgs e)
        {
            // The position is taken relative to each button, so a rectangle from the origin to its
            // actual size is its hit area. The data-source button is tested first, so at most one
            // button ends up checked as the highlight.
            if (new Rect(0, 0, this.buttonToDataSource.ActualWidth, this.buttonToDataSource.ActualHeight).Contains(e.GetPosition(this.buttonToDataSource)))
            {
                this.buttonToResource.IsChecked = false;
                this.buttonToDataSource.IsChecked = true;
            }
            else if (new Rect(0, 0, this.buttonToResource.ActualWidth, this.buttonToResource.ActualHeight).Contains(e.GetPosition(this.buttonToResource)))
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

        public void ProcessDrop(DragEventArgs e)
        {
            // Uses the same hit test as ProcessDragOver; a drop outside both buttons is ignored.
            if (new Rect(0, 0, this.buttonToDataSource.ActualWidth, this.buttonToDataSource.ActualHeight).Contains(e.GetPosition(this.buttonToDataSource)))
            {
                this.designerControl.ProcessDropFiles(e);
            }
            else if (new Rect(0, 0, this.buttonToResource.ActualWidth, this.buttonToResource.ActualHeight).Contains(e.GetPosition(this.buttonToResource)))
            {
                this.AddResources(e);
            }
        }

        private void AddResources(DragEventArgs e)
        {
            // Only file-drop data is handled; other drag formats give null and add nothing.
            var data = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (data != null && data.Length > 0)
            {
                // With no report open, a new one collects the resources and is assigned to the
                // designer only after the loop.
                var report = this.designerControl.Report ?? StiReport.CreateNewReport();
                // Undo is saved once before the loop, so all files from one drop form a single
                // undo step.
                this.designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

                StiResource lastResource = null;
                foreach (string file in data)
                {
                    // The extension is lowercased before lookup, so ".PNG" and ".png" map to the
                    // same type; files whose extension has no type are skipped.
                    string ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
                    var type = StiResourceTypeHelper.GetTypeFromExtension(ext);
                    if (type != null)
                    {
                        string newResourceName = this.GetNewResourceName(file, report);
                        // The generated name serves as both name and alias, and the whole file is
                        // read into the resource.
                        var resource = new StiResource(newResourceName, newResourceName, type.GetValueOrDefault(), File.ReadAllBytes(file));
                        report.Dictionary.Resources.Add(resource);
                        lastResource = resource;
                    }
                }

                if (this.designerControl.Report == null) this.designerControl.Report = report;
                // The tree is rebuilt and only the last added resource is passed on, and only when
                // at least one file was accepted.
                if (lastResource != null)
                {
                    this.service.BuildDictionary();
                    this.service.DictionaryControl.AddNewResource(lastResource);
                }
            }
        }

        private string GetNewResourceName(string file, StiReport report)
        {
            // The base name is the file name without extension, Unicode-normalized. Resources from
            // earlier files in the same drop are already in the dictionary, so two files named
            // "logo" get different names.
            var oldName = System.IO.Path.GetFileNameWithoutExtension(file).Normalize();
            if (StiNameCreation.IsResourceNameExists(report, oldName))
            {
                oldName = StiNameCreation.CreateResourceName(report, oldName);
                // A generated name that still exists gets one more generation attempt.
                if (StiNameCreation.IsResourceNameExists(report, oldName))
                {
                    oldName = StiNameCreation.CreateResourceName(report, oldName);
                }
            }

            return oldName;
        }
        #endregion
    }
}
#endregion
