/*
 * Provides a modal editor that changes a PDF digital signature element's appearance in place while
 * the report designer previews each change. The constructor snapshots the element into a clone,
 * fills the controls from the element in Build, and from then on every combo box, checkbox,
 * drawing, image or button handler writes straight to the live element and calls
 * StiWpfDesignerUpdate.Update. Build and the handlers share the lockChanged flag so that filling
 * the controls does not echo back into the element. When the window closes, This_Closed copies the
 * snapshot's values back unless Save set isDialogResult first, so Escape, Cancel and the title bar
 * all undo the edits.
 */
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StiReportSignature = Stimulsoft.Report.Components.StiPdfDigitalSignatureElement;

namespace Stimulsoft.Report.WpfDesign.Components
{
    /// <summary>
    /// Interaction logic for StiPdfDigitalSignatureElementEditorWindow.xaml
    /// </summary>
    public sealed partial class StiPdfDigitalSignatureElementEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Host designer; it is passed to every StiWpfDesignerUpdate.Update call, and Save marks
        /// its Report as modified.
        /// </summary>
        private StiWpfDesignerControl designerControl;

        /// <summary>
        /// Live element being edited; each handler writes to it at once rather than on Save.
        /// </summary>
        private StiReportSignature signature;

        /// <summary>
        /// Clone taken before any edit; This_Closed restores six properties from it when the window
        /// closes without Save.
        /// </summary>
        private StiReportSignature defaultSignature;

        /// <summary>
        /// Set only by Save, before Close, so that This_Closed keeps the edits instead of reverting
        /// them.
        /// </summary>
        private bool isDialogResult;

        /// <summary>
        /// While true, the combo box and checkbox handlers return at once, so control changes made
        /// by Build are not written back to the element or pushed to the designer.
        /// </summary>
        private bool lockChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Order matters: Localize must add the four combo box items before Build selects index 0
        /// to 3. In design mode, returning right after InitializeComponent leaves the fields unset
        /// and never touches the element.
        /// </summary>
        public StiPdfDigitalSignatureElementEditorWindow(StiWpfDesignerControl designerControl, StiReportSignature signature)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.signature = signature;
            // The clone gives This_Closed the original values; the live element changes on every
            // edit, so it cannot serve as that record.
            this.defaultSignature = (StiReportSignature)signature.Clone();

            this.inkCanvasDrawDrawingArea.DefaultDrawingAttributes.Color = System.Windows.Media.Colors.Black;

            this.DoScaling();
            this.Localize();
            this.Build();

            // The static ThemeChanged event keeps a reference to this window until This_Closed
            // unsubscribes. The direct call after subscribing runs the handler once for the
            // current theme.
            StiUXTheme.ThemeChanged += new EventHandler(this.StiUXTheme_ThemeChanged);
            this.StiUXTheme_ThemeChanged(null, null);
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiPdfDigitalSignatureElement");
            this.labelTitle.Text = StiLocalization.Get("Signature", "PdfDigitalSignatureTitle");

            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            // Removes every '&' from the localized Cancel text so no literal ampersand shows on
            // the button.
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            this.groupObjects.Header = StiLocalization.Get("QueryBuilder", "Objects");
            this.groupLabels.Header = StiLocalization.Get("Chart", "Labels");
            this.rectImage.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");

            // The selected index is saved and restored around adding the items. The order Text,
            // Draw, Image, None must match indices 0 to 3 used by Build and
            // ComboBoxType_SelectionChanged.
            int index = this.comboBoxType.SelectedIndex;
            this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiPdfDigitalSignatureAppearanceTypeText"));
            this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiPdfDigitalSignatureAppearanceTypeDraw"));
            this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiPdfDigitalSignatureAppearanceTypeImage"));
            this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiPdfDigitalSignatureAppearanceTypeNone"));
            this.comboBoxType.SelectedIndex = index;

            this.checkBoxDate.Content = StiLocalization.Get("FormFormatEditor", "Date");
            this.checkBoxName.Content = StiLocalization.Get("PropertyMain", "Name");
            this.checkBoxLabels.Content = StiLocalization.Get("PropertyMain", "Labels");
            this.checkBoxLocation.Content = StiLocalization.Get("PropertyMain", "Location");
            this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
            this.checkBoxDistinguishedName.Content = StiLocalization.Get("PropertyMain", "DistinguishedName");
            this.checkBoxReason.Content = StiLocalization.Get("PropertyMain", "Reason");
            this.checkBoxLogo.Content = StiLocalization.Get("PropertyMain", "Logo");

            this.buttonImageOpen.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Buttons", "Open")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonImageRemove.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonPaintClear.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Gui", "monthcalendar_clearbutton")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Sets the icon images on the paint-clear, image-open and image-remove buttons.
        /// </summary>
        private void DoScaling()
        {
            this.buttonPaintClear.Content = StiControlsWpfImages.Actions.Remove().ToImage();
            this.buttonImageOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonImageRemove.Content = StiControlsWpfImages.Actions.Remove().ToImage();
        }

        /// <summary>
        /// Copies the element into the controls and then, with the lock released, calls the type
        /// handler once to set panel visibility and refresh the designer.
        /// </summary>
        private void Build()
        {
            // Options is a flags value, and each checkbox reflects one bit. For example, Options =
            // Name | Logo checks only Name and Logo.
            var rights = this.signature.Options;
            this.lockChanged = true;
            this.checkBoxName.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Name);
            this.checkBoxDate.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Date);
            this.checkBoxReason.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Reason);
            this.checkBoxDistinguishedName.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.DistinguishedName);
            this.checkBoxLocation.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Location);
            this.checkBoxLabels.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Labels);
            this.checkBoxLogo.IsChecked = rights.HasFlag(Report.Components.StiPdfDigitalSignatureAppearanceOptions.Logo);
            // RightToLeft is a separate bool property, not one of the Options flags.
            this.checkBoxRightToLeft.IsChecked = this.signature.RightToLeft;

            // Stored drawing bytes are decoded into the preview under the ink canvas. A decode
            // failure is swallowed and leaves that preview empty.
            if (this.signature.SignatureDrawBytes != null)
            {
                try
                {
                    var imageDraw = new System.Windows.Media.Imaging.BitmapImage();
                    imageDraw.BeginInit();
                    imageDraw.StreamSource = new MemoryStream(this.signature.SignatureDrawBytes);
                    imageDraw.EndInit();
                    this.inkCanvasDrawDrawingAreaImage.Source = imageDraw;
                    this.rectImage.ShowText = Visibility.Collapsed;
                }
                catch
                {
                }
            }
            else
            {
                this.rectImage.ShowText = Visibility.Visible;
            }

            // The image check runs after the drawing check and sets rectImage.ShowText in both
            // branches, so it decides the drop placeholder's final state.
            if (this.signature.SignatureImageBytes != null)
            {
                try
                {
                    var imageBitmap = new System.Windows.Media.Imaging.BitmapImage();
                    imageBitmap.BeginInit();
                    imageBitmap.StreamSource = new MemoryStream(this.signature.SignatureImageBytes);
                    imageBitmap.EndInit();
                    this.image.Source = imageBitmap;
                    this.rectImage.ShowText = Visibility.Collapsed;
                }
                catch
                {
                }
            }
            else
            {
                this.rectImage.ShowText = Visibility.Visible;
            }

            // Maps the enum to the combo box positions added in Localize. Because lockChanged is
            // still true, this selection does not reach ComboBoxType_SelectionChanged.
            switch (this.signature.Appearance)
            {
                case StiPdfDigitalSignatureAppearanceType.Text:
                    this.comboBoxType.SelectedIndex = 0;
                    break;

                case StiPdfDigitalSignatureAppearanceType.Draw:
                    this.comboBoxType.SelectedIndex = 1;
                    break;

                case StiPdfDigitalSignatureAppearanceType.Image:
                    this.comboBoxType.SelectedIndex = 2;
                    break;

                case StiPdfDigitalSignatureAppearanceType.None:
                    this.comboBoxType.SelectedIndex = 3;
                    break;
            }
            this.lockChanged = false;

            this.ComboBoxType_SelectionChanged(null, null);
        }

        /// <summary>
        /// Escape closes without setting isDialogResult, so This_Closed reverts the element just as
        /// Cancel does.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Has an empty body. It is subscribed in the constructor and removed in This_Closed.
        /// </summary>
        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs for every way of closing the window. Without Save, it restores appearance, options,
        /// RightToLeft, BreakWord and both byte arrays from the snapshot.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            // Removes the handler from the static event so the event no longer references the
            // closed window.
            StiUXTheme.ThemeChanged -= new EventHandler(this.StiUXTheme_ThemeChanged);
            if (!this.isDialogResult)
            {
                this.signature.RightToLeft = this.defaultSignature.RightToLeft;
                this.signature.Appearance = this.defaultSignature.Appearance;
                this.signature.Options = this.defaultSignature.Options;
                this.signature.BreakWord = this.defaultSignature.BreakWord;
                this.signature.SignatureImageBytes = this.defaultSignature.SignatureImageBytes;
                this.signature.SignatureDrawBytes = this.defaultSignature.SignatureDrawBytes;
            }
        }

        /// <summary>
        /// Sets the element's Appearance from the selected index and shows only the panel for that
        /// mode. Draw shows the ink panel and Image shows the image panel, and both of those modes
        /// also show the Objects group. Text and None hide all three. Any other index, such as -1,
        /// changes Appearance not at all but still hides them.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.lockChanged) return;
            var isDraw = false;
            var isImage = false;
            var isGroupObjectsVisible = false;
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0:
                    this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Text;
                    break;

                case 1:
                    this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Draw;
                    isGroupObjectsVisible = true;
                    isDraw = true;
                    break;

                case 2:
                    this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Image;
                    isGroupObjectsVisible = true;
                    isImage = true;
                    break;

                case 3:
                    this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.None;
                    break;
            }

            this.panelRootDraw.Visibility = isDraw.ToVisibility();
            this.panelRootImage.Visibility = isImage.ToVisibility();
            this.groupObjects.Visibility = isGroupObjectsVisible.ToVisibility();

            // Every type change is previewed at once. It is undone on close unless Save was
            // pressed.
            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// isDialogResult must be set before Close, because Close raises Closed synchronously and
        /// This_Closed reads the flag to decide whether to revert.
        /// </summary>
        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.isDialogResult = true;

            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            this.Close();
            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Rasterizes the ink canvas into PNG bytes at a fixed size of 740 by 212 pixels,
        /// regardless of the canvas's on-screen size.
        /// </summary>
        private byte[] GetImageButesFromSignature()
        {
            //Get DPI user settings
            var dpiX = this.inkCanvasDrawDrawingArea.ActualWidth * 96 / this.inkCanvasDrawDrawingArea.ActualWidth;
            // For any non-zero canvas size the size cancels out, so each value is 96. The bitmap
            // below is therefore created at 192 DPI.
            var dpiY = this.inkCanvasDrawDrawingArea.ActualHeight * 96 / this.inkCanvasDrawDrawingArea.ActualHeight;

            //Render the image from InkCanvas
            System.Windows.Media.Imaging.RenderTargetBitmap bmp = new System.Windows.Media.Imaging.RenderTargetBitmap(740, 212, dpiX * 2, dpiY * 2, System.Windows.Media.PixelFormats.Pbgra32);
            // Pbgra32 keeps transparency, so areas with no strokes stay transparent in the PNG.
            bmp.Render(this.inkCanvasDrawDrawingArea);

            //Create a BitmapEncoder and add the RenderTargetBitmap
            System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bmp));
            // The stream is only a staging buffer. ToArray copies its contents before the stream
            // is disposed.
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                var result = ms.ToArray();
                return result;
            }
        }

        /// <summary>
        /// Runs after each finished stroke. The whole canvas is rendered to bytes and shown as an
        /// image, and then the strokes are cleared, so the element only ever holds the rasterized
        /// drawing.
        /// </summary>
        private void SignatureDrawingArea_StrokeCollected(object sender, System.Windows.Controls.InkCanvasStrokeCollectedEventArgs e)
        {
            // The render reads the canvas as it stands, before the preview source is reset and
            // before the strokes are cleared.
            this.signature.SignatureDrawBytes = this.GetImageButesFromSignature();
            this.inkCanvasDrawDrawingAreaImage.Source = null;
            if (this.signature.SignatureDrawBytes != null)
            {
                try
                {
                    var imageDraw = new System.Windows.Media.Imaging.BitmapImage();
                    imageDraw.BeginInit();
                    imageDraw.StreamSource = new MemoryStream(this.signature.SignatureDrawBytes);
                    imageDraw.EndInit();
                    this.inkCanvasDrawDrawingAreaImage.Source = imageDraw;
                }
                catch
                {
                    // If the PNG cannot be decoded, both the preview and the stored bytes are
                    // dropped, so the element never keeps a drawing the preview could not show.
                    this.inkCanvasDrawDrawingAreaImage.Source = null;
                    this.signature.SignatureDrawBytes = null;
                }
            }

            // After this, the canvas holds no strokes. Only the stored PNG bytes and the preview
            // image represent the drawing.
            this.inkCanvasDrawDrawingArea.Strokes.Clear();

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Clears the stored drawing and its preview. No strokes need clearing, because each
        /// collected stroke is already removed.
        /// </summary>
        private void ButtonPaintClear_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.signature.SignatureDrawBytes = null;
            this.inkCanvasDrawDrawingAreaImage.Source = null;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// A cancelled dialog returns before anything changes. Otherwise the chosen file's bytes go
        /// onto the element and are decoded for the preview.
        /// </summary>
        private void ButtonImageOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif"
            };

            if (!dialog.ShowDialog().GetValueOrDefault())
                return;

            // Read or decode errors are swallowed, and the designer is refreshed afterward either
            // way.
            try
            {
                this.signature.SignatureImageBytes = File.ReadAllBytes(dialog.FileName);
                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(this.signature.SignatureImageBytes);
                image.EndInit();
                this.image.Source = image;
                this.rectImage.ShowText = Visibility.Collapsed;
            }
            catch
            {
            }

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Accepts the drag as soon as one non-null dropped path has an image extension, compared
        /// in lower case, so "LOGO.PNG" qualifies as ".png". If no path qualifies, or the data is
        /// not a file drop, the effect is None.
        /// </summary>
        private void RectImage_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop, false)) return;
            var arrayFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (arrayFiles != null)
            {
                foreach (var filePath in arrayFiles.Where(f => f != null))
                {
                    var ext = Path.GetExtension(filePath).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsImageType(ext))
                    {
                        e.Effects = DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy;
                        return;
                    }
                }
            }
            e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Loads at most one file: the first non-null path with an image extension. Non-image paths
        /// are skipped. If no path qualifies, nothing changes.
        /// </summary>
        private void RectImage_Drop(object sender, DragEventArgs e)
        {
            var arrayFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (arrayFiles == null) return;
            foreach (var file in arrayFiles.Where(f => f != null))
            {
                var ext = Path.GetExtension(file).ToLowerInvariant();
                if (StiResourceTypeHelper.IsImageType(ext))
                {
                    // Only drops onto the image area itself are loaded. Any other sender ends the
                    // loop without changes.
                    if (sender != this.rectImage)
                        break;

                    try
                    {
                        // StiImageHelper.TryBytesFromFile supplies the bytes. If they are null or
                        // cannot be decoded, the exception lands in the catch, which ends the
                        // drop.
                        this.signature.SignatureImageBytes = StiImageHelper.TryBytesFromFile(file);
                        var image = new System.Windows.Media.Imaging.BitmapImage();
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(this.signature.SignatureImageBytes);
                        image.EndInit();
                        this.image.Source = image;
                        this.rectImage.ShowText = Visibility.Collapsed;
                        break;
                    }
                    catch
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking the drop area opens the same file dialog as the open button.
        /// </summary>
        private void RectImage_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ButtonImageOpen_Click(sender, e);
        }

        /// <summary>
        /// Clears the stored image and its preview and shows the drop placeholder text again.
        /// </summary>
        private void ButtonImageRemove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.signature.SignatureImageBytes = null;
            this.rectImage.ShowText = Visibility.Visible;
            this.image.Source = null;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Name bit. For example, with Options = Name | Date, unchecking gives
        /// Date. An indeterminate (null) check state counts as unchecked.
        /// </summary>
        private void CheckBoxName_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;

            if (this.checkBoxName.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Name;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Name;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Date bit. For example, with Options = Name | Date, unchecking gives
        /// Name.
        /// </summary>
        private void CheckBoxDate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;

            if (this.checkBoxDate.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Date;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Date;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Reason bit and leaves the other bits unchanged.
        /// </summary>
        private void CheckBoxReason_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;

            if (this.checkBoxReason.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Reason;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Reason;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the DistinguishedName bit and leaves the other bits unchanged.
        /// </summary>
        private void CheckBoxDistinguishedName_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;
            if (this.checkBoxDistinguishedName.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.DistinguishedName;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.DistinguishedName;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Location bit and leaves the other bits unchanged.
        /// </summary>
        private void CheckBoxLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;
            if (this.checkBoxLocation.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Location;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Location;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Labels bit and leaves the other bits unchanged.
        /// </summary>
        private void CheckBoxLabels_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;
            if (this.checkBoxLabels.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Labels;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Labels;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Sets or clears the Logo bit and leaves the other bits unchanged.
        /// </summary>
        private void CheckBoxLogo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;
            if (this.checkBoxLogo.IsChecked.GetValueOrDefault())
                this.signature.Options |= Report.Components.StiPdfDigitalSignatureAppearanceOptions.Logo;
            else
                this.signature.Options &= ~Report.Components.StiPdfDigitalSignatureAppearanceOptions.Logo;

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }

        /// <summary>
        /// Writes the bool property directly, with null treated as false. This_Closed restores it
        /// from the snapshot unless Save was pressed.
        /// </summary>
        private void CheckBoxRightToLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChanged)
                return;
            this.signature.RightToLeft = this.checkBoxRightToLeft.IsChecked.GetValueOrDefault();

            StiWpfDesignerUpdate.Update(designerControl, this.signature);
        }
        #endregion
    }
}
