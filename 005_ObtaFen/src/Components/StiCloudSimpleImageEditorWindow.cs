/*
 * Lets the user view, replace or clear one image inside a modal window, and hands the result back
 * through the Image and ImageBytes properties. Both constructors load the starting image, from a
 * System.Drawing image or from raw bytes, into Image and into the preview control pbImage. They
 * then set the button icons and localize the text. The Open and Remove handlers change Image and
 * pbImage.Source together, so the preview always matches what the caller will read. OK marks the
 * designer's report as modified and closes with DialogResult true; Cancel and Escape close without
 * setting it.
 */
#pragma warning disable CS1591

using System;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using DrawingImage = System.Drawing.Image;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudSimpleImageEditorWindow : Stimulsoft.Report.Wpf.ControlsV2.StiWindow
    {
        #region Fields
        /// <summary>
        /// Used only to flag the report as modified when OK is pressed.
        /// </summary>
        private StiDesignerControl designerControl;
        #endregion
        
        #region Properties
        public DrawingImage Image { get; set; }

        /// <summary>
        /// Encodes the current image again as PNG on every read, so the bytes are PNG whatever
        /// format the image was loaded from; returns null once the image is removed.
        /// </summary>
        public byte[] ImageBytes
        {
            get
            {
                if (Image == null) return null;

                using (MemoryStream ms = new MemoryStream())
                {
                    Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
        #endregion

        public StiCloudSimpleImageEditorWindow(StiDesignerControl designerControl, DrawingImage image)
        {
            InitializeComponent();

            // When the window is hosted by a visual designer, both constructors stop after
            // InitializeComponent, so no image, icons or localized text are loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/index.html?report_internals_watermarks_watermark_property_image.htm";

            this.designerControl = designerControl;
            this.Image = image;
            this.pbImage.Source = Stimulsoft.Report.Wpf.StiWpfImageHelper.GetImageSource(image);

            DoScale();
            Localize();
        }

        public StiCloudSimpleImageEditorWindow(StiDesignerControl designerControl, byte[] bytes)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/index.html?report_internals_watermarks_watermark_property_image.htm";

            this.designerControl = designerControl;

            // With null bytes, Image stays null and the preview stays empty, so ImageBytes returns
            // null until a file is opened.
            if (bytes != null)
            {
                this.Image = DrawingImage.FromStream(new MemoryStream(bytes));

                try
                {
                    var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = new MemoryStream(bytes);
                    bitmap.EndInit();

                    // An exception while building the preview is swallowed, which leaves pbImage
                    // without a source while Image still holds the decoded image.
                    this.pbImage.Source = Stimulsoft.Report.Wpf.StiWpfImageHelper.GetImageSource(bytes);
                }
                catch { }
            }

            DoScale();
            Localize();
        }

        #region Methods
        public void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Image");

            // Removes every ampersand from the localized captions before they are shown on the WPF
            // buttons.
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            buttonOpen.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(
                    Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open"),
                    System.Windows.Controls.Primitives.PlacementMode.Bottom);

            buttonRemove.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(
                    Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Remove"),
                    System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        private void DoScale()
        {
            this.buttonOpen.Content = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.Open());
            this.buttonRemove.Content = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.Delete());
        }
        #endregion

        #region Handlers
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The modified flag is set only when the designer has a report loaded; the dialog
            // result is set either way.
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            this.DialogResult = true;
        }

        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the window like Cancel, without setting DialogResult, so the caller
            // should treat the result as not accepted.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOpenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|" + "*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|" + "All files (*.*)|*.*";
                    ofd.RestoreDirectory = true;
           
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Image and the preview are replaced only after the dialog returns OK. A
                        // failure while loading the file is shown by the exception provider and
                        // leaves the previous image in place.
                        this.Image = Stimulsoft.Report.Helpers.StiImageHelper.FromFile(ofd.FileName, 100, 100);
                        this.pbImage.Source = Stimulsoft.Report.Wpf.StiWpfImageHelper.GetImageSource(Image);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(ex, null, false);
            }
        }

        private void buttonRemoveClick(object sender, RoutedEventArgs e)
        {
            // Clears both the image and the preview together, so ImageBytes then returns null.
            this.Image = null;
            this.pbImage.Source = null;
        }
        #endregion
    }
}
