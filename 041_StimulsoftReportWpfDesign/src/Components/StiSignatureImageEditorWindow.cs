/*
 * Edits the image, alignment, stretch and aspect-ratio settings of a signature image object that
 * is passed to the constructor, inside a WPF dialog window. The constructor stores that object,
 * sets localized captions and button icons, and waits for the Loaded event to copy the object's
 * current values into the controls. Toolbar toggles and checkbox clicks recompute the preview's
 * size and alignment through UpdateImageState. The chosen image is kept as raw file bytes, and
 * nothing is written back to the object until Insert is pressed, so Cancel, Escape or closing the
 * window leave it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.IO;
using Microsoft.Win32;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Components
{
    /// <summary>
    /// Interaction logic for StiSignatureImageEditorWindow.xaml
    /// </summary>
    public partial class StiSignatureImageEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// The object being edited; it is read in This_Loaded and written only in
        /// ButtonInsert_Click.
        /// </summary>
        private Stimulsoft.Report.Components.IStiSignatureImage signatureImage;

        /// <summary>
        /// While true, the six alignment click handlers return without changing anything; it is set
        /// only for the span of This_Loaded that fills the controls.
        /// </summary>
        private bool locked = false;
        /// <summary>
        /// Encoded bytes of the current image, or null when there is none. Insert stores these
        /// bytes, not the preview bitmap, so bytes that failed to decode are still written back.
        /// </summary>
        private byte[] imageBuffer = null;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiImage");
            this.buttonInsert.Content = StiLocalization.Get("PropertyMain", "Insert");
            // Ampersands in the localized text are stripped before it becomes the button content.
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.buttonOpen.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Open"));
            this.buttonHorLeft.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft"));
            this.buttonHorCenter.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter"));
            this.buttonHorRight.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight"));
            this.buttonVertTop.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignTop"));
            this.buttonVertCenter.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignMiddle"));
            this.buttonVertBottom.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignBottom"));
            this.buttonRemove.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove"));
            this.checkBoxAspectRatio.Content = StiLocalization.Get("PropertyMain", "AspectRatio");
            this.checkBoxStretch.Content = StiLocalization.Get("PropertyMain", "Stretch");
        }

        /// <summary>
        /// Fills the open, remove and six alignment buttons with their icon images.
        /// </summary>
        private void DoScaling()
        {
            this.buttonOpen.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());

            this.buttonHorLeft.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignLeft());
            this.buttonHorCenter.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignCenter());
            this.buttonHorRight.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignRight());
            this.buttonVertTop.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignTop());
            this.buttonVertCenter.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignMiddle());
            this.buttonVertBottom.Content = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Editor.AlignBottom());
        }

        /// <summary>
        /// Sizes and aligns the preview image inside rectIcon from the current checkbox and toggle
        /// states, and does nothing while there is no preview source.
        /// </summary>
        private void UpdateImageState()
        {
            if (this.imageDrawIcon.Source == null) return;

            // Stretch without aspect ratio fills rectIcon's laid-out size and uses Stretch on both
            // axes, so the alignment toggles have no effect in this case.
            if (this.checkBoxStretch.IsChecked == true && this.checkBoxAspectRatio.IsChecked == false)
            {
                this.imageDrawIcon.Width = this.rectIcon.ActualWidth;
                this.imageDrawIcon.Height = this.rectIcon.ActualHeight;
                this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else
            {
                // All sources this class assigns are BitmapImage instances, which derive from
                // BitmapSource, so the cast holds for them.
                BitmapSource imageSource = (BitmapSource)this.imageDrawIcon.Source;
                // Without stretch the preview keeps its pixel size; for example, a 300x100 pixel
                // image gets Width 300 and Height 100.
                Size size = new Size(imageSource.PixelWidth, imageSource.PixelHeight);

                if (this.checkBoxStretch.IsChecked == true && this.checkBoxAspectRatio.IsChecked == true)
                {
                    // Stretch with aspect ratio makes a square from the smaller side of rectIcon;
                    // for example, a 200x120 area gives a 120x120 box.
                    double sizeValue = Math.Min(this.rectIcon.ActualWidth, this.rectIcon.ActualHeight);
                    size = new Size(sizeValue, sizeValue);
                }

                this.imageDrawIcon.Width = size.Width;
                this.imageDrawIcon.Height = size.Height;

                // When no horizontal toggle is checked this falls through to Right, and the
                // vertical chain below falls through to Bottom in the same way.
                if (this.buttonHorLeft.IsChecked == true)
                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Left;
                else if (this.buttonHorCenter.IsChecked == true)
                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Center;
                else
                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Right;

                if (this.buttonVertTop.IsChecked == true)
                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Top;
                else if (this.buttonVertCenter.IsChecked == true)
                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Center;
                else
                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Bottom;
            }
        }
        #endregion

        /// <summary>
        /// Removes itself from Loaded so the copy runs only once, mirrors the object's settings
        /// into the controls, then decodes its image bytes for the preview.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);

            this.locked = true;
            // A toggle is checked only on an exact enum match, so any other value leaves all three
            // unchecked, and the preview and Insert then treat it as Right or Bottom.
            this.buttonHorLeft.IsChecked = this.signatureImage.HorAlignment == StiHorAlignment.Left;
            this.buttonHorCenter.IsChecked = this.signatureImage.HorAlignment == StiHorAlignment.Center;
            this.buttonHorRight.IsChecked = this.signatureImage.HorAlignment == StiHorAlignment.Right;
            this.buttonVertTop.IsChecked = this.signatureImage.VertAlignment == StiVertAlignment.Top;
            this.buttonVertCenter.IsChecked = this.signatureImage.VertAlignment == StiVertAlignment.Center;
            this.buttonVertBottom.IsChecked = this.signatureImage.VertAlignment == StiVertAlignment.Bottom;

            this.checkBoxAspectRatio.IsChecked = this.signatureImage.AspectRatio;
            this.checkBoxStretch.IsChecked = this.signatureImage.Stretch;

            // The buffer starts as the object's own image, so pressing Insert without opening a
            // file writes that same image back.
            this.imageBuffer = this.signatureImage.Image;
            if (this.imageBuffer != null)
            {
                // Decoding happens in EndInit, so unreadable bytes throw there; the preview is
                // then cleared while imageBuffer keeps the bytes.
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(this.imageBuffer);
                    image.EndInit();
                    this.imageDrawIcon.Source = image;
                }
                catch
                {
                    this.imageDrawIcon.Source = null;
                }
            }
            this.locked = false;

            // Runs after locked is cleared and the source is set, so the first preview reflects
            // the loaded settings.
            UpdateImageState();
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult and without touching the edited
        /// object.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;                
                this.Close();
            }
        }

        /// <summary>
        /// Copies the buffer and all settings onto the object, then sets DialogResult to true,
        /// which closes a window opened with ShowDialog.
        /// </summary>
        private void ButtonInsert_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.signatureImage.Image = this.imageBuffer;
            // GetValueOrDefault turns an indeterminate checkbox state into false.
            this.signatureImage.AspectRatio = this.checkBoxAspectRatio.IsChecked.GetValueOrDefault();
            this.signatureImage.Stretch = this.checkBoxStretch.IsChecked.GetValueOrDefault();
            // The Left, Center, then Right priority matches UpdateImageState, so the stored
            // alignment is the one the preview showed.
            if (this.buttonHorLeft.IsChecked.GetValueOrDefault())
                this.signatureImage.HorAlignment = StiHorAlignment.Left;
            else if (this.buttonHorCenter.IsChecked.GetValueOrDefault())
                this.signatureImage.HorAlignment = StiHorAlignment.Center;
            else
                this.signatureImage.HorAlignment = StiHorAlignment.Right;
            if (this.buttonVertTop.IsChecked.GetValueOrDefault())
                this.signatureImage.VertAlignment = StiVertAlignment.Top;
            else if (this.buttonVertCenter.IsChecked.GetValueOrDefault())
                this.signatureImage.VertAlignment = StiVertAlignment.Center;
            else
                this.signatureImage.VertAlignment = StiVertAlignment.Bottom;
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;            
            this.Close();
        }

        /// <summary>
        /// Reads the whole chosen file into the buffer; if the user cancels the file dialog,
        /// nothing changes.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif";
            if (dialog.ShowDialog() == true)
            {
                // If reading the file throws, the exception is swallowed, and imageBuffer and the
                // preview keep their previous values because the assignment never runs.
                try
                {
                    this.imageBuffer = File.ReadAllBytes(dialog.FileName);
                    if (this.imageBuffer != null)
                    {                        
                        try
                        {
                            // Same decode as in This_Loaded, so a file that is not a decodable
                            // image clears the preview but its bytes stay in imageBuffer.
                            BitmapImage image = new BitmapImage();
                            image.BeginInit();
                            image.StreamSource = new MemoryStream(this.imageBuffer);
                            image.EndInit();                            
                            this.imageDrawIcon.Source = image;
                        }
                        catch
                        {
                            this.imageDrawIcon.Source = null;
                        }

                        // Resizes the new preview from the current toggles and checkboxes.
                        UpdateImageState();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Clears both the buffer and the preview, so a later Insert stores null as the image; no
        /// refresh is needed because UpdateImageState returns at once without a source.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.imageBuffer = null;
            this.imageDrawIcon.Source = null;
        }

        /// <summary>
        /// Each alignment handler makes its button the only checked one of its group of three, so
        /// the group acts like radio buttons, and then refreshes the preview.
        /// </summary>
        private void ButtonHorLeft_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonHorLeft.IsChecked = true;
            this.buttonHorCenter.IsChecked = false;
            this.buttonHorRight.IsChecked = false;
            UpdateImageState();
        }

        private void ButtonHorCenter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonHorLeft.IsChecked = false;
            this.buttonHorCenter.IsChecked = true;
            this.buttonHorRight.IsChecked = false;
            UpdateImageState();
        }

        private void ButtonHorRight_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonHorLeft.IsChecked = false;
            this.buttonHorCenter.IsChecked = false;
            this.buttonHorRight.IsChecked = true;
            UpdateImageState();
        }

        /// <summary>
        /// The vertical group follows the same pattern as the horizontal one, using the Top, Center
        /// and Bottom toggles.
        /// </summary>
        private void ButtonVertTop_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonVertTop.IsChecked = true;
            this.buttonVertCenter.IsChecked = false;
            this.buttonVertBottom.IsChecked = false;
            UpdateImageState();
        }

        private void ButtonVertCenter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonVertTop.IsChecked = false;
            this.buttonVertCenter.IsChecked = true;
            this.buttonVertBottom.IsChecked = false;
            UpdateImageState();
        }

        private void ButtonVertBottom_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.locked) return;

            this.buttonVertTop.IsChecked = false;
            this.buttonVertCenter.IsChecked = false;
            this.buttonVertBottom.IsChecked = true;
            UpdateImageState();
        }

        /// <summary>
        /// The checkbox handlers have no locked check; the checkbox state has already changed when
        /// Click fires, so they only need to recompute the preview.
        /// </summary>
        private void CheckBoxAspectRatio_Click(object sender, RoutedEventArgs e)
        {
            UpdateImageState();
        }

        private void CheckBoxStretch_Click(object sender, RoutedEventArgs e)
        {
            UpdateImageState();
        }

        /// <summary>
        /// Stores the edited object, sets captions and icons, and leaves copying its values to
        /// This_Loaded. The object is first dereferenced there, so a null argument fails at load
        /// time rather than here.
        /// </summary>
        public StiSignatureImageEditorWindow(Stimulsoft.Report.Components.IStiSignatureImage signatureImage)
        {
            InitializeComponent();

            this.signatureImage = signatureImage;

            Localize();
            DoScaling();

            // By the time Loaded is raised, the window has been laid out, so rectIcon's
            // ActualWidth and ActualHeight are set when This_Loaded first calls UpdateImageState.
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }
    }
}
