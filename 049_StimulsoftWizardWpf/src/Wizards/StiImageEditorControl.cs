/*
 * Edits the image held by a report resource: it shows a preview and lets the user replace the
 * image from a file dialog or by dropping a file, or remove it. Each change updates ImageBytes and
 * the preview together, sets IsChanged and raises DataChanged. ImageBytes holds the current bytes;
 * the resource object is only read here. Files larger than
 * StiOptions.Engine.ReportResources.MaximumSize are refused with an error shown on panelImage.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Interaction logic for StiImageEditorControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
	public partial class StiImageEditorControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Read only in the constructor, to seed the initial image.
        /// </summary>
        private StiResource resource;
        #endregion

        #region Methods
        public StiImageEditorControl(StiResource resource, byte[] data)
        {
            this.InitializeComponent();
            StiWpfV3ThemeHelper.InitTheme(this);
            this.resource = resource;

            this.buttonOpen.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            // Nothing is shown when the resource has no content, even if data is passed. Otherwise
            // non-empty data takes priority over the resource content.
            if (this.resource.Content != null)
            {
                if (data != null && data.Length > 0)
                    this.ImageBytes = data;
                else
                    this.ImageBytes = this.resource.Content;
                if (this.ImageBytes != null)
                {
                    // Uses the same preview conversion as the open and drop handlers.
                    var image = StiImageHelper.FromBytes(this.ImageBytes, 100, 100, true, false);
                    this.pictureBoxImage.Source = StiWpfControlsImageHelper.GetImageSource(image);
                }
                this.buttonRemove.IsEnabled = true;
                this.textBlockDropFileHere.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starts false and becomes true on any open, drop or remove, even when the same image is
        /// chosen again.
        /// </summary>
        internal bool IsChanged { get; private set; }

        /// <summary>
        /// Current image bytes; null after Remove.
        /// </summary>
        internal byte[] ImageBytes { get; private set; }
        #endregion

        #region Events
        public event EventHandler DataChanged;
        /// <summary>
        /// Raises DataChanged only when there is at least one subscriber.
        /// </summary>
        private void InvokeDataChanged()
        {
            if (this.DataChanged != null)
                this.DataChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// e is null when this is called from a double-click on the image, hence the check.
        /// </summary>
        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            if (e != null)
                e.Handled = true;

            // WinForms dialog, disposed by the using block once it closes.
            using (var dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.RestoreDirectory = true;
                dlg.Filter = StiFileDialogHelper.GetImageFilter();
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // The size is checked before reading, so an oversized file is rejected
                        // without being loaded and nothing changes.
                        if (new FileInfo(dlg.FileName).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            ErrorProviderHelper.ShowError(this.panelImage, this, StiLocalization.Get("Notices", "QuotaMaximumFileSizeExceeded"));
                            return;
                        }

                        var imageBytes = File.ReadAllBytes(dlg.FileName);
                        // The preview is built before ImageBytes is set, so a file that fails to
                        // decode leaves the previous bytes and state in place and the error is
                        // shown instead.
                        var image = StiImageHelper.FromBytes(imageBytes, 100, 100, true, false);
                        this.pictureBoxImage.Source = StiWpfControlsImageHelper.GetImageSource(image);

                        this.ImageBytes = imageBytes;
                        this.IsChanged = true;
                        this.buttonRemove.IsEnabled = true;
                        this.textBlockDropFileHere.Visibility = Visibility.Collapsed;
                        this.InvokeDataChanged();
                    }
                    catch (System.Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the image and shows the drop hint again; unlike OnOpenClick, this needs a
        /// non-null e.
        /// </summary>
        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ImageBytes = null;
            this.IsChanged = true;
            this.pictureBoxImage.Source = null;
            this.buttonRemove.IsEnabled = false;
            this.textBlockDropFileHere.Visibility = Visibility.Visible;
            this.InvokeDataChanged();
        }

        private void OnFilesImagePreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null)
                return;

            // Only file drops are handled; other data gives null here and is ignored.
            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null && paths.Length > 0)
            {
                // Null entries are skipped and only the first path with an image extension is
                // used. The break after it ends the loop whether loading succeeded or not.
                foreach (var path in paths.Where(f => f != null))
                {
                    if (StiResourceTypeHelper.IsImageType(System.IO.Path.GetExtension(path).ToLowerInvariant()))
                    {
                        try
                        {
                        // An oversized file ends the whole drop with an error, without trying the
                        // remaining files.
                        if (new FileInfo(path).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            ErrorProviderHelper.ShowError(this.panelImage, this, StiLocalization.Get("Notices", "QuotaMaximumFileSizeExceeded"));
                            return;
                        }
                        // Loads the file only when the drop happened on panelImage itself.
                        if (sender == this.panelImage)
                        {
                            var imageBytes = File.ReadAllBytes(path);
                            var image = StiImageHelper.FromBytes(imageBytes, 100, 100, true, false);
                            this.pictureBoxImage.Source = StiWpfControlsImageHelper.GetImageSource(image);

                            this.ImageBytes = imageBytes;
                            this.IsChanged = true;
                            this.buttonRemove.IsEnabled = true;
                            this.textBlockDropFileHere.Visibility = Visibility.Collapsed;
                            this.InvokeDataChanged();
                        }
                        }
                        catch (System.Exception ex)
                        {
                            StiExceptionProvider.Show(ex);
                        }
                        break;
                    }
                }
            }
        }

        private void OnFilesImagePreviewDragOver(object sender, DragEventArgs e)
        {
            // Shows Move for any non-empty file list, whatever the extension; the drop handler
            // then filters for images.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null)
                return;

            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null && paths.Length > 0)
                e.Effects = DragDropEffects.Move;
        }
        
        private void OnImageMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click opens the file dialog, passing null event args.
            if (e.ClickCount == 2)
                this.OnOpenClick(sender, null);
        }
        #endregion
    }
}
