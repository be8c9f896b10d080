/*
 * A WPF dialog for editing an electronic signature component in the report designer. It has two
 * modes: typed (full name and initials shown in a chosen signature font) or drawn (ink strokes
 * plus an optional image and text). Edits go straight into the signature object passed to the
 * constructor. The constructor first clones that object, and closing without OK copies the clone's
 * values back. Build pushes the signature's state into the controls, and UpdateProperties selects
 * the tab for the current mode and lays out its preview. Saved signatures can be stored in a
 * cache, which is listed in a drop-down that loads lazily and reloads after each save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Images;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;
using StiSignatureCacheButton = Stimulsoft.Report.Wpf.ControlsV2.StiSignatureCacheButton;

namespace Stimulsoft.Report.WpfDesign.Components
{
    /// <summary>
    /// Interaction logic for StiElectronicSignatureEditorWindow.xaml
    /// </summary>
    public sealed partial class StiElectronicSignatureEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The designer hosting the edited component; OK marks its report as modified and asks it
        /// to refresh the signature.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// The signature being edited; handlers write into it directly while the window is open,
        /// not only on OK.
        /// </summary>
        private StiElectronicSignature signature;
        /// <summary>
        /// A clone taken in the constructor before any edit, used by This_Closed to restore the
        /// signature when the dialog is not confirmed.
        /// </summary>
        private StiElectronicSignature defaultSignature;
        /// <summary>
        /// Set only by ButtonOK_Click before it closes the window; This_Closed reads it to choose
        /// between saving the ink colour and reverting the signature.
        /// </summary>
        private bool isDialogResult;
        /// <summary>
        /// True while UpdateProperties writes the name and initials boxes, so their TextChanged
        /// handlers skip the write-back and preview refresh triggered by that programmatic change.
        /// </summary>
        private bool lockType;
        /// <summary>
        /// Starts true so the first opening of the load drop-down reads the cache; a save sets it
        /// again and an opening clears it.
        /// </summary>
        private bool needToUpdateCache = true;
        #endregion

        #region Methods
        /// <summary>
        /// Fills every caption, tooltip and watermark from the localization tables. The constructor
        /// calls it before Build because UpdateFullNameExample shows these watermarks as
        /// placeholder previews.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiSignature");

            // Removes every '&' from the localized button captions, the character WinForms-style
            // strings use to mark access keys.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonPaintColor.Localize();

            this.buttonInsertImage.ToolTip = StiLocalization.Get("Signature", "InsertImage");
            this.buttonSetText.ToolTip = StiLocalization.Get("Signature", "InsertText");
            this.buttonPaintColor.Text = StiLocalization.Get("Signature", "UseBrush");
            this.buttonPaintColor.ToolTip = StiLocalization.Get("Signature", "UseBrush");
            this.labelCacheNoItems.Text = StiLocalization.Get("Signature", "NoSavedItems");

            this.labelFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
            this.labelInitials.Text = StiLocalization.Get("PropertyMain", "Initials");
            this.textBoxFullName.Watermark = StiLocalization.Get("PropertyMain", "FullName");

            // Derives an initials watermark from the localized full-name watermark only when it is
            // exactly two space-separated words: "Full Name" gives "FN". Any other word count
            // leaves the initials watermark unchanged.
            var split = this.textBoxFullName.Watermark.Split(' ');
            if (split != null && split.Length == 2)
            {
                this.textBoxInitials.Watermark = split[0].Substring(0, 1) + split[1].Substring(0, 1);
            }
            this.dropDownButtonChangeStyle.Header = StiLocalization.Get("ChartRibbon", "Style");
            this.pageSelectStyle.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            this.pageDraw.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            this.buttonClear.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), System.Windows.Controls.Primitives.PlacementMode.Top);
            this.buttonSaveSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Top);
            this.buttonLoadSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Top);
        }

        /// <summary>
        /// Assigns the toolbar and button icons from the shared image sets. It runs in the
        /// constructor before the first layout.
        /// </summary>
        private void DoScaling()
        {
            this.buttonPaintColor.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());

            StiControlsWpfImages.InitImage(StiReportWpfImages.Editor.Text(), this.imageButtonSetText);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.Image(), this.imageButtonInsertImage);
            this.buttonClear.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent());
            this.buttonSaveSignature.Content = StiControlsWpfImages.ToImage(StiReportWpfImages.Editor.ExportSignature());
            this.buttonLoadSignature.Header = StiControlsWpfImages.ToImage(StiReportWpfImages.Editor.ImportSignature());
        }

        /// <summary>
        /// Copies the signature into the controls. The two byte arrays are decoded as bitmaps: the
        /// drawn ink becomes the canvas background, and the inserted image becomes the icon. Both
        /// are decoded before UpdateProperties because that method reads the icon's Source to size
        /// it.
        /// </summary>
        private void Build()
        {
            // Cleared first so a signature without drawn ink, or with bytes that fail to decode,
            // shows an empty canvas instead of the previous picture.
            this.inkCanvasDrawDrawingAreaImage.Source = null;
            if (this.signature.Draw.Image != null)
            {
                try
                {
                    var ms = new MemoryStream(signature.Draw.Image);
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();
                    this.inkCanvasDrawDrawingAreaImage.Source = bitmap;
                }
                catch { }
            }
            this.textBoxDrawText.Text = this.signature.Text.Text;

            // Same pattern for the inserted image: reset, then decode, with failures leaving the
            // icon empty.
            this.imageDrawIcon.Source = null;
            if (this.signature.Image.Image != null)
            {
                try
                {
                    var ms = new MemoryStream(signature.Image.Image);
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();
                    this.imageDrawIcon.Source = bitmap;
                }
                catch { }
            }

            // The order matters. Mode-specific layout comes first, then the typed-name preview
            // (which also writes the text boxes back into the signature), then the save button
            // state, which depends on the tab UpdateProperties selected.
            this.UpdateProperties();
            this.UpdateFullNameExample();
            this.UpdateSaveSignatureState();
        }

        /// <summary>
        /// Shows the controls for the signature's current mode and selects the matching tab, index
        /// 0 for Type and 1 for Draw. Other mode values change nothing.
        /// </summary>
        private void UpdateProperties()
        {
            switch (this.signature.Mode)
            {
                case StiSignatureMode.Type:
                    this.buttonSaveSignature.IsEnabled = true;
                    this.buttonLoadSignature.IsEnabled = true;

                    // lockType suppresses the TextChanged handlers so setting these boxes does not
                    // recurse into UpdateFullNameExample while both fields are only half updated.
                    this.lockType = true;
                    this.textBoxFullName.Text = this.signature.Type.FullName;
                    this.textBoxInitials.Text = this.signature.Type.Initials;
                    this.lockType = false;

                    // Both preview labels share the font resolved from the selected signature
                    // style.
                    this.labelPreviewInitials.FontFamily = this.labelPreviewFullName.FontFamily = StiWpfSignatureHelper.GetFont(this.signature.Type.Style);

                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureMode.Draw:
                    this.buttonSaveSignature.IsEnabled = true;
                    this.buttonLoadSignature.IsEnabled = true;

                    // The component's paint rectangle is the area the image is sized against in
                    // the stretch cases below.
                    var rect = this.signature.GetPaintRectangle(true, false);
                    //Image
                    if (this.signature.Image.Image != null)
                    {
                        // Stretch without aspect ratio fills the whole paint rectangle; a 200×80
                        // rectangle gives a 200×80 icon.
                        if (this.signature.Image.Stretch && !this.signature.Image.AspectRatio)
                        {
                            this.imageDrawIcon.Width = rect.Width;
                            this.imageDrawIcon.Height = rect.Height;
                            this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                            this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Stretch;

                        }
                        else
                        {
                            // Reached only when Image.Image is not null, which relies on Build or
                            // ButtonInsertImage_Click having already decoded it into
                            // imageDrawIcon.Source; if that decode failed, Source is null and the
                            // size is zero.
                            var bitmap = this.imageDrawIcon.Source as BitmapImage;
                            // Without stretch, the icon keeps the bitmap's pixel size and the
                            // image's own alignment decides where it sits.
                            var sizeImage = bitmap != null ? new Size(bitmap.PixelWidth, bitmap.PixelHeight) : new Size(0, 0);

                            // Stretch with aspect ratio forces a square whose side is the shorter
                            // side of the rectangle; a 200×80 rectangle gives 80×80.
                            if (this.signature.Image.Stretch && this.signature.Image.AspectRatio)
                            {
                                var minSide = Math.Min(rect.Width, rect.Height);
                                sizeImage = new Size(minSide, minSide);
                            }

                            this.imageDrawIcon.Width = sizeImage.Width;
                            this.imageDrawIcon.Height = sizeImage.Height;
                            switch (this.signature.Image.HorAlignment)
                            {
                                case StiHorAlignment.Left:
                                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Left;
                                    break;

                                case StiHorAlignment.Center:
                                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Center;
                                    break;

                                case StiHorAlignment.Right:
                                    this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Right;
                                    break;

                            }
                            switch (this.signature.Image.VertAlignment)
                            {
                                case StiVertAlignment.Top:
                                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Top;
                                    break;

                                case StiVertAlignment.Center:
                                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Center;
                                    break;

                                case StiVertAlignment.Bottom:
                                    this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Bottom;
                                    break;

                            }
                        }
                    }

                    //Text
                    this.textBoxDrawText.Text = this.signature.Text.Text;

                    // Maps the text's horizontal alignment onto TextAlignment; Width becomes
                    // Justify.
                    switch (this.signature.Text.HorAlignment)
                    {
                        case StiTextHorAlignment.Left:
                            this.textBoxDrawText.TextAlignment = TextAlignment.Left;
                            break;

                        case StiTextHorAlignment.Right:
                            this.textBoxDrawText.TextAlignment = TextAlignment.Right;
                            break;

                        case StiTextHorAlignment.Center:
                            this.textBoxDrawText.TextAlignment = TextAlignment.Center;
                            break;

                        case StiTextHorAlignment.Width:
                            this.textBoxDrawText.TextAlignment = TextAlignment.Justify;
                            break;
                    }
                    switch (this.signature.Text.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            this.textBoxDrawText.VerticalContentAlignment = VerticalAlignment.Top;
                            break;

                        case StiVertAlignment.Center:
                            this.textBoxDrawText.VerticalContentAlignment = VerticalAlignment.Center;
                            break;

                        case StiVertAlignment.Bottom:
                            this.textBoxDrawText.VerticalContentAlignment = VerticalAlignment.Bottom;
                            break;
                    }
                    // Copies the System.Drawing font onto the WPF text box. Bold maps to SemiBold,
                    // not Bold.
                    this.textBoxDrawText.FontFamily = new FontFamily(this.signature.Text.Font.Name);
                    // Font sizes are in points (1/72 inch), while WPF sizes are in
                    // device-independent units (1/96 inch). Multiplying by 4/3 converts them: 12
                    // pt becomes 16.
                    this.textBoxDrawText.FontSize = this.signature.Text.Font.Size * 4f / 3f;
                    this.textBoxDrawText.FontWeight = this.signature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
                    this.textBoxDrawText.FontStyle = this.signature.Text.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                    this.textBoxDrawText.TextDecorations = this.signature.Text.Font.Underline ? TextDecorations.Underline : null;

                    this.textBoxDrawText.Foreground = this.signature.Text.Color.ToWpfBrush();

                    this.tabControl.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// Rasterizes the ink canvas to PNG bytes. The bitmap is a fixed 370×110 pixels, so at 96
        /// dpi it covers the canvas's top-left 370×110 units, and anything outside that is cut off.
        /// </summary>
        private byte[] GetImageButesFromSignature()
        {
            // The canvas size cancels out of this expression, so each value works out to 96 dpi
            // whenever the size is nonzero; at that resolution one pixel equals one WPF unit.
            var dpiValueX = this.inkCanvasDrawDrawingArea.ActualWidth * 96d / this.inkCanvasDrawDrawingArea.ActualWidth;
            var dpiValueY = this.inkCanvasDrawDrawingArea.ActualHeight * 96d / this.inkCanvasDrawDrawingArea.ActualHeight;

            var bitmapImage = new RenderTargetBitmap(370, 110, dpiValueX, dpiValueY, PixelFormats.Pbgra32);
            bitmapImage.Render(this.inkCanvasDrawDrawingArea);
            var encoder = new PngBitmapEncoder();
            using (var memoryStream = new MemoryStream())
            {
                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                encoder.Save(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Builds one button per cached signature inside the load drop-down. Each button carries
        /// its cache item in Tag for the click and delete handlers. A null or empty cache only
        /// shows the "no saved items" label.
        /// </summary>
        private async Task FillCacheSignaturesAsync()
        {
            var listSignatures = StiSignatureCache.Load();
            if (listSignatures != null && listSignatures.Count > 0)
            {
                this.labelCacheNoItems.Visibility = Visibility.Collapsed;
                const int width = 370;

                // The panel is the 370-unit item width plus 55 more: 425.
                var newWidth = width;
                newWidth += 55;
                this.panelCache.Width = newWidth;

                foreach (var item in listSignatures)
                {
                    // Typed items get a 60-unit-high preview and drawn items 110. The grid is not
                    // hit-testable, so clicks reach the button rather than the preview.
                    var grid = new Grid {Width = 370, Height = item.SignatureType == StiSignatureMode.Type ? 60 : 110, IsHitTestVisible = false};

                    var button = new StiSignatureCacheButton { Content = grid, Tag = item, Margin = new Thickness(0, 0, 0, 6) };
                    button.ButtonDeleteClick += ButtonItem_ButtonDeleteClick;
                    button.Click += this.ButtonItem_Click;

                    #region Types
                    switch (item.SignatureType)
                    {
                        case StiSignatureMode.Type:
                            // An empty full name or initials is previewed with the fixed
                            // placeholders "Full Name" and "FN" in light grey; real values are
                            // shown in black.
                            var tbFullName = new TextBlock { Text = string.IsNullOrEmpty(item.SelectStyleFullName) ? "Full Name" : item.SelectStyleFullName, Foreground = string.IsNullOrEmpty(item.SelectStyleFullName) ? Brushes.LightGray : Brushes.Black, FontSize = 24 };
                            var tbInitials = new TextBlock { Text = string.IsNullOrEmpty(item.SelectStyleInitials) ? "FN" : item.SelectStyleInitials, Foreground = string.IsNullOrEmpty(item.SelectStyleInitials) ? Brushes.LightGray : Brushes.Black, FontSize = 24, Margin = new Thickness(12, 0, 0, 0) };

                            tbFullName.FontFamily = tbInitials.FontFamily = StiWpfSignatureHelper.GetFont(item.SelectStyleStyle);

                            var panelStack = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Orientation = Orientation.Horizontal };

                            panelStack.Children.Add(tbFullName);
                            panelStack.Children.Add(tbInitials);

                            grid.Children.Add(panelStack);
                            break;

                        case StiSignatureMode.Draw:
                            // Drawn items layer up to three children in one grid: the inserted
                            // image, the ink bitmap, then the text, each added only when present.
                            if (item.ImageImage != null)
                            {
                                var bitmap = new BitmapImage();
                                bitmap.BeginInit();
                                bitmap.StreamSource = new MemoryStream(item.ImageImage);
                                bitmap.EndInit();

                                var image = new Image { Source = bitmap };
                                // Stretch with aspect ratio uses UniformToFill and plain stretch
                                // uses Fill; without stretch the image keeps its natural size.
                                if (item.ImageStretch)
                                {
                                    image.Stretch = item.ImageAspectRatio ? Stretch.UniformToFill : Stretch.Fill;
                                }
                                else
                                {
                                    image.Stretch = Stretch.None;
                                }

                                switch (item.ImageHorAlignment)
                                {
                                    case StiHorAlignment.Left:
                                        image.HorizontalAlignment = HorizontalAlignment.Left;
                                        break;

                                    case StiHorAlignment.Center:
                                        image.HorizontalAlignment = HorizontalAlignment.Center;
                                        break;

                                    case StiHorAlignment.Right:
                                        image.HorizontalAlignment = HorizontalAlignment.Right;
                                        break;
                                }
                                switch (item.ImageVertAlignment)
                                {
                                    case StiVertAlignment.Top:
                                        image.VerticalAlignment = VerticalAlignment.Top;
                                        break;

                                    case StiVertAlignment.Center:
                                        image.VerticalAlignment = VerticalAlignment.Center;
                                        break;

                                    case StiVertAlignment.Bottom:
                                        image.VerticalAlignment = VerticalAlignment.Bottom;
                                        break;
                                }

                                grid.Children.Add(image);
                            }

                            if (item.SignatureImageBytes != null)
                            {
                                var bitmap = new BitmapImage();
                                bitmap.BeginInit();
                                bitmap.StreamSource = new MemoryStream(item.SignatureImageBytes);
                                bitmap.EndInit();

                                // The ink bitmap is shown at half its pixel size and stretched to
                                // fill that box: a 370×110 image appears at 185×55.
                                var image = new Image
                                {
                                    Width = bitmap.PixelWidth / 2,
                                    Height = bitmap.PixelHeight / 2,
                                    Source = bitmap,
                                    Stretch = Stretch.Fill
                                };

                                grid.Children.Add(image);
                            }

                            if (!string.IsNullOrEmpty(item.TextText))
                            {
                                var text = new TextBlock
                                {
                                    Text = item.TextText,
                                    Foreground = item.TextColor.ToWpfBrush(),
                                    FontFamily = new FontFamily(item.TextFont.Name),
                                    FontSize = item.TextFont.Size * 4f / 3f,
                                };
                                // The cached font's style is a flag set, so bold and italic are
                                // tested bitwise; underline is not applied in this preview.
                                if ((item.TextFont.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                                {
                                    text.FontWeight = FontWeights.SemiBold;
                                }

                                if ((item.TextFont.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                                {
                                    text.FontStyle = FontStyles.Italic;
                                }

                                switch (item.TextHorAlignment)
                                {
                                    case StiTextHorAlignment.Left:
                                        text.TextAlignment = TextAlignment.Left;
                                        break;

                                    case StiTextHorAlignment.Right:
                                        text.TextAlignment = TextAlignment.Right;
                                        break;

                                    case StiTextHorAlignment.Center:
                                        text.TextAlignment = TextAlignment.Center;
                                        break;

                                    case StiTextHorAlignment.Width:
                                        text.TextAlignment = TextAlignment.Justify;
                                        break;
                                }

                                switch (item.TextVertAlignment)
                                {
                                    case StiVertAlignment.Top:
                                        text.VerticalAlignment = VerticalAlignment.Top;
                                        break;

                                    case StiVertAlignment.Center:
                                        text.VerticalAlignment = VerticalAlignment.Center;
                                        break;

                                    case StiVertAlignment.Bottom:
                                        text.VerticalAlignment = VerticalAlignment.Bottom;
                                        break;
                                }

                                grid.Children.Add(text);
                            }
                            break;
                    }
                    #endregion

                    this.panelLoadSignatures.Children.Add(button);
                    // Yields to the dispatcher after each item, so the progress indicator animates
                    // and items appear one by one instead of the UI freezing on a large cache.
                    await Task.Delay(3);
                }
            }
            else
            {
                this.labelCacheNoItems.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds the style picker on its first opening, with one button per value of the style
        /// enum and the value in Tag. Every opening then refreshes the sample text to the current
        /// full name and initials.
        /// </summary>
        private void FillStyles()
        {
            // The buttons are created only while the panel is empty, so reopening the drop-down
            // reuses them and only updates their text.
            if (this.panelStyles.Children.Count == 0)
            {
                var values = Enum.GetValues(typeof(StiSignatureStyle));
                foreach (StiSignatureStyle style in values)
                {
                    var tbFullName = new TextBlock { Foreground = Brushes.Black, FontSize = 24 };
                    var tbInitials = new TextBlock { Foreground = Brushes.Black, FontSize = 24, Margin = new Thickness(12, 0, 0, 0) };
                    tbFullName.FontFamily = tbInitials.FontFamily = StiWpfSignatureHelper.GetFont(style);

                    var panelStack = new StackPanel { Margin = new Thickness(12, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center, Orientation = Orientation.Horizontal };

                    panelStack.Children.Add(tbFullName);
                    panelStack.Children.Add(tbInitials);

                    var button = new StiSignatureCacheButton { Height = 48, ShowDeleteButton = Visibility.Collapsed, Margin = new Thickness(0, 0, 0, 6), Content = panelStack, Tag = style };
                    button.Click += this.MenuItemStyles_Click;

                    this.panelStyles.Children.Add(button);
                }
                ((StiSignatureCacheButton)this.panelStyles.Children[this.panelStyles.Children.Count - 1]).Margin = new Thickness(0);
            }

            foreach (StiSignatureCacheButton button in this.panelStyles.Children)
            {
                var panelStack = (StackPanel)button.Content;
                var tbFullName = (TextBlock)panelStack.Children[0];
                var tbInitials = (TextBlock)panelStack.Children[1];

                tbFullName.Text = this.signature.Type.FullName;
                tbInitials.Text = this.signature.Type.Initials;

                // With both name and initials empty, each sample shows the localized "full name"
                // text and, when it has two words, their first letters, e.g. "Full Name" and "FN".
                if (string.IsNullOrEmpty(this.signature.Type.FullName) && string.IsNullOrEmpty(this.signature.Type.Initials))
                {
                    tbFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
                    var split = tbFullName.Text.Split(' ');
                    if (split != null && split.Length == 2)
                    {
                        tbInitials.Text = split[0].Substring(0, 1) + split[1].Substring(0, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the two preview labels from the text boxes and writes both values back into
        /// the signature. The rule for each label: own text in black if present; otherwise the
        /// watermark in light grey if the other box is also empty; otherwise blank.
        /// </summary>
        private void UpdateFullNameExample()
        {
            if (this.textBoxFullName.Text.Length == 0)
            {
                if (this.textBoxInitials.Text.Length == 0)
                {
                    this.labelPreviewFullName.Text = this.textBoxFullName.Watermark;
                    this.labelPreviewFullName.Foreground = Brushes.LightGray;
                }
                else
                {
                    this.labelPreviewFullName.Text = string.Empty;
                    this.labelPreviewFullName.Foreground = Brushes.Black;
                }
            }
            else
            {
                this.labelPreviewFullName.Text = this.textBoxFullName.Text;
                this.labelPreviewFullName.Foreground = Brushes.Black;
            }

            // Assigns only on a real change, so an unchanged value is not written again.
            if (this.signature.Type.FullName != this.textBoxFullName.Text)
            {
                this.signature.Type.FullName = this.textBoxFullName.Text;
            }


            if (this.textBoxInitials.Text.Length == 0)
            {
                if (this.textBoxFullName.Text.Length == 0)
                {
                    this.labelPreviewInitials.Text = this.textBoxInitials.Watermark;
                    this.labelPreviewInitials.Foreground = Brushes.LightGray;
                }
                else
                {
                    this.labelPreviewInitials.Text = string.Empty;
                    this.labelPreviewInitials.Foreground = Brushes.Black;
                }
            }
            else
            {
                this.labelPreviewInitials.Text = this.textBoxInitials.Text;
                this.labelPreviewInitials.Foreground = Brushes.Black;
            }

            if (this.signature.Type.Initials != this.textBoxInitials.Text)
            {
                this.signature.Type.Initials = this.textBoxInitials.Text;
            }
        }

        /// <summary>
        /// Tab 0 (typed) allows saving only when a name or initials has been entered; tab 1 (drawn)
        /// always allows it, even with an empty canvas.
        /// </summary>
        private void UpdateSaveSignatureState()
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.buttonSaveSignature.IsEnabled = !string.IsNullOrEmpty(this.textBoxFullName.Text) || !string.IsNullOrEmpty(this.textBoxInitials.Text);
                    break;

                case 1:
                    this.buttonSaveSignature.IsEnabled = true;
                    break;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs once: it unsubscribes itself, then wires the brush toggle, so toggle changes made
        /// before the window loaded do not reach these handlers.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            // The brush toggle decides whether the ink canvas accepts input, through
            // ButtonPaint_Checked and ButtonPaint_Unchecked.
            this.buttonPaintColor.Checked += this.ButtonPaint_Checked;
            this.buttonPaintColor.Unchecked += this.ButtonPaint_Unchecked;

            if (this.tabControl.SelectedIndex == 0)
            {
                this.textBoxFullName.Focus();
            }
        }

        /// <summary>
        /// Escape closes the window without setting isDialogResult, so This_Closed reverts every
        /// edit just as Cancel does.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// On OK, only the chosen ink colour is persisted to the settings store. Every other close
        /// restores the mode, drawn image, image, text and typed-style fields from the clone.
        /// Properties not listed here keep their edited values.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            if (this.isDialogResult)
            {
                StiSettings.Set("ElectronicSignatureEditorForm", "DrawColor", StiColorHelper.ToHex(this.buttonPaintColor.SelectedColor, true));
                StiSettings.Save();
            }
            else
            {
                this.signature.Mode = this.defaultSignature.Mode;
                this.signature.Draw.Image = this.defaultSignature.Draw.Image;

                this.signature.Image.Image = this.defaultSignature.Image.Image;
                this.signature.Image.Stretch = this.defaultSignature.Image.Stretch;
                this.signature.Image.AspectRatio = this.defaultSignature.Image.AspectRatio;
                this.signature.Image.VertAlignment = this.defaultSignature.Image.VertAlignment;
                this.signature.Image.HorAlignment = this.defaultSignature.Image.HorAlignment;

                this.signature.Text.Text = this.defaultSignature.Text.Text;
                this.signature.Text.HorAlignment = this.defaultSignature.Text.HorAlignment;
                this.signature.Text.VertAlignment = this.defaultSignature.Text.VertAlignment;
                this.signature.Text.Font = this.defaultSignature.Text.Font;
                this.signature.Text.Color = this.defaultSignature.Text.Color;

                this.signature.Type.FullName = this.defaultSignature.Type.FullName;
                this.signature.Type.Initials = this.defaultSignature.Type.Initials;
                this.signature.Type.Style = this.defaultSignature.Type.Style;
                this.signature.Type.CustomFont = this.defaultSignature.Type.CustomFont;
            }
        }

        /// <summary>
        /// isDialogResult must be set before Close, because Close raises This_Closed, which would
        /// otherwise revert the signature. The designer refresh runs after the window has closed.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.isDialogResult = true;

            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            this.Close();

            StiWpfDesignerUpdate.Update(this.designerControl, this.signature);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Removes the item's button from its panel and deletes the item from the cache. The cache
        /// flag is not touched because the visible list already matches the stored one.
        /// </summary>
        private void ButtonItem_ButtonDeleteClick(object sender, EventArgs e)
        {
            var button = (StiSignatureCacheButton)sender;
            var item = (StiSignatureCacheItem)button.Tag;
            ((StackPanel)button.Parent).Children.Remove(button);
            StiSignatureCache.DeleteAndSave(item);
        }

        /// <summary>
        /// Loads a cached signature into the edited one and closes the drop-down by unchecking it.
        /// </summary>
        private void ButtonItem_Click(object sender, RoutedEventArgs e)
        {
            this.buttonLoadSignature.IsChecked = false;
            var button = (StiSignatureCacheButton)sender;
            var item = (StiSignatureCacheItem)button.Tag;

            this.signature.Mode = item.SignatureType;
            this.signature.Text.Text = item.TextText;
            // The font is cloned, so the signature does not share a Font instance with the cached
            // item.
            this.signature.Text.Font = (System.Drawing.Font)item.TextFont.Clone();
            this.signature.Text.Color = item.TextColor;
            this.signature.Text.HorAlignment = item.TextHorAlignment;
            this.signature.Text.VertAlignment = item.TextVertAlignment;

            this.signature.Image.Stretch = item.ImageStretch;
            this.signature.Image.AspectRatio = item.ImageAspectRatio;
            this.signature.Image.HorAlignment = item.ImageHorAlignment;
            this.signature.Image.VertAlignment = item.ImageVertAlignment;
            this.signature.Image.Image = item.ImageImage;

            this.signature.Type.FullName = item.SelectStyleFullName;
            this.signature.Type.Initials = item.SelectStyleInitials;
            this.signature.Type.Style = item.SelectStyleStyle;
            this.signature.Type.CustomFont = item.SelectStyleCustomFont;

            this.signature.Draw.Image = item.SignatureImageBytes;

            // Build refreshes all controls, including switching tabs if the loaded mode differs.
            this.Build();
        }

        /// <summary>
        /// After each stroke, the canvas is rasterized into the signature's Draw.Image and shown as
        /// the canvas background, and the live strokes are cleared. The bitmap takes the strokes'
        /// place, so nothing is drawn twice.
        /// </summary>
        private void SignatureDrawingArea_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            this.signature.Draw.Image = this.GetImageButesFromSignature();

            this.inkCanvasDrawDrawingAreaImage.Source = null;
            if (this.signature.Draw.Image != null)
            {
                try
                {
                    var ms = new MemoryStream(this.signature.Draw.Image);
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();
                    this.inkCanvasDrawDrawingAreaImage.Source = bitmap;
                }
                catch
                {
                    this.inkCanvasDrawDrawingAreaImage.Source = null;
                    this.signature.Draw.Image = null;
                }
            }

            this.inkCanvasDrawDrawingArea.Strokes.Clear();
        }

        private void ButtonPaint_Checked(object sender, RoutedEventArgs e)
        {
            this.inkCanvasDrawDrawingArea.IsHitTestVisible = true;//With interaction
        }

        private void ButtonPaint_Unchecked(object sender, RoutedEventArgs e)
        {
            this.inkCanvasDrawDrawingArea.IsHitTestVisible = false;
        }

        /// <summary>
        /// Turns off the brush and removes the image, the ink and the text in both the signature
        /// and the controls; the typed name and initials are left alone.
        /// </summary>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            this.signature.Image.Image = null;
            this.signature.Draw.Image = null;
            this.signature.Text.Text = string.Empty;
            this.imageDrawIcon.Source = null;
            this.inkCanvasDrawDrawingAreaImage.Source = null;

            this.textBoxDrawText.Text = string.Empty;
            this.inkCanvasDrawDrawingArea.Strokes.Clear();
        }

        /// <summary>
        /// Adds the current signature to the cache, then clears the list and marks it stale, so the
        /// next opening of the load drop-down rebuilds it including the new item.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = new StiSignatureCacheItem(this.signature);
            StiSignatureCache.AddAndSave(item);
            this.needToUpdateCache = true;
            this.panelLoadSignatures.Children.Clear();

            StiMessageBox.Show(this, StiLocalization.Get("Signature", "SignatureSavedSuccessfully"), StiLocalization.Get("Components", "StiSignature"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Rebuilds the cached-signature list only when marked stale. The flag is cleared before
        /// the awaits, so reopening the drop-down during a load does not start a second one.
        /// </summary>
        private async void ButtonLoadSignature_Opened(object sender, RoutedEventArgs e)
        {
            if (!this.needToUpdateCache)
                return;

            //Clear all items
            this.panelLoadSignatures.Children.Clear();

            this.needToUpdateCache = false;

            this.progressLoadSignature.IsActive = true;
            // The short delay lets the progress indicator render before the items start loading.
            await Task.Delay(30);
            await this.FillCacheSignaturesAsync();
            this.progressLoadSignature.IsActive = false;
        }

        /// <summary>
        /// The colour picker passes the selected colour as sender; it becomes the colour of new ink
        /// strokes.
        /// </summary>
        private void ButtonPaintColor_SelectedColorChanged(object sender, EventArgs e)
        {
            this.inkCanvasDrawDrawingArea.DefaultDrawingAttributes.Color = (Color)(sender);
        }

        /// <summary>
        /// Opens the text editor on the signature's Text part. The editor changes that object
        /// directly, and on confirmation the text box is restyled from it.
        /// </summary>
        private void ButtonSetText_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            var editor = new StiSignatureTextEditorWindow(this.signature.Text) { Owner = this };
            if (editor.ShowDialog() == true)
            {
                this.textBoxDrawText.Text = this.signature.Text.Text;
                // Here the alignment positions the text box itself. Width has no case, so it
                // leaves the current horizontal alignment as it is.
                switch (this.signature.Text.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        this.textBoxDrawText.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case StiTextHorAlignment.Center:
                        this.textBoxDrawText.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case StiTextHorAlignment.Right:
                        this.textBoxDrawText.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }
                switch (this.signature.Text.VertAlignment)
                {
                    case StiVertAlignment.Top:
                        this.textBoxDrawText.VerticalAlignment = VerticalAlignment.Top;
                        break;

                    case StiVertAlignment.Center:
                        this.textBoxDrawText.VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case StiVertAlignment.Bottom:
                        this.textBoxDrawText.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                }

                this.textBoxDrawText.Foreground = this.signature.Text.Color.ToWpfBrush();
                this.textBoxDrawText.FontFamily = new FontFamily(this.signature.Text.Font.Name);
                this.textBoxDrawText.FontSize = this.signature.Text.Font.Size * 4f / 3f;
                this.textBoxDrawText.FontWeight = this.signature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
                this.textBoxDrawText.FontStyle = this.signature.Text.Font.Italic ? FontStyles.Italic : FontStyles.Normal;

                this.textBoxDrawText.TextDecorations = this.signature.Text.Font.Underline ? TextDecorations.Underline : null;
            }
        }

        /// <summary>
        /// Opens the image editor on the signature's Image part. On confirmation the new bytes are
        /// decoded into the icon, and UpdateProperties then lays it out by its stretch and
        /// alignment settings.
        /// </summary>
        private void ButtonInsertImage_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            var editor = new StiSignatureImageEditorWindow(this.signature.Image) { Owner = this };
            if (editor.ShowDialog() == true)
            {
                if (this.signature.Image.Image != null)
                {
                    // Unlike Build, this decode has no try block, so invalid image bytes raise an
                    // exception here.
                    var ms = new MemoryStream(this.signature.Image.Image);
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();

                    this.imageDrawIcon.Source = bitmap;
                }

                this.UpdateProperties();
            }
        }

        /// <summary>
        /// Keeps the signature's mode in step with the selected tab, then re-lays out the controls
        /// and re-checks the save button.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.signature.Mode = StiSignatureMode.Type;
                    // Moving focus onto the label takes focus away from whichever control held it
                    // in the other tab.
                    this.labelFullName.Focus(); //To take focus from the other window
                    break;

                case 1:
                    this.signature.Mode = StiSignatureMode.Draw;
                    break;
            }

            this.UpdateProperties();
            this.UpdateSaveSignatureState();
        }

        /// <summary>
        /// Applies the style stored in the clicked button's Tag, updates both previews' font and
        /// closes the style drop-down.
        /// </summary>
        private void MenuItemStyles_Click(object sender, RoutedEventArgs e)
        {
            var button = (StiSignatureCacheButton)sender;
            this.signature.Type.Style = (StiSignatureStyle)button.Tag;

            this.labelPreviewInitials.FontFamily = this.labelPreviewFullName.FontFamily = StiWpfSignatureHelper.GetFont(this.signature.Type.Style);

            this.dropDownButtonChangeStyle.ClosePopup();
        }

        /// <summary>
        /// Ignored while lockType is set; otherwise every keystroke refreshes the previews, writes
        /// back into the signature and re-evaluates the save button.
        /// </summary>
        private void TextBoxFullName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lockType) return;
            this.UpdateFullNameExample();
            this.UpdateSaveSignatureState();
        }

        private void TextBoxInitials_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lockType) return;
            this.UpdateFullNameExample();
            this.UpdateSaveSignatureState();
        }

        private void DropDownButtonChangeStyle_Opened(object sender, RoutedEventArgs e)
        {
            this.FillStyles();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stops right after InitializeComponent in the XAML designer, so design-time rendering
        /// needs no signature. At run time the signature is cloned before anything can change it,
        /// so the clone holds the state to restore on cancel.
        /// </summary>
        public StiElectronicSignatureEditorWindow(StiWpfDesignerControl designerControl, StiElectronicSignature signature)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.designerControl = designerControl;
            this.signature = signature;

            this.defaultSignature = (StiElectronicSignature)this.signature.Clone();

            this.DoScaling();
            this.Localize();

            // Restores the last confirmed ink colour. A stored colour whose alpha is 0 is made
            // fully opaque, because ink with zero alpha would be invisible.
            var color = StiSettings.GetStr("ElectronicSignatureEditorForm", "DrawColor", "");
            if (!string.IsNullOrEmpty(color))
            {
                var drawingColor = StiColor.Get(color);
                if (drawingColor.A == 0)
                {
                    drawingColor = System.Drawing.Color.FromArgb(255, drawingColor);
                }

                this.buttonPaintColor.SelectedBrush = drawingColor.ToWpfBrush();
            }

            // Build runs only after Localize, because the previews fall back to the watermarks
            // Localize sets.
            this.Build();

            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}
