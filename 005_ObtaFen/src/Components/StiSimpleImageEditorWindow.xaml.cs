/*
 * A modal WPF dialog for viewing, loading or clearing one image. A constructor takes either a
 * System.Drawing image or raw bytes, stores it in Image and shows a preview in imageExample. Open
 * replaces both from a chosen file, and Remove clears both. OK flags the designer's report as
 * modified and sets DialogResult to true, after which the caller can read Image or ImageBytes.
 * Escape and Cancel close the window without setting a result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Exceptions;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report;

using WForms = System.Windows.Forms;
using System.IO;
using System;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiSimpleImageEditorWindow.xaml
    /// </summary>
    public sealed partial class StiSimpleImageEditorWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;

        #endregion

        #region Properties
        /// <summary>
        /// The current selection; null after Remove, or when the window was built from null bytes.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        public byte[] ImageBytes
        {
            get
            {
                // With no image there are no bytes, so callers must handle null.
                if (Image == null) return null;

                using (MemoryStream ms = new MemoryStream())
                {
                    // Re-encodes to PNG on every read, whatever format the image was loaded from,
                    // so each get returns a new array.
                    Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            Title = StiLocalization.Get("PropertyMain", "Image");

            // Ampersands mark access keys in localized button text and would otherwise show
            // literally.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            buttonOpen.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open"), PlacementMode.Bottom);
            buttonRemove.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Remove"), PlacementMode.Bottom);
        }

        private void DoScaling()
        {
            buttonOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            buttonRemove.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
        }
        #endregion

        #region Handlers Events
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled stops the key from routing further once the window is closing.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The report is flagged even if the image did not change; with no report loaded, only
            // the dialog result is set.
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (WForms.OpenFileDialog dialog = new WForms.OpenFileDialog())
                {
                    dialog.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    dialog.RestoreDirectory = true;
                    if (dialog.ShowDialog() == WForms.DialogResult.OK)
                    {
                        // A file that fails to load throws here, before Image is assigned, so the
                        // previous image and preview stay in place.
                        Image = Stimulsoft.Report.Helpers.StiImageHelper.FromFile(dialog.FileName, 100, 100);

                        imageExample.Source = this.Image.GetImageSource();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user instead of propagating out of the click handler.
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }

        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            Image = null;
            imageExample.Source = null;
        }
        #endregion

        #region Constructors
        public StiSimpleImageEditorWindow(StiDesignerControl designerControl, System.Drawing.Image image)
        {
            this.InitializeComponent();
            // In the XAML designer, runtime setup such as icons and localization is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.Image = image;
            this.imageExample.Source = image.GetImageSource();

            DoScaling();
            Localize();
        }

        public StiSimpleImageEditorWindow(StiDesignerControl designerControl, byte[] bytes)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;

            if (bytes != null)
            {
                // The stream is left undisposed, because GDI+ needs the stream for the image's
                // lifetime. A decode failure here throws out of the constructor.
                this.Image = System.Drawing.Image.FromStream(new MemoryStream(bytes));

                try
                {
                    // The preview is decoded separately from a second stream over the same bytes,
                    // so the WPF preview and the GDI+ image do not share a stream position.
                    BitmapImage bmp = new BitmapImage();
                    bmp.BeginInit();
                    bmp.StreamSource = new MemoryStream(bytes);
                    bmp.EndInit();

                    this.imageExample.Source = bmp;
                }
                catch { }
            }

            DoScaling();
            Localize();
        }
        #endregion
    }
}
