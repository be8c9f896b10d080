/*
 * Edits a report signature component in place from a WPF tool window with three tab modes: a typed
 * full name and initials in a chosen signature font, a drawing area that layers ink strokes, an
 * inserted image and text, and a digital-signature placeholder. The constructor stores a Clone of
 * the signature as a snapshot, and every edit then writes straight into the live signature object.
 * Closing by any route other than OK copies the snapshot's values back in This_Closed. Build and
 * UpdateProperties push the signature's state into the controls, and a tab change sets the
 * signature type and calls UpdateProperties again. Signatures can be saved to StiSignatureCache
 * and reloaded from it; the cached list is rebuilt lazily, only when its drop-down opens after a
 * save.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ObtaFen.Designer;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudSignatureEditorWindow : StiWpfInplaceToolWindow
	{
        #region Fields
        /// <summary>
        /// Designer that hosts the edited component; ButtonOK_Click marks its report modified and
        /// redraws it.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// The live signature being edited; handlers change its properties immediately rather than
        /// on OK.
        /// </summary>
        private StiSignature signature;
        /// <summary>
        /// Snapshot cloned in the constructor before any edit. This_Closed restores the live
        /// signature from it when the window closes without OK.
        /// </summary>
        private StiSignature defaultSignature;
        /// <summary>
        /// Starts true so the first opening of the load drop-down fills the cache list. It is
        /// cleared once the list is built and set again after each save, so the list is rebuilt
        /// only when its contents may have changed.
        /// </summary>
        private bool needToUpdateCache = true;
        /// <summary>
        /// Set only by ButtonOK_Click, before Close, so This_Closed keeps the edits; Escape, Cancel
        /// or any other close leaves it false and triggers the revert.
        /// </summary>
        private bool isDialogResult;
        #endregion

        #region Methods
        /// <summary>
        /// Sets all captions, tooltips and watermarks from localization. It must run before Build,
        /// because the name previews that Build refreshes read textBoxFullName.Watermark.
        /// </summary>
        public override void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiSignature");
            // Removes the ampersand from the localized button captions so it does not show as
            // literal text in the buttons.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonPaintColor.Localize();

            this.labelDigitalSignature.Text = StiLocalization.Get("Signature", "DigitalSignatureEmptyWatermark");
            this.labelButtonInsertImage.Text = StiLocalization.Get("Signature", "InsertImage");
            this.buttonInsertImage.ToolTip = StiLocalization.Get("Signature", "InsertImage");
            this.labelButtonSetText.Text = StiLocalization.Get("Signature", "InsertText");
            this.buttonSetText.ToolTip = StiLocalization.Get("Signature", "InsertText");
            this.buttonPaintColor.Text = StiLocalization.Get("Signature", "UseBrush");
            this.buttonPaintColor.ToolTip = StiLocalization.Get("Signature", "UseBrush");
            this.labelCacheNoItems.Text = StiLocalization.Get("Signature", "NoSavedItems");

            this.labelFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
            this.labelInitials.Text = StiLocalization.Get("PropertyMain", "Initials");

            this.textBoxFullName.Watermark = StiLocalization.Get("PropertyMain", "FullName");
            // Derives the initials watermark from the localized full-name watermark, one letter
            // per word. For example, "Full Name" splits into two words and gives "FN". Any other
            // word count leaves the initials watermark unchanged.
            var words = this.textBoxFullName.Watermark.Split(' ');
            if (words != null && words.Length == 2)
            {
                this.textBoxInitials.Watermark = words[0].Substring(0, 1) + words[1].Substring(0, 1);
            }

            this.dropDownButtonChangeStyle.Header = StiLocalization.Get("ChartRibbon", "Style");
            this.pageSelectStyle.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            this.pageDraw.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            this.pageDigitalSignature.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDigitalSignature");

            // These three tooltips go through StiToolTipHelper with right placement, unlike the
            // plain string tooltips set above.
            this.buttonClear.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), System.Windows.Controls.Primitives.PlacementMode.Right);
            this.buttonSaveSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Right);
            this.buttonLoadSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Right);
        }

        /// <summary>
        /// Loads the icons for the toolbar and side buttons from the report image set. The save and
        /// clear buttons take the image as Content, while the load drop-down takes it as Header.
        /// </summary>
        private void DoScale()
        {
            this.buttonPaintColor.Icon = StiReportWpfImages.Signature.Brush().ToReportWpfImage();
            StiReportWpfImages.InitImage(this.imageButtonSetText, StiReportWpfImages.Signature.Text());
            StiReportWpfImages.InitImage(this.imageButtonInsertImage, StiReportWpfImages.Signature.Image());
            this.buttonClear.Content = StiReportWpfImages.Signature.ClearContent().ToReportWpfImage();
            this.buttonSaveSignature.Content = StiReportWpfImages.Signature.Save().ToReportWpfImage();
            this.buttonLoadSignature.Header = StiReportWpfImages.Signature.Open().ToReportWpfImage();
        }

        /// <summary>
        /// Sizes the draw and digital panels to the signature's paint rectangle, decodes any stored
        /// hand-drawn image and inserted image into their preview controls, then refreshes
        /// mode-specific state. It runs from the constructor and again after a cached signature is
        /// loaded.
        /// </summary>
        private void Build()
        {
            var size = signature.GetPaintRectangle(true, false);
            this.panelDraw.Width = size.Width;
            this.panelDraw.Height = size.Height;
            this.panelDigitalSignature.Width = size.Width;
            this.panelDigitalSignature.Height = size.Height;

            // Clears the previous preview first, so bytes that are missing or fail to decode leave
            // the area empty rather than showing a stale image.
            this.inkCanvasDrawDrawingAreaImage.Source = null;
            if (signature.SignatureImageBytes != null)
            {
                try
                {
                    var signaturePreview = new BitmapImage();
                    signaturePreview.BeginInit();
                    signaturePreview.StreamSource = new MemoryStream(signature.SignatureImageBytes);
                    signaturePreview.EndInit();

                    this.inkCanvasDrawDrawingAreaImage.Source = signaturePreview;
                }
                catch
                { }
            }

            this.textBoxDrawText.Text = signature.Text.Text;

            // The inserted image is decoded into imageDrawIcon before UpdateProperties runs,
            // because UpdateProperties reads this Source to size a non-stretched image.
            this.imageDrawIcon.Source = null;
            if (signature.Image.Image != null)
            {
                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(signature.Image.Image);
                    image.EndInit();

                    this.imageDrawIcon.Source = image;
                }
                catch
                { }
            }
            UpdateProperties();

            // Called directly with null arguments to refresh the name and initials previews. The
            // handlers ignore their arguments and only call UpdateFullNameExample.
            TextBoxFullName_TextChanged(null, null);
            TextBoxInitials_TextChanged(null, null);
        }

        /// <summary>
        /// Shows the panel for the signature's current type, enables or disables save and load, and
        /// selects the matching tab: Type is index 0, Draw is 1 and DigitalSignature is 2.
        /// TabControl_SelectionChanged uses the same mapping in reverse and then calls back here.
        /// </summary>
        private void UpdateProperties()
        {
            switch (signature.SignatureType)
            {
                case StiSignatureViewType.Type:
                    this.panelDigitalSignature.Visibility = Visibility.Collapsed;
                    this.panelSelectStyle.Visibility = Visibility.Visible;
                    this.panelDraw.Visibility = Visibility.Collapsed;
                    this.toolBarSignature.Visibility = Visibility.Collapsed;
                    // Save and load stay enabled for the Type and Draw modes; only
                    // DigitalSignature disables them further down.
                    this.buttonSaveSignature.IsEnabled = true;
                    this.buttonLoadSignature.IsEnabled = true;

                    var initials = signature.Type.Initials;
                    this.textBoxFullName.Text = signature.Type.FullName;
                    this.textBoxInitials.Text = initials;
                    // Both preview labels share one font family, resolved from the selected
                    // signature style.
                    this.labelPreviewFullName.FontFamily = this.labelPreviewInitials.FontFamily = StiWpfSignatureHelper.GetFont(signature.Type.Style);

                    this.tabControl.SelectedIndex = 0;
                    break;

                case StiSignatureViewType.Draw:
                    this.panelDigitalSignature.Visibility = Visibility.Collapsed;
                    this.panelSelectStyle.Visibility = Visibility.Collapsed;
                    this.panelDraw.Visibility = Visibility.Visible;
                    this.toolBarSignature.Visibility = Visibility.Visible;
                    this.buttonSaveSignature.IsEnabled = true;
                    this.buttonLoadSignature.IsEnabled = true;

                    var size = signature.GetPaintRectangle(true, false);
                    if (signature.Image.Image != null)
                    {
                        // Stretch without keeping the aspect ratio makes the image fill the whole
                        // paint rectangle.
                        if (signature.Image.Stretch == true && signature.Image.AspectRatio == false)
                        {
                            this.imageDrawIcon.Width = size.Width;
                            this.imageDrawIcon.Height = size.Height;
                            this.imageDrawIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                            this.imageDrawIcon.VerticalAlignment = VerticalAlignment.Stretch;
                        }

                        else
                        {
                            // Reads imageDrawIcon.Source, which holds the decoded image of
                            // signature.Image.Image, as set in Build or ButtonInsertImage_Click;
                            // an image that failed to decode gives a zero size.
                            // When the image is not stretched, the pixel size of that bitmap is
                            // its display size.
                            var imageSource = this.imageDrawIcon.Source as BitmapImage;
                            var imageSize = imageSource != null ? new Size(imageSource.PixelWidth, imageSource.PixelHeight) : new Size(0, 0);

                            if (signature.Image.Stretch == true && signature.Image.AspectRatio == true)
                            {
                                // Stretch with the aspect ratio kept gives a square whose side is
                                // the shorter side of the paint rectangle. For example, a 200 by
                                // 80 rectangle gives an 80 by 80 image.
                                var ratio = Math.Min(size.Width, size.Height);
                                imageSize = new Size(ratio, ratio);
                            }

                            this.imageDrawIcon.Width = imageSize.Width;
                            this.imageDrawIcon.Height = imageSize.Height;

                            switch (signature.Image.HorAlignment)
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

                            switch (signature.Image.VertAlignment)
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

                    this.textBoxDrawText.Text = signature.Text.Text;
                    // Maps the component's text alignment onto the text box. Width becomes
                    // Justify.
                    switch (signature.Text.HorAlignment)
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

                    switch (signature.Text.VertAlignment)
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

                    this.textBoxDrawText.FontFamily = new FontFamily(signature.Text.Font.Name);
                    // Converts the font size from points to WPF device-independent units (1/96
                    // inch). For example, a 12-point font gives 12 * 4 / 3 = 16.
                    this.textBoxDrawText.FontSize = signature.Text.Font.Size * 4f / 3f;
                    // Bold is shown as SemiBold rather than Bold.
                    this.textBoxDrawText.FontWeight = signature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
                    this.textBoxDrawText.FontStyle = signature.Text.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                    this.textBoxDrawText.TextDecorations = signature.Text.Font.Underline ? TextDecorations.Underline : null;
                    this.textBoxDrawText.Foreground = signature.Text.Color.ToWpfBrush();

                    this.tabControl.SelectedIndex = 1;
                    break;

                case StiSignatureViewType.DigitalSignature:
                    this.panelDraw.Visibility = Visibility.Collapsed;
                    this.toolBarSignature.Visibility = Visibility.Collapsed;
                    this.panelDigitalSignature.Visibility = Visibility.Visible;
                    this.panelSelectStyle.Visibility = Visibility.Collapsed;
                    // The digital-signature mode has no stored image to save or load, so both
                    // buttons are disabled while it is shown.
                    this.buttonSaveSignature.IsEnabled = false;
                    this.buttonLoadSignature.IsEnabled = false;

                    this.tabControl.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// Renders the ink canvas to a bitmap the size of the signature's paint rectangle and
        /// returns it encoded as PNG bytes.
        /// </summary>
        private byte[] GetImageButesFromSignature()
        {
            var size = signature.GetPaintRectangle(true, false);
            // Each DPI value is the actual size times 96 divided by itself, which works out to 96
            // when the canvas has a nonzero size.
            var dpiX = this.inkCanvasDrawDrawingArea.ActualWidth * 96 / this.inkCanvasDrawDrawingArea.ActualWidth;
            var dpiY = this.inkCanvasDrawDrawingArea.ActualHeight * 96 / this.inkCanvasDrawDrawingArea.ActualHeight;

            // The paint rectangle size is truncated to whole pixels. For example, a width of 150.7
            // gives a 150-pixel-wide bitmap.
            var image = new RenderTargetBitmap((int)size.Width, (int)size.Height, dpiX, dpiY, PixelFormats.Pbgra32);
            image.Render(this.inkCanvasDrawDrawingArea);

            var pngBitmapEncoder = new PngBitmapEncoder();
            using (var memoryStream = new MemoryStream())
            {
                pngBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
                pngBitmapEncoder.Save(memoryStream);

                // ToArray copies the encoded bytes out before the stream is disposed, so the
                // returned array stays valid.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Builds one clickable button per saved cache item inside panelLoadSignatures. It shows
        /// each item as a preview of its typed name or its layered image and text, or shows the
        /// no-items label when the cache is null or empty.
        /// </summary>
        private async Task FillCacheSignaturesAsync()
        {
            var items = StiSignatureCache.Load();

            // Cache is not empty
            if (items != null && items.Count > 0)
            {
                this.labelCacheNoItems.Visibility = Visibility.Collapsed;
                // The cache panel is as wide as the widest saved signature plus 55. For example,
                // items 200 and 320 wide give a width of 375.
                var maxWidth = 0;
                foreach (var item in items)
                {
                    if (item.SignatureImageSize.Width > maxWidth)
                    {
                        maxWidth = item.SignatureImageSize.Width;
                    }
                }

                maxWidth += 55;
                this.panelCache.Width = maxWidth;

                foreach (var item in items)
                {
                    var panel = new Grid();
                    panel.Width = item.SignatureImageSize.Width;
                    // Each preview is half the saved height, so the list stays compact. The saved
                    // width is kept.
                    panel.Height = item.SignatureImageSize.Height / 2;
                    // The preview content ignores hit testing, so clicks anywhere on it reach the
                    // button underneath.
                    panel.IsHitTestVisible = false;

                    // The cache item travels in Tag; ButtonItem_Click and
                    // ButtonItem_ButtonDeleteClick read it back from there.
                    var button = new StiSignatureCacheButton() { Content = panel, Tag = item, Margin = new Thickness(0, 0, 0, 6) };
                    button.ButtonDeleteClick += ButtonItem_ButtonDeleteClick;
                    button.Click += ButtonItem_Click;

                    switch (item.SignatureType)
                    {
                        // Text from Style panel
                        case StiSignatureViewType.Type:
                            var textBlockFullName = new System.Windows.Controls.TextBlock()
                            {
                                Text = string.IsNullOrEmpty(item.SelectStyleFullName) ? "Full Name" : item.SelectStyleFullName,
                                Foreground = string.IsNullOrEmpty(item.SelectStyleFullName) ? Brushes.LightGray : Brushes.Black,
                                FontSize = 24
                            };

                            var textBlockInitials = new System.Windows.Controls.TextBlock()
                            {
                                Text = string.IsNullOrEmpty(item.SelectStyleInitials) ? "FN" : item.SelectStyleInitials,
                                Foreground = string.IsNullOrEmpty(item.SelectStyleInitials) ? Brushes.LightGray : Brushes.Black,
                                FontSize = 24,
                                Margin = new Thickness(12, 0, 0, 0)
                            };

                            var fontFamily = StiWpfSignatureHelper.GetFont(item.SelectStyleStyle);
                            textBlockFullName.FontFamily = fontFamily;
                            textBlockInitials.FontFamily = fontFamily;

                            var fullInitialsPanel = new StackPanel() { VerticalAlignment = VerticalAlignment.Center, Orientation = Orientation.Horizontal };
                            fullInitialsPanel.Children.Add(textBlockFullName);
                            fullInitialsPanel.Children.Add(textBlockInitials);
                            panel.Children.Add(fullInitialsPanel);
                            break;

                        // Text and image from Draw panel
                        case StiSignatureViewType.Draw:
                            // A Draw item is previewed as up to three layers in the same Grid: the
                            // inserted image, then the hand-drawn image, then the text. Later
                            // children render on top.
                            if (item.ImageImage != null)
                            {
                                var image = new BitmapImage();
                                image.BeginInit();
                                image.StreamSource = new MemoryStream(item.ImageImage);
                                image.EndInit();

                                var imageControl = new System.Windows.Controls.Image() { Source = image };
                                if (item.ImageStretch == true)
                                {
                                    // With stretch on, keeping the aspect ratio maps to
                                    // UniformToFill and ignoring it maps to Fill. With stretch
                                    // off, the image keeps its natural size and takes the
                                    // alignment below.
                                    imageControl.Stretch = item.ImageAspectRatio == true ? System.Windows.Media.Stretch.UniformToFill : System.Windows.Media.Stretch.Fill;
                                }
                                else
                                {
                                    imageControl.Stretch = System.Windows.Media.Stretch.None;
                                }

                                switch (item.ImageHorAlignment)
                                {
                                    case StiHorAlignment.Left:
                                        imageControl.HorizontalAlignment = HorizontalAlignment.Left;
                                        break;

                                    case StiHorAlignment.Center:
                                        imageControl.HorizontalAlignment = HorizontalAlignment.Center;
                                        break;

                                    case StiHorAlignment.Right:
                                        imageControl.HorizontalAlignment = HorizontalAlignment.Right;
                                        break;
                                }

                                switch (item.ImageVertAlignment)
                                {
                                    case StiVertAlignment.Top:
                                        imageControl.VerticalAlignment = VerticalAlignment.Top;
                                        break;

                                    case StiVertAlignment.Center:
                                        imageControl.VerticalAlignment = VerticalAlignment.Center;
                                        break;

                                    case StiVertAlignment.Bottom:
                                        imageControl.VerticalAlignment = VerticalAlignment.Bottom;
                                        break;
                                }

                                panel.Children.Add(imageControl);
                            }

                            if (item.SignatureImageBytes != null)
                            {
                                var handleImage = new BitmapImage();
                                handleImage.BeginInit();
                                handleImage.StreamSource = new MemoryStream(item.SignatureImageBytes);
                                handleImage.EndInit();

                                var handleImageControl = new System.Windows.Controls.Image()
                                {
                                    Width = handleImage.PixelWidth / 2,
                                    Height = handleImage.PixelHeight / 2,
                                    Source = handleImage,
                                    Stretch = System.Windows.Media.Stretch.Fill
                                };

                                panel.Children.Add(handleImageControl);
                            }

                            if (!string.IsNullOrEmpty(item.TextText))
                            {
                                var textControl = new System.Windows.Controls.TextBlock()
                                {
                                    Text = item.TextText,
                                    Foreground = item.TextColor.ToWpfBrush(),
                                    FontFamily = new FontFamily(item.TextFont.Name),
                                    FontSize = item.TextFont.Size * 4f / 3f
                                };

                                // Reads the System.Drawing font style flags directly: bit 1 is
                                // Bold and bit 2 is Italic. Both can be set at once.
                                if (((int)item.TextFont.Style & 1) == 1)
                                {
                                    textControl.FontWeight = FontWeights.SemiBold;
                                }

                                if (((int)item.TextFont.Style & 2) == 2)
                                {
                                    textControl.FontStyle = FontStyles.Italic;
                                }

                                switch (item.TextHorAlignment)
                                {
                                    case StiTextHorAlignment.Left:
                                        textControl.TextAlignment = TextAlignment.Left;
                                        break;

                                    case StiTextHorAlignment.Right:
                                        textControl.TextAlignment = TextAlignment.Right;
                                        break;

                                    case StiTextHorAlignment.Center:
                                        textControl.TextAlignment = TextAlignment.Center;
                                        break;

                                    case StiTextHorAlignment.Width:
                                        textControl.TextAlignment = TextAlignment.Justify;
                                        break;
                                }

                                switch (item.TextVertAlignment)
                                {
                                    case StiVertAlignment.Top:
                                        textControl.VerticalAlignment = VerticalAlignment.Top;
                                        break;

                                    case StiVertAlignment.Center:
                                        textControl.VerticalAlignment = VerticalAlignment.Center;
                                        break;

                                    case StiVertAlignment.Bottom:
                                        textControl.VerticalAlignment = VerticalAlignment.Bottom;
                                        break;
                                }

                                panel.Children.Add(textControl);
                            }
                            break;
                    }

                    this.panelLoadSignatures.Children.Add(button);
                    // Awaiting a short delay after each button returns control to the dispatcher,
                    // so buttons appear one by one and the window stays responsive during a long
                    // list.
                    await Task.Delay(3);
                }
            }

            // Cache is empty
            else
            {
                this.labelCacheNoItems.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds the list of signature style buttons only once, on the first opening of the style
        /// drop-down, then on every call rewrites each sample with the current full name and
        /// initials.
        /// </summary>
        private void FillStyles()
        {
            if (this.panelStyles.Children.Count == 0)
            {
                // Creates one button per StiSignatureStyle value; its Tag holds that value, which
                // MenuItemStyles_Click reads back.
                var fonts = System.Enum.GetValues(typeof(Base.SignatureFonts.StiSignatureStyle));
                foreach (Base.SignatureFonts.StiSignatureStyle font in fonts)
                {
                    var textBlockFullName = new System.Windows.Controls.TextBlock()
                    {
                        Foreground = Brushes.Black,
                        FontSize = 24
                    };

                    var textBlockInitials = new System.Windows.Controls.TextBlock()
                    {
                        Foreground = Brushes.Black,
                        FontSize = 24,
                        Margin = new Thickness(12, 0, 0, 0)
                    };

                    var fontFamily = StiWpfSignatureHelper.GetFont(font);
                    textBlockFullName.FontFamily = fontFamily;
                    textBlockInitials.FontFamily = fontFamily;

                    // Each button's content is a StackPanel whose first child is the full-name
                    // sample and whose second child is the initials sample. The update loop below
                    // relies on that child order through its casts.
                    var fullInitialsPanel = new StackPanel() { Margin = new Thickness(12, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center, Orientation = Orientation.Horizontal };
                    fullInitialsPanel.Children.Add(textBlockFullName);
                    fullInitialsPanel.Children.Add(textBlockInitials);

                    // The delete button is hidden because these entries are fixed styles, not
                    // cached items; after the loop the last button's margin is set to zero, so no
                    // gap remains under the list.
                    var button = new StiSignatureCacheButton() { ShowDeleteButton = Visibility.Collapsed, Margin = new Thickness(0, 0, 0, 6), Content = fullInitialsPanel, Tag = font };
                    button.Click += MenuItemStyles_Click;
                    this.panelStyles.Children.Add(button);
                }

                ((StiSignatureCacheButton)this.panelStyles.Children[this.panelStyles.Children.Count - 1]).Margin = new Thickness(0);
            }

            // Update text values
            foreach (StiSignatureCacheButton button in this.panelStyles.Children)
            {
                // The casts rely on every child of panelStyles being a button whose content has
                // the StackPanel layout built above.
                var panel = (StackPanel)button.Content;
                var textBlockFullName = (System.Windows.Controls.TextBlock)panel.Children[0];
                var textBlockInitials = (System.Windows.Controls.TextBlock)panel.Children[1];
                textBlockFullName.Text = signature.Type.FullName;
                textBlockInitials.Text = signature.Type.Initials;
                // When both name fields are empty, each sample shows the localized full-name label
                // and, for a two-word label, its two first letters, so the fonts can still be
                // compared.
                if (string.IsNullOrEmpty(signature.Type.FullName) &&
                    string.IsNullOrEmpty(signature.Type.Initials))
                {
                    textBlockFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
                    var words = textBlockFullName.Text.Split(' ');
                    if (words != null && words.Length == 2)
                    {
                        textBlockInitials.Text = words[0].Substring(0, 1) + words[1].Substring(0, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Updates text and color of the preview TextBlocks
        /// </summary>
        private void UpdateFullNameExample()
        {
            // Each preview label shows its own text box's text in black. If both boxes are empty,
            // it shows that box's watermark in light gray. If only its own box is empty, it shows
            // nothing. For example, an empty name with initials "AB" gives a blank full-name
            // preview and a black "AB".
            if (string.Equals(this.textBoxFullName.Text, string.Empty))
            {
                if (string.Equals(this.textBoxInitials.Text, string.Empty))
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

            // Writes the text box values back into the live signature, only when they differ;
            // This_Closed undoes this unless OK was pressed.
            if (!string.Equals(this.signature.Type.FullName, this.textBoxFullName.Text))
            {
                this.signature.Type.FullName = this.textBoxFullName.Text;
            }

            if (string.Equals(this.textBoxInitials.Text, string.Empty))
            {
                if (string.Equals(this.textBoxFullName.Text, string.Empty))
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

            if (!string.Equals(this.signature.Type.Initials, this.textBoxInitials.Text))
            {
                this.signature.Type.Initials = this.textBoxInitials.Text;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Detaches itself so it runs only on the first Loaded. It wires the brush toggle's Checked
        /// and Unchecked handlers only here, after construction is complete.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            this.buttonPaintColor.Checked += ButtonPaint_Checked;
            this.buttonPaintColor.Unchecked += ButtonPaint_Unchecked;

            // Keyboard focus goes to the name box only when the window opens in the Type mode.
            if (this.panelSelectStyle.Visibility == Visibility.Visible)
            {
                this.textBoxFullName.Focus();
            }
        }
        /// <summary>
        /// Escape closes the window without setting isDialogResult, so it acts like Cancel and the
        /// edits are reverted.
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
        /// Runs on every close. Unless OK set isDialogResult, it copies each edited field back from
        /// the snapshot, covering type, drawn bytes, image settings, text settings and typed-name
        /// settings.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            if (isDialogResult == false)
            {
                signature.SignatureType = this.defaultSignature.SignatureType;
                signature.SignatureImageBytes = this.defaultSignature.SignatureImageBytes;

                signature.Image.Image = this.defaultSignature.Image.Image;
                signature.Image.Stretch = this.defaultSignature.Image.Stretch;
                signature.Image.AspectRatio = this.defaultSignature.Image.AspectRatio;
                signature.Image.VertAlignment = this.defaultSignature.Image.VertAlignment;
                signature.Image.HorAlignment = this.defaultSignature.Image.HorAlignment;

                signature.Text.Text = this.defaultSignature.Text.Text;
                signature.Text.HorAlignment = this.defaultSignature.Text.HorAlignment;
                signature.Text.VertAlignment = this.defaultSignature.Text.VertAlignment;
                signature.Text.Font = this.defaultSignature.Text.Font;
                signature.Text.Color = this.defaultSignature.Text.Color;

                signature.Type.FullName = this.defaultSignature.Type.FullName;
                signature.Type.Initials = this.defaultSignature.Type.Initials;
                signature.Type.Style = this.defaultSignature.Type.Style;
                signature.Type.CustomFont = this.defaultSignature.Type.CustomFont;
            }
        }
        /// <summary>
        /// Sets isDialogResult before Close so This_Closed keeps the edits. It marks the report
        /// modified when one is loaded, then redraws the designer so the updated signature shows.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            isDialogResult = true;

            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            this.Close();
            this.designerControl.SimpleRedraw();
        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        /// <summary>
        /// Removes the clicked cache button from its StackPanel and deletes its item from the
        /// persisted cache. The loaded list is not rebuilt.
        /// </summary>
        private void ButtonItem_ButtonDeleteClick(object sender, EventArgs e)
        {
            var button = (StiSignatureCacheButton)sender;
            var item = (StiSignatureCacheItem)button.Tag;
            var panel = (StackPanel)button.Parent;

            panel.Children.Remove(button);
            StiSignatureCache.DeleteAndSave(item);
        }
        /// <summary>
        /// Closes the load drop-down, copies every field of the chosen cache item into the live
        /// signature, and rebuilds the window from it. Build then selects the tab for the item's
        /// type.
        /// </summary>
        private void ButtonItem_Click(object sender, RoutedEventArgs e)
        {
            this.buttonLoadSignature.IsChecked = false;

            var button = (StiSignatureCacheButton)sender;
            var item = (StiSignatureCacheItem)button.Tag;

            this.signature.SignatureType = item.SignatureType;
            this.signature.Text.Text = item.TextText;
            // The font is cloned, so the signature gets its own Font instance rather than the
            // cached item's.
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
            this.signature.SignatureImageBytes = item.SignatureImageBytes;

            this.Build();
        }
        /// <summary>
        /// Runs after each ink stroke. It renders the canvas to PNG bytes, stores them on the
        /// signature, shows them as the preview image and clears the strokes. If decoding fails,
        /// the stored bytes and the preview are both cleared.
        /// </summary>
        private void SignatureDrawingArea_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            signature.SignatureImageBytes = GetImageButesFromSignature();
            this.inkCanvasDrawDrawingAreaImage.Source = null;

            if (signature.SignatureImageBytes != null)
            {
                try
                {
                    var signaturePreview = new BitmapImage();
                    signaturePreview.BeginInit();
                    signaturePreview.StreamSource = new MemoryStream(signature.SignatureImageBytes);
                    signaturePreview.EndInit();

                    this.inkCanvasDrawDrawingAreaImage.Source = signaturePreview;
                }
                catch
                {
                    this.inkCanvasDrawDrawingAreaImage.Source = null;
                    this.signature.SignatureImageBytes = null;
                }
            }

            this.inkCanvasDrawDrawingArea.Strokes.Clear();
        }
        private void ButtonPaint_Checked(object sender, RoutedEventArgs e)
        {
            // Ink can be drawn only while the brush toggle is checked, because the canvas takes
            // mouse input only while hit testing is on.
            this.inkCanvasDrawDrawingArea.IsHitTestVisible = true;
        }
        private void ButtonPaint_Unchecked(object sender, RoutedEventArgs e)
        {
            this.inkCanvasDrawDrawingArea.IsHitTestVisible = false;
        }
        /// <summary>
        /// Unchecking the brush first turns off drawing through ButtonPaint_Unchecked. It then
        /// empties the inserted image, drawn bytes and text on both the signature and the controls.
        /// </summary>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            this.signature.Image.Image = null;
            this.signature.SignatureImageBytes = null;
            this.signature.Text.Text = string.Empty;

            this.imageDrawIcon.Source = null;
            this.inkCanvasDrawDrawingAreaImage.Source = null;
            this.textBoxDrawText.Text = string.Empty;
            this.inkCanvasDrawDrawingArea.Strokes.Clear();
        }
        /// <summary>
        /// Saves the current signature to the cache, together with the draw panel size truncated to
        /// whole pixels. It then clears the loaded list and sets needToUpdateCache, so the next
        /// opening of the load drop-down rebuilds it with the new item.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = new StiSignatureCacheItem(signature, new System.Drawing.Size((int)this.panelDraw.Width, (int)this.panelDraw.Height));
            StiSignatureCache.AddAndSave(item);
            this.needToUpdateCache = true;
            this.panelLoadSignatures.Children.Clear();

            StiMessageBox.Show(this, StiLocalization.Get("Signature", "SignatureSavedSuccessfully"), StiLocalization.Get("Components", "StiSignature"), MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Rebuilds the cached-signature list only when needToUpdateCache is set. The flag is
        /// cleared before the awaits, so a second opening during the fill does not start another
        /// build.
        /// </summary>
        private async void ButtonLoadSignature_Opened(object sender, RoutedEventArgs e)
        {
            if (needToUpdateCache == false)
                return;

            this.panelLoadSignatures.Children.Clear();
            this.needToUpdateCache = false;
            this.progressLoadSignature.IsActive = true;

            // The short await yields to the dispatcher, so the activated progress indicator can
            // render before the items are built.
            await System.Threading.Tasks.Task.Delay(30);
            await FillCacheSignaturesAsync();

            this.progressLoadSignature.IsActive = false;
        }
        private void ButtonPaintColor_SelectedColorChanged(object sender, EventArgs e)
        {
            // The sender itself is the selected Color value, unboxed here and applied to new ink
            // strokes.
            this.inkCanvasDrawDrawingArea.DefaultDrawingAttributes.Color = (Color)sender;
        }
        /// <summary>
        /// Opens the modal text editor on the signature's Text object, which edits it in place.
        /// Only a true result refreshes the draw text box from it.
        /// </summary>
        private void ButtonSetText_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            var editorWindow = new StiSignatureTextEditorWindow(this.signature.Text) { Owner = this };
            bool? result = editorWindow.ShowDialog();
            bool showDialogResult = true;
            if (result == showDialogResult)
            {
                this.textBoxDrawText.Text = this.signature.Text.Text;
                // This positions the text box itself with HorizontalAlignment. Width has no case
                // here, so the previous alignment stays.
                switch (signature.Text.HorAlignment)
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

                switch (signature.Text.VertAlignment)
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

                this.textBoxDrawText.Foreground = signature.Text.Color.ToWpfBrush();
                this.textBoxDrawText.FontFamily = new FontFamily(signature.Text.Font.Name);
                // The same point-to-unit conversion as in UpdateProperties: Font.Size is a float,
                // so the division is not truncated.
                this.textBoxDrawText.FontSize = signature.Text.Font.Size * 4 / 3;
                this.textBoxDrawText.FontWeight = signature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
                this.textBoxDrawText.FontStyle = signature.Text.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                this.textBoxDrawText.TextDecorations = signature.Text.Font.Underline ? TextDecorations.Underline : null;
            }
        }
        /// <summary>
        /// Opens the modal image editor on the signature's Image object. On a true result it
        /// decodes the new image into imageDrawIcon before calling UpdateProperties, which reads
        /// that Source to size a non-stretched image.
        /// </summary>
        private void ButtonInsertImage_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            var editorWindow = new StiSignatureImageEditorWindow(this.signature.Image) { Owner = this };
            bool? result = editorWindow.ShowDialog();
            bool showDialogResult = true;
            if (result == showDialogResult)
            {
                if (this.signature.Image.Image != null)
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(signature.Image.Image);
                    image.EndInit();

                    this.imageDrawIcon.Source = image;
                }
                UpdateProperties();
            }
        }
        /// <summary>
        /// Maps the selected tab back to a signature type, using the same indices that
        /// UpdateProperties selects, and then lays out that mode.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.signature.SignatureType = StiSignatureViewType.Type;
                    this.labelFullName.Focus();
                    break;

                case 1:
                    this.signature.SignatureType = StiSignatureViewType.Draw;
                    break;

                case 2:
                    this.signature.SignatureType = StiSignatureViewType.DigitalSignature;
                    break;
            }

            UpdateProperties();
        }
        /// <summary>
        /// Applies the style carried in the clicked button's Tag to the signature and to both
        /// preview labels.
        /// </summary>
        private void MenuItemStyles_Click(object sender, RoutedEventArgs e)
        {
            var button = (StiSignatureCacheButton)sender;
            this.signature.Type.Style = (Base.SignatureFonts.StiSignatureStyle)button.Tag;

            this.labelPreviewInitials.FontFamily = this.labelPreviewFullName.FontFamily = StiWpfSignatureHelper.GetFont(this.signature.Type.Style);
        }
        private void TextBoxFullName_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateFullNameExample();
        }
        private void TextBoxInitials_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateFullNameExample();
        }
        /// <summary>
        /// Refreshes the style samples each time the drop-down opens, so they show the name as it
        /// is now.
        /// </summary>
        private void DropDownButtonChangeStyle_Opened(object sender, RoutedEventArgs e)
        {
            FillStyles();
        }
        #endregion

        #region ctor
        /// <summary>
        /// The order of calls matters. The snapshot is cloned before any handler can change the
        /// signature, and Localize runs before Build so that the previews can use the watermarks.
        /// In the XAML designer, only the components are initialized.
        /// </summary>
        public StiCloudSignatureEditorWindow(StiDesignerControl designerControl, StiSignature signature)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.signature = signature;
            this.defaultSignature = (StiSignature)this.signature.Clone();

            DoScale();
            Localize();
            Build();

            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
