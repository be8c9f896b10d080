/*
 * Implements a dialog that takes the user through the electronic signature components of a
 * rendered report one at a time, letting them sign each one by typing a name in a chosen font
 * style, or by drawing, adding text and inserting an image. On load the first signature is shown.
 * Back, Next and Sign copy the editor state into the signature being left, redraw its page in the
 * viewer and move a red highlight to the newly shown component. The field currentSignature is the
 * state every handler reads and writes, and Fill makes the controls mirror it. Signatures can be
 * saved to a persistent cache and picked from a popup list, which is rebuilt only after a save.
 * Closing stores the brush color in settings and removes the highlight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Components;
using Color = System.Drawing.Color;
using Image = System.Windows.Controls.Image;
using Orientation = System.Windows.Controls.Orientation;
using StiSignatureCacheButton = Stimulsoft.Report.Wpf.ControlsV2.StiSignatureCacheButton;

namespace Stimulsoft.Report.Wpf.Viewer
{
    public partial class StiSetSignaturesWindow : StiWindow
    {
        #region Variables
        /// <summary>
        /// The viewer that owns the rendered pages; it is used to scroll to, highlight and redraw
        /// the component being signed.
        /// </summary>
        private StiWpfViewerControl viewerControl;
        /// <summary>
        /// The signature components to visit, in order. Position in this list drives the title
        /// counter and the Back/Next enable state.
        /// </summary>
        private List<StiElectronicSignature> signaturesList;
        /// <summary>
        /// The signature being edited. It is null only until the first ShowNext runs from the
        /// Loaded handler.
        /// </summary>
        private StiElectronicSignature currentSignature;
        /// <summary>
        /// Starts true so the first opening of the load popup builds the cache list. It is set
        /// again after each save, so the list is rebuilt only when the cache has changed.
        /// </summary>
        private bool needToUpdateCache = true;
        /// <summary>
        /// Set while Fill writes the name text boxes, so their TextChanged handlers return early
        /// instead of writing half-updated values back into currentSignature.
        /// </summary>
        private bool lockType = false;
        /// <summary>
        /// The viewer's current report, captured once; its RenderedPages list maps a signature's
        /// page to a visual index in the viewer.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// The red selection frame drawn around the current component. It is created on first use
        /// and reused across navigation, so only one frame is ever added to the view.
        /// </summary>
        private StiSelectionVisual selectionVisual;
        #endregion

        #region Constructors
        /// <summary>
        /// Needs at least one signature in signaturesList, because the Loaded handler opens
        /// signaturesList[0] without a check.
        /// </summary>
        public StiSetSignaturesWindow(StiWpfViewerControl viewerControl, List<StiElectronicSignature> signaturesList)
        {
            InitializeComponent();
            // In the designer the window is only laid out, so it skips all runtime setup.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Icon = StiAppIconHelper.Get();

            this.viewerControl = viewerControl;
            this.signaturesList = signaturesList;
            this.report = viewerControl.CurrentReport;

            Name = StiWindowHelper.GetName(this);

            // Restores the last brush color saved on close. An empty setting keeps the color set
            // in XAML.
            var colorStr = StiSettings.GetStr("ElectronicSignatureEditorForm", "DrawColor", "");
            if (!string.IsNullOrEmpty(colorStr))
            {
                Color color = StiColor.Get(colorStr);
                // A stored color with zero alpha would draw invisible strokes, so it is forced
                // fully opaque while keeping its RGB.
                if (color.A == 0) color = Color.FromArgb(255, color);
                buttonPaintColor.SelectedBrush = color.ToWpfBrush();
            }

            // With a single signature there is nothing to step through, so both navigation buttons
            // are hidden rather than just disabled.
            if (signaturesList.Count < 2)
            {
                buttonBack.Visibility = Visibility.Collapsed;
                buttonNext.Visibility = Visibility.Collapsed;
            }

            DoScaling();
            Localize();

            // The theme event is static, so it is subscribed here and removed in This_Closed;
            // otherwise the event would keep this window alive.
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            // Applies the current theme colors once right away, because the event fires only on
            // later changes.
            StiUXTheme_ThemeChanged(null, null);

            // Showing the first signature waits for Loaded because ShowNext scrolls and highlights
            // inside the viewer and focuses a text box.
            Loaded += This_Loaded;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("Components", "StiSignature");
            buttonBack.Content = StiLocalization.GetCleaned("Wizards", "ButtonBack");
            buttonNext.Content = StiLocalization.GetCleaned("Wizards", "ButtonNext");
            buttonSign.Content = StiLocalization.GetCleaned("Buttons", "Sign");
            buttonCancel.Content = StiLocalization.GetCleaned("Buttons", "Cancel");
            buttonPaintColor.Localize();

            buttonInsertImage.ToolTip = StiLocalization.Get("Signature", "InsertImage");
            buttonSetText.ToolTip = StiLocalization.Get("Signature", "InsertText");
            buttonPaintColor.Text = StiLocalization.Get("Signature", "UseBrush");
            buttonPaintColor.ToolTip = StiLocalization.Get("Signature", "UseBrush");
            labelCacheNoItems.Text = StiLocalization.Get("Signature", "NoSavedItems");
            labelFullName.Text = StiLocalization.Get("PropertyMain", "FullName");
            labelInitials.Text = StiLocalization.Get("PropertyMain", "Initials");
            textBoxFullName.Watermark = StiLocalization.Get("PropertyMain", "FullName");
            // Builds an initials placeholder from the localized "Full Name" label when it has
            // exactly two words, taking the first letter of each: "Full Name" gives "FN". With any
            // other word count the initials box keeps its own watermark.
            string[] parts = textBoxFullName.Watermark.Split(' ');
            if (parts != null && parts.Length == 2)
            {
                textBoxInitials.Watermark = parts[0].Substring(0, 1) + parts[1].Substring(0, 1);
            }
            dropDownButtonChangeStyle.Header = StiLocalization.Get("ChartRibbon", "Style");
            pageSelectStyle.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            pageDraw.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            buttonClear.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), System.Windows.Controls.Primitives.PlacementMode.Center);
            buttonSaveSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Center);
            buttonLoadSignature.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Center);
        }

        /// <summary>
        /// Despite its name it only assigns icons to the toolbar buttons. It runs before Localize,
        /// as neither depends on the other.
        /// </summary>
        private void DoScaling()
        {
            buttonPaintColor.Icon = StiControlsWpfImages.Actions.Edit().ToImage();
            StiControlsWpfImages.InitImage(StiReportWpfImages.Editor.Text(), imageButtonSetText, StiScaleImageMode.NoScale, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.Image(), imageButtonInsertImage, StiScaleImageMode.NoScale, false);
            buttonClear.Content = StiControlsWpfImages.Editor.ClearContent().ToImage();
            buttonSaveSignature.Content = StiReportWpfImages.Editor.ExportSignature().ToImage();
            buttonLoadSignature.Header = StiReportWpfImages.Editor.ImportSignature().ToImage();
        }

        /// <summary>
        /// Moves to the following signature, or to the first one when none is shown yet. It is only
        /// reachable while Next is enabled, which UpdateButtonsState keeps off on the last item.
        /// </summary>
        private void ShowNext()
        {
            // Saves the edits of the signature being left before the controls are reloaded, since
            // Fill overwrites them.
            if (currentSignature != null)
            {
                ApplySignatureData();
            }

            int index = 0;
            StiElectronicSignature nextSignature;
            if (currentSignature == null)
            {
                nextSignature = signaturesList[0];
            }
            else
            {
                // Index is the 0-based position of the new signature. From position 1 of 3 it
                // becomes 2, and the title shows 3 of 3.
                index = signaturesList.IndexOf(currentSignature) + 1;
                nextSignature = signaturesList[index];
            }

            // Fills the localized counter pattern with the component name, the 1-based position
            // and the list count.
            Title = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, signaturesList.Count);
            // The order matters: currentSignature must be switched before Fill,
            // UpdateButtonsState, scrolling and highlighting, as all of them read it.
            currentSignature = nextSignature;
            Fill();
            UpdateButtonsState();
            viewerControl.ScrollToComponent(currentSignature);
            ShowHighlights();

            // Puts keyboard focus on the text area of the new signature.
            textBoxSignatureText.Focus();
        }

        /// <summary>
        /// Mirror of ShowNext for the previous signature. It is only reachable while Back is
        /// enabled, that is when the current index is above 0.
        /// </summary>
        private void ShowBack()
        {
            if (currentSignature != null)
            {
                ApplySignatureData();
            }

            // From position 2 the new index is 1, and the title shows 2 of N.
            int index = signaturesList.IndexOf(currentSignature) - 1;
            var prevSignature = signaturesList[index];

            currentSignature = prevSignature;

            Title = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), index + 1, signaturesList.Count);

            Fill();
            UpdateButtonsState();
            viewerControl.ScrollToComponent(currentSignature);
            ShowHighlights();

            textBoxSignatureText.Focus();
        }

        /// <summary>
        /// Writes the editor state into currentSignature and redraws its page. The drawn image is
        /// not copied here because the stroke handler stores it in Draw.Image as soon as each
        /// stroke ends.
        /// </summary>
        private void ApplySignatureData()
        {
            // Any signature visited and left, or signed, is marked as signed, even if nothing was
            // entered.
            currentSignature.AlreadySigned = true;

            currentSignature.Text.Text = textBoxSignatureText.Text;
            // Tab 0 is the typed-name page; any other tab index counts as drawing mode.
            currentSignature.Mode = tabControl.SelectedIndex == 0 
                ? StiSignatureMode.Type 
                : StiSignatureMode.Draw;
            currentSignature.Type.FullName = textBoxFullName.Text;
            currentSignature.Type.Initials = textBoxInitials.Text;

            // The viewer's visual list is indexed by the same position as the report's rendered
            // pages, so the page's index selects its visual.
            int index = report.RenderedPages.IndexOf(currentSignature.Page);
            if (viewerControl.view.Visuals[index] is StiPageVisual)
            {
                // The page's drawn content is cleared and drawn again, otherwise the view would
                // keep the old unsigned rendering.
                viewerControl.RerenderPageContent(index);
            }
        }

        /// <summary>
        /// Loads every control from currentSignature. Both image slots and the text are cleared
        /// first, so a signature without an image does not show the one from the signature shown
        /// before it.
        /// </summary>
        private void Fill()
        {
            imageSignatureIcon.Source = null;
            imageSignatureImage.Source = null;
            textBoxSignatureText.Text = "";
            // Without the lock, setting FullName would fire its TextChanged handler while
            // textBoxInitials still held the old signature's initials, and UpdateFullNameExample
            // would copy those initials into the new signature.
            lockType = true;
            textBoxFullName.Text = currentSignature.Type.FullName;
            textBoxInitials.Text = currentSignature.Type.Initials;
            lockType = false;
            // Both preview labels use the font mapped from the signature's chosen style.
            labelPreviewInitials.FontFamily = labelPreviewFullName.FontFamily = StiWpfSignatureHelper.GetFont(currentSignature.Type.Style);
            // Called explicitly because the lock suppressed the handlers that normally refresh the
            // previews.
            UpdateFullNameExample();

            // Draw.Image holds PNG bytes, for example from GetImageBytesFromSignature. Bytes that
            // fail to decode are ignored, and the drawing slot stays empty.
            if (currentSignature.Draw.Image != null)
            {
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.Draw.Image);
                    image.EndInit();

                    imageSignatureImage.Source = image;
                }
                catch
                {
                }
            }

            textBoxSignatureText.Text = currentSignature.Text.Text;

            // The inserted image is decoded the same way; on failure imageSignatureIcon keeps the
            // null source set above.
            if (currentSignature.Image.Image != null)
            {
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.Image.Image);
                    image.EndInit();
                    imageSignatureIcon.Source = image;
                }
                catch
                {
                }
            }

            // Layout and font properties come last so they apply to the freshly loaded content,
            // followed by the Save button state for the active tab.
            UpdateProperties();
            UpdateSaveSignatureState();
        }

        /// <summary>
        /// Copies the layout and style settings of currentSignature onto the preview controls. Enum
        /// values not matched by a switch leave the control's earlier setting in place.
        /// </summary>
        private void UpdateProperties()
        {
            if (currentSignature == null) return;

            // Stretch with aspect ratio fills the area and crops (UniformToFill); stretch without
            // it distorts to fit (Fill); no stretch shows the image at its natural size.
            if (currentSignature.Image.Stretch)
            {
                imageSignatureIcon.Stretch = currentSignature.Image.AspectRatio 
                    ? Stretch.UniformToFill
                    : Stretch.Fill;
            }
            else
            {
                imageSignatureIcon.Stretch = Stretch.None;
            }

            switch (currentSignature.Image.HorAlignment)
            {
                case StiHorAlignment.Left:
                    imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
            }

            switch (currentSignature.Image.VertAlignment)
            {
                case StiVertAlignment.Top:
                    imageSignatureIcon.VerticalAlignment = VerticalAlignment.Top;
                    break;

                case StiVertAlignment.Center:
                    imageSignatureIcon.VerticalAlignment = VerticalAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    imageSignatureIcon.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
            }

            textBoxSignatureText.Text = currentSignature.Text.Text;

            switch (currentSignature.Text.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    textBoxSignatureText.TextAlignment = TextAlignment.Left;
                    break;

                case StiTextHorAlignment.Right:
                    textBoxSignatureText.TextAlignment = TextAlignment.Right;
                    break;

                case StiTextHorAlignment.Center:
                    textBoxSignatureText.TextAlignment = TextAlignment.Center;
                    break;

                // Text stretched to the full width maps to WPF justified text.
                case StiTextHorAlignment.Width:
                    textBoxSignatureText.TextAlignment = TextAlignment.Justify;
                    break;
            }

            switch (currentSignature.Text.VertAlignment)
            {
                case StiVertAlignment.Top:
                    textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Top;
                    break;

                case StiVertAlignment.Center:
                    textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Bottom;
                    break;
            }

            textBoxSignatureText.FontFamily = new FontFamily(currentSignature.Text.Font.Name);
            // Report fonts are sized in points and WPF in device-independent units of 1/96 inch,
            // so the size is scaled by 96/72: a 12 pt font becomes 16.
            textBoxSignatureText.FontSize = currentSignature.Text.Font.Size * 4 / 3;
            // Bold maps to SemiBold in this preview rather than full Bold.
            textBoxSignatureText.FontWeight = currentSignature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
            textBoxSignatureText.Foreground = currentSignature.Text.Color.ToWpfBrush();

            labelDescription.Text = currentSignature.Description.Text;
            labelDescription.Visibility = currentSignature.Description.Visible.ToVisibility();

            panelIcon.Visibility = currentSignature.Icon.Visible.ToVisibility();
            rectIconBackground.Fill = currentSignature.Icon.Background.ToWpfBrush();
            pathIconForeground.Fill = currentSignature.Icon.Foreground.ToWpfBrush();
        }

        /// <summary>
        /// Rebuilds the load popup from the persistent cache, one button per saved item, each
        /// tagged with its cache item for the click and delete handlers. An empty or null cache
        /// shows the "no saved items" label instead.
        /// </summary>
        private async Task FillCacheSignaturesAsync()
        {
            var cacheItems = StiSignatureCache.Load();
            if (cacheItems != null &&
                cacheItems.Count > 0)
            {
                labelCacheNoItems.Visibility = Visibility.Collapsed;
                // 309 + 61 = 370, the same width as each item panel below and half the 740 pixel
                // width of a stored drawing.
                var width = (int)(309 + 61);
                panelCache.Width = width;

                foreach (StiSignatureCacheItem cacheItem in cacheItems)
                {
                    // Typed items need one line of text and get 60 units of height; drawn items
                    // get 110, half of the 220 pixel height of a stored drawing.
                    var panel = new Grid
                    {
                        Width = 370,
                        Height = cacheItem.SignatureType == StiSignatureMode.Type ? 60 : 110,
                        IsHitTestVisible = false,

                    };

                    var button = new StiSignatureCacheButton
                    {
                        Content = panel,
                        Tag = cacheItem,
                        Margin = new Thickness(0, 0, 0, 6)
                    };

                    button.ButtonDeleteClick += ButtonItem_ButtonDeleteClick;
                    button.Click += ButtonItem_Click;

                    switch (cacheItem.SignatureType)
                    {
                        case StiSignatureMode.Type:
                            {
                                var fullNameTextBlock = new TextBlock
                                {
                                    Text = string.IsNullOrEmpty(cacheItem.SelectStyleFullName) ? "Full Name" : cacheItem.SelectStyleFullName,
                                    Foreground = string.IsNullOrEmpty(cacheItem.SelectStyleFullName) ? Brushes.LightGray : Brushes.Black,
                                    FontSize = 24,
                                };
                                var initialsTextBlock = new TextBlock
                                {
                                    Text = string.IsNullOrEmpty(cacheItem.SelectStyleInitials) ? "FN" : cacheItem.SelectStyleInitials,
                                    Foreground = string.IsNullOrEmpty(cacheItem.SelectStyleInitials) ? Brushes.LightGray : Brushes.Black,
                                    FontSize = 24,
                                    Margin = new Thickness(12, 0, 0, 0),
                                };

                                var fontFamily = StiWpfSignatureHelper.GetFont(cacheItem.SelectStyleStyle);
                                fullNameTextBlock.FontFamily = fontFamily;
                                initialsTextBlock.FontFamily = fontFamily;

                                var stackPanel = new StackPanel
                                {
                                    VerticalAlignment = VerticalAlignment.Center,
                                    Orientation = Orientation.Horizontal
                                };
                                stackPanel.Children.Add(fullNameTextBlock);
                                stackPanel.Children.Add(initialsTextBlock);

                                panel.Children.Add(stackPanel);
                            }
                            break;

                        // A drawn item stacks up to three layers in the same Grid cell, in order:
                        // the inserted image, the drawing, then the text. Later children paint on
                        // top.
                        case StiSignatureMode.Draw:
                            {
                                // Unlike Fill, decoding here is not wrapped in a try block, so
                                // bytes that cannot be decoded throw out of this method.
                                if (cacheItem.ImageImage != null)
                                {
                                    var image = new BitmapImage();
                                    image.BeginInit();
                                    image.StreamSource = new MemoryStream(cacheItem.ImageImage);
                                    image.EndInit();

                                    var imageControl = new Image
                                    {
                                        Source = image,
                                    };

                                    if (cacheItem.ImageStretch)
                                    {
                                        imageControl.Stretch = cacheItem.ImageAspectRatio
                                            ? Stretch.UniformToFill
                                            : Stretch.Fill;
                                    }
                                    else
                                    {
                                        imageControl.Stretch = Stretch.None;
                                    }

                                    switch (cacheItem.ImageHorAlignment)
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

                                    switch (cacheItem.ImageVertAlignment)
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

                                if (cacheItem.SignatureImageBytes != null)
                                {
                                    var image = new BitmapImage();
                                    image.BeginInit();
                                    image.StreamSource = new MemoryStream(cacheItem.SignatureImageBytes);
                                    image.EndInit();

                                    // Drawings are rendered at twice the WPF density, so halving
                                    // the pixel size brings them back to their on-screen size:
                                    // 740x220 pixels become 370x110 units.
                                    var imageControl = new Image
                                    {
                                        Width = image.PixelWidth / 2,
                                        Height = image.PixelHeight / 2,
                                        Source = image,
                                        Stretch = Stretch.Fill
                                    };

                                    panel.Children.Add(imageControl);
                                }

                                if (!string.IsNullOrEmpty(cacheItem.TextText))
                                {
                                    var textBlock = new TextBlock
                                    {
                                        Text = cacheItem.TextText,
                                        Foreground = cacheItem.TextColor.ToWpfBrush(),
                                        FontFamily = new FontFamily(cacheItem.TextFont.Name),
                                        FontSize = cacheItem.TextFont.Size * 4 / 3
                                    };

                                    // The saved font's style is a flags value, so bold and italic
                                    // are tested separately and can both apply.
                                    if ((cacheItem.TextFont.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                                    {
                                        textBlock.FontWeight = FontWeights.SemiBold;
                                    }

                                    if ((cacheItem.TextFont.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                                    {
                                        textBlock.FontStyle = FontStyles.Italic;
                                    }

                                    switch (cacheItem.TextHorAlignment)
                                    {
                                        case StiTextHorAlignment.Left:
                                            textBlock.TextAlignment = TextAlignment.Left;
                                            break;

                                        case StiTextHorAlignment.Right:
                                            textBlock.TextAlignment = TextAlignment.Right;
                                            break;

                                        case StiTextHorAlignment.Center:
                                            textBlock.TextAlignment = TextAlignment.Center;
                                            break;

                                        case StiTextHorAlignment.Width:
                                            textBlock.TextAlignment = TextAlignment.Justify;
                                            break;
                                    }

                                    switch (cacheItem.TextVertAlignment)
                                    {
                                        case StiVertAlignment.Top:
                                            textBlock.VerticalAlignment = VerticalAlignment.Top;
                                            break;

                                        case StiVertAlignment.Center:
                                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                                            break;

                                        case StiVertAlignment.Bottom:
                                            textBlock.VerticalAlignment = VerticalAlignment.Bottom;
                                            break;
                                    }

                                    panel.Children.Add(textBlock);
                                }
                            }

                            break;
                    }
                    panelLoadSignatures.Children.Add(button);

                    // Yields between items so the dispatcher can process other work, such as the
                    // progress indicator and input, while a long list is built.
                    await Task.Delay(3);
                }
            }
            else
            {
                // This label is only shown here; when items exist it is collapsed above.
                labelCacheNoItems.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Renders the earlier drawing and the ink canvas to PNG bytes, so each stroke adds to the
        /// stored drawing.
        /// </summary>
        private byte[] GetImageBytesFromSignature()
        {
            // The ratio cancels for any nonzero size, leaving 96; doubling it gives 192 DPI, so
            // the 740x220 pixel bitmap covers 370x110 units at twice the normal resolution.
            var dpiX = signatureDrawingArea.ActualWidth * 96 / signatureDrawingArea.ActualWidth;
            var dpiY = signatureDrawingArea.ActualHeight * 96 / signatureDrawingArea.ActualHeight;
            var image = new RenderTargetBitmap(
                740,
                220,
                dpiX * 2,
                dpiY * 2,
                PixelFormats.Pbgra32);
            // Render order sets the layering: the earlier drawing first, then the ink strokes over
            // it.
            image.Render(imageSignatureImage);
            image.Render(signatureDrawingArea);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            using (MemoryStream fileStream = new MemoryStream())
            {
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(fileStream);

                return fileStream.ToArray();
            }
        }

        /// <summary>
        /// Draws a red frame around the current signature component on its page in the viewer. It
        /// does nothing if that page's visual is not a page visual.
        /// </summary>
        private void ShowHighlights()
        {
            int index = report.RenderedPages.IndexOf(currentSignature.Page);
            if (!(viewerControl.view.Visuals[index] is StiPageVisual pageVisual)) return;

            if (selectionVisual is null)
            {
                selectionVisual = new StiSelectionVisual();
                selectionVisual.BorderColor = System.Windows.Media.Colors.Red;
            }

            var rect = viewerControl.GetComponentRect(currentSignature, pageVisual);
            // In right-to-left layout the rectangle is mirrored within the page. The page spans
            // destLeft to destLeft + destWidth; with destLeft 10, destWidth 600, rect left 50 and
            // width 100, X becomes 600 - 50 + 10 + 10 - 100 = 470, so the right edge at 570
            // mirrors the old left edge at 50.
            if (this.FlowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                var coordX = pageVisual.destWidth - rect.Left + pageVisual.destLeft + pageVisual.destLeft - rect.Width;

                rect.X = coordX;
            }

            // Grows the frame by 2 units on every side, so it sits just outside the component: a
            // 100 wide rect becomes 104 wide, starting 2 units further left.
            rect.Inflate(2, 2);
            var rect2 = new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
            selectionVisual.Left = rect2.Left;
            selectionVisual.Top = rect2.Top;
            selectionVisual.Width = rect2.Width;
            selectionVisual.Height = rect2.Height;
            selectionVisual.FillColor = StiSelectionVisual.GetFillColor();

            // The shared visual is added only once and then just moved on later calls. Zero
            // duration and delay make it fully visible at once.
            if (!viewerControl.view.Visuals.Contains(selectionVisual))
            {
                viewerControl.view.AddVisual(selectionVisual);
                selectionVisual.AnimateOpacityTo(1, TimeSpan.Zero, TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Takes the frame out of the viewer when the dialog closes. It is a no-op if no frame was
        /// ever created or it is not in the view.
        /// </summary>
        private void RemoveHighlights()
        {
            if (selectionVisual is null)
                return;

            if (viewerControl.view.Visuals.Contains(selectionVisual))
            {
                viewerControl.view.RemoveVisual(selectionVisual);
            }
        }

        /// <summary>
        /// Back is enabled from the second signature on, and Next up to the one before last: with 3
        /// signatures at index 2, Back is on and Next is off.
        /// </summary>
        private void UpdateButtonsState()
        {
            int index = signaturesList.IndexOf(currentSignature);
            buttonBack.IsEnabled = index > 0;
            buttonNext.IsEnabled = index < signaturesList.Count - 1;
        }

        /// <summary>
        /// Fills the style popup with one button per signature style enum value, each showing the
        /// current name in that style's font. The buttons are built only while the panel is empty;
        /// every later opening just refreshes their text.
        /// </summary>
        private void FillStyles()
        {
            if (panelStyles.Children.Count == 0)
            {
                var array = Enum.GetValues(typeof(StiSignatureStyle));
                foreach (StiSignatureStyle item in array)
                {
                    var fullNameTextBlock = new TextBlock
                    {
                        Foreground = Brushes.Black,
                        FontSize = 24,
                    };
                    var initialsTextBlock = new TextBlock
                    {
                        Foreground = Brushes.Black,
                        FontSize = 24,
                        Margin = new Thickness(12, 0, 0, 0),
                    };

                    var fontFamily = StiWpfSignatureHelper.GetFont(item);
                    fullNameTextBlock.FontFamily = fontFamily;
                    initialsTextBlock.FontFamily = fontFamily;

                    var stackPanel = new StackPanel
                    {
                        Margin = new Thickness(12, 0, 0, 0),
                        VerticalAlignment = VerticalAlignment.Center,
                        Orientation = Orientation.Horizontal
                    };
                    stackPanel.Children.Add(fullNameTextBlock);
                    stackPanel.Children.Add(initialsTextBlock);

                    var button = new StiSignatureCacheButton
                    {
                        Height = 48,
                        ShowDeleteButton = Visibility.Collapsed,
                        Margin = new Thickness(0, 0, 0, 6),
                        Content = stackPanel,
                        Tag = item,
                    };

                    button.Click += MenuItemStyles_Click;

                    panelStyles.Children.Add(button);
                }
                ((StiSignatureCacheButton)panelStyles.Children[panelStyles.Children.Count - 1]).Margin = new Thickness(0);
            }

            foreach (StiSignatureCacheButton item in panelStyles.Children)
            {
                // Depends on the layout built above: each button's content is a StackPanel whose
                // first child shows the full name and whose second shows the initials.
                var stackPanel = (StackPanel)item.Content;
                var fullNameTextBlock = (TextBlock)stackPanel.Children[0];
                var initialsTextBlock = (TextBlock)stackPanel.Children[1];

                fullNameTextBlock.Text = currentSignature.Type.FullName;
                initialsTextBlock.Text = currentSignature.Type.Initials;
                // With no name entered, the localized "Full Name" label and its two initials serve
                // as sample text, as in Localize. If the label is not two words, the initials stay
                // empty.
                if (string.IsNullOrEmpty(currentSignature.Type.FullName) && string.IsNullOrEmpty(currentSignature.Type.Initials))
                {
                    fullNameTextBlock.Text = StiLocalization.Get("PropertyMain", "FullName");
                    string[] parts = fullNameTextBlock.Text.Split(' ');
                    if (parts != null && parts.Length == 2)
                    {
                        initialsTextBlock.Text = parts[0].Substring(0, 1) + parts[1].Substring(0, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the two preview labels from the name text boxes and copies the values into
        /// currentSignature.Type. With both boxes empty the previews show the gray watermarks; if
        /// only one is empty, that preview is blank so it does not look like entered text.
        /// </summary>
        private void UpdateFullNameExample()
        {
            if (textBoxFullName.Text.Length == 0)
            {
                if (textBoxInitials.Text.Length == 0)
                {
                    labelPreviewFullName.Text = textBoxFullName.Watermark;
                    labelPreviewFullName.Foreground = Brushes.LightGray;
                }
                else
                {
                    labelPreviewFullName.Text = string.Empty;
                    labelPreviewFullName.Foreground = Brushes.Black;
                }
            }
            else
            {
                labelPreviewFullName.Text = textBoxFullName.Text;
                labelPreviewFullName.Foreground = Brushes.Black;
            }

            // The comparison skips the write when nothing changed; the same rule applies to the
            // initials below.
            if (currentSignature.Type.FullName != textBoxFullName.Text)
            {
                currentSignature.Type.FullName = textBoxFullName.Text;
            }

            if (textBoxInitials.Text.Length == 0)
            {
                if (textBoxFullName.Text.Length == 0)
                {
                    labelPreviewInitials.Text = textBoxInitials.Watermark;
                    labelPreviewInitials.Foreground = Brushes.LightGray;
                }
                else
                {
                    labelPreviewInitials.Text = string.Empty;
                    labelPreviewInitials.Foreground = Brushes.Black;
                }
            }
            else
            {
                labelPreviewInitials.Text = textBoxInitials.Text;
                labelPreviewInitials.Foreground = Brushes.Black;
            }

            if (currentSignature.Type.Initials != textBoxInitials.Text)
            {
                currentSignature.Type.Initials = textBoxInitials.Text;
            }
        }

        /// <summary>
        /// On the typed-name tab a signature can be saved only when a full name or initials are
        /// present; on the draw tab saving is always allowed. Other tab indexes leave the button as
        /// it was.
        /// </summary>
        private void UpdateSaveSignatureState()
        {
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    buttonSaveSignature.IsEnabled = !string.IsNullOrEmpty(textBoxFullName.Text) || !string.IsNullOrEmpty(textBoxInitials.Text);
                    break;

                case 1:
                    buttonSaveSignature.IsEnabled = true;
                    break;
            }
        }
        #endregion

        #region Events
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only once, even if the window is loaded again.
            Loaded -= This_Loaded;

            // The brush toggle handlers are attached only after load, so the IsChecked state set
            // from XAML during construction does not run them.
            buttonPaintColor.Checked += ButtonPaint_Checked;
            buttonPaintColor.Unchecked += ButtonPaint_Unchecked;

            // currentSignature is still null here, so this opens the first signature.
            ShowNext();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
            // Stores the brush color so the constructor can restore it the next time the dialog
            // opens.
            StiSettings.Set("ElectronicSignatureEditorForm", "DrawColor", Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ToHex(buttonPaintColor.SelectedColor, true));
            StiSettings.Save();
            RemoveHighlights();
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            // Lighter gray on the dark theme and darker gray on the light one, shared by the icon
            // separator and the description text.
            var separatorColor = StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark
                ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(167, 167, 167))
                : new SolidColorBrush(System.Windows.Media.Color.FromRgb(118, 118, 118));

            separatorIcon.Fill = separatorColor;
            labelDescription.Foreground = separatorColor;
        }

        /// <summary>
        /// Only the signature on screen is applied here. Others were applied when the user
        /// navigated away, and signatures never visited stay untouched.
        /// </summary>
        private void ButtonSign_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ApplySignatureData();
            DialogResult = true;
        }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ShowNext();
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ShowBack();
        }

        /// <summary>
        /// Both tabs share the preview controls, so their properties and the Save button state are
        /// refreshed on every tab change. Opening the draw tab also turns the brush on, so the user
        /// can draw at once.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateProperties();
            UpdateSaveSignatureState();

            if (tabControl.SelectedIndex == 1)
            {
                buttonPaintColor.IsChecked = true;
            }
        }

        private void TextBoxFullName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignored while Fill sets the box from the model, which keeps the new signature's
            // values from being overwritten.
            if (lockType) return;
            UpdateFullNameExample();
            UpdateSaveSignatureState();
        }

        private void TextBoxInitials_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lockType) return;
            UpdateFullNameExample();
            UpdateSaveSignatureState();
        }

        private void MenuItemStyles_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the StiSignatureStyle value set in FillStyles.
            var button = (StiSignatureCacheButton)sender;
            currentSignature.Type.Style = (StiSignatureStyle)button.Tag;
            labelPreviewInitials.FontFamily = labelPreviewFullName.FontFamily = StiWpfSignatureHelper.GetFont(currentSignature.Type.Style);
            dropDownButtonChangeStyle.ClosePopup();
        }

        private void DropDownButtonChangeStyle_Opened(object sender, RoutedEventArgs e)
        {
            FillStyles();
        }

        private void ButtonItem_ButtonDeleteClick(object sender, EventArgs e)
        {
            // Removes the item both from the open popup and from the persistent cache.
            // needToUpdateCache is not set, because the list on screen already matches the cache.
            var button = (StiSignatureCacheButton)sender;
            var cacheItem = (StiSignatureCacheItem)button.Tag;
            // The cache buttons are added directly to panelLoadSignatures, so the parent is that
            // StackPanel.
            var stackPanel = (StackPanel)button.Parent;

            stackPanel.Children.Remove(button);
            StiSignatureCache.DeleteAndSave(cacheItem);
        }

        /// <summary>
        /// Copies every field of the chosen cache item into currentSignature and reloads the editor
        /// through Fill. The popup is closed first by unchecking its toggle.
        /// </summary>
        private void ButtonItem_Click(object sender, RoutedEventArgs e)
        {
            buttonLoadSignature.IsChecked = false;

            var button = (StiSignatureCacheButton)sender;
            var cacheItem = (StiSignatureCacheItem)button.Tag;

            currentSignature.Mode = cacheItem.SignatureType;
            currentSignature.Text.Text = cacheItem.TextText;
            if (cacheItem.TextFont != null)
            {
                // The font is cloned so the signature and the cache item do not share one Font
                // instance.
                currentSignature.Text.Font = (System.Drawing.Font)cacheItem.TextFont.Clone();
            }
            currentSignature.Text.Color = cacheItem.TextColor;
            currentSignature.Text.HorAlignment = cacheItem.TextHorAlignment;
            currentSignature.Text.VertAlignment = cacheItem.TextVertAlignment;

            currentSignature.Image.Stretch = cacheItem.ImageStretch;
            currentSignature.Image.AspectRatio = cacheItem.ImageAspectRatio;
            currentSignature.Image.HorAlignment = cacheItem.ImageHorAlignment;
            currentSignature.Image.VertAlignment = cacheItem.ImageVertAlignment;
            currentSignature.Image.Image = cacheItem.ImageImage;

            currentSignature.Type.FullName = cacheItem.SelectStyleFullName;
            currentSignature.Type.Initials = cacheItem.SelectStyleInitials;
            currentSignature.Type.Style = cacheItem.SelectStyleStyle;
            currentSignature.Type.CustomFont = cacheItem.SelectStyleCustomFont;
            currentSignature.Draw.Image = cacheItem.SignatureImageBytes;

            Fill();
        }

        /// <summary>
        /// While the brush is on, the ink canvas receives the mouse and the text box above it does
        /// not, so strokes reach the canvas.
        /// </summary>
        private void ButtonPaint_Checked(object sender, RoutedEventArgs e)
        {
            signatureDrawingArea.IsHitTestVisible = true;
            textBoxSignatureText.IsHitTestVisible = false;

            signatureDrawingArea.Focus();
        }

        private void ButtonPaint_Unchecked(object sender, RoutedEventArgs e)
        {
            signatureDrawingArea.IsHitTestVisible = false;
        }

        private void ButtonPaintColor_SelectedColorChanged(object sender, EventArgs e)
        {
            // The sender carries the chosen color itself, not the button, so it is cast straight
            // to a WPF Color.
            signatureDrawingArea.DefaultDrawingAttributes.Color = (System.Windows.Media.Color)sender;
        }

        private void ButtonSetText_Unchecked(object sender, RoutedEventArgs e)
        {
            textBoxSignatureText.IsHitTestVisible = false;
        }

        /// <summary>
        /// Clears the inserted image, the drawing and the text in both the model and the preview,
        /// plus any strokes still on the canvas. Typed names and style are kept.
        /// </summary>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            buttonPaintColor.IsChecked = false;

            currentSignature.Image.Image = null;
            currentSignature.Draw.Image = null;
            currentSignature.Text.Text = string.Empty;

            imageSignatureIcon.Source = null;
            imageSignatureImage.Source = null;
            textBoxSignatureText.Text = string.Empty;
            signatureDrawingArea.Strokes.Clear();
        }

        private void ButtonSaveSignature_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The cache item is built from currentSignature as it stands in the model.
            var cacheItem = new StiSignatureCacheItem(currentSignature);
            StiSignatureCache.AddAndSave(cacheItem);
            // Flags the cache list as stale and empties it, so the next popup opening builds it
            // again with the new item.
            needToUpdateCache = true;

            panelLoadSignatures.Children.Clear();

            StiMessageBox.Show(this,
                "Signature saved successfully.",
                StiLocalization.Get("Components", "StiSignature"),
                MessageBoxButton.OK,
                MessageBoxImage.Information);
        }

        /// <summary>
        /// Rebuilds the cache list only when it is flagged stale. The flag is cleared before the
        /// first await, so opening the popup again while the list is being built does not start a
        /// second build.
        /// </summary>
        private async void ButtonLoadSignature_Opened(object sender, RoutedEventArgs e)
        {
            if (!needToUpdateCache) return;

            panelLoadSignatures.Children.Clear();
            needToUpdateCache = false;
            progressLoadSignature.IsActive = true;

            // Short wait so the progress indicator can appear before building starts.
            await Task.Delay(30);

            await FillCacheSignaturesAsync();

            progressLoadSignature.IsActive = false;
        }

        /// <summary>
        /// Turns each finished stroke into part of the stored drawing: the canvas and earlier image
        /// are flattened to PNG, saved to Draw.Image, shown as the background image and the live
        /// strokes removed. Without clearing them, each stroke would be rendered twice, once in the
        /// image and once on the canvas.
        /// </summary>
        private void SignatureDrawingArea_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            currentSignature.Draw.Image = GetImageBytesFromSignature();

            imageSignatureImage.Source = null;
            if (currentSignature.Draw.Image != null)
            {
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.Draw.Image);
                    image.EndInit();

                    imageSignatureImage.Source = image;
                }
                catch
                {
                    imageSignatureImage.Source = null;
                    currentSignature.Draw.Image = null;
                }
            }

            signatureDrawingArea.Strokes.Clear();
        }

        private void ButtonSetText_Click(object sender, RoutedEventArgs e)
        {
            buttonPaintColor.IsChecked = false;

            // The editor gets currentSignature.Text itself; after OK the updated values are read
            // back from that same object into the text preview.
            var form = new StiSignatureTextEditorWindow(currentSignature.Text)
            {
                Owner = this
            };
            if (form.ShowDialog().GetValueOrDefault())
            {
                textBoxSignatureText.Text = currentSignature.Text.Text;

                // This positions the text box itself within its area, unlike UpdateProperties,
                // which aligns the text inside the box.
                switch (currentSignature.Text.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        textBoxSignatureText.HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case StiTextHorAlignment.Center:
                        textBoxSignatureText.HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case StiTextHorAlignment.Right:
                        textBoxSignatureText.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                }

                switch (currentSignature.Text.VertAlignment)
                {
                    case StiVertAlignment.Top:
                        textBoxSignatureText.VerticalAlignment = VerticalAlignment.Top;
                        break;

                    case StiVertAlignment.Center:
                        textBoxSignatureText.VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case StiVertAlignment.Bottom:
                        textBoxSignatureText.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                }

                textBoxSignatureText.Foreground = currentSignature.Text.Color.ToWpfBrush();
                textBoxSignatureText.FontFamily = new FontFamily(currentSignature.Text.Font.Name);
                // The same point-to-unit scaling as in UpdateProperties: 9 pt becomes 12.
                textBoxSignatureText.FontSize = currentSignature.Text.Font.Size * 4 / 3;
                textBoxSignatureText.FontWeight = currentSignature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
                textBoxSignatureText.FontStyle = currentSignature.Text.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
                textBoxSignatureText.TextDecorations = currentSignature.Text.Font.Underline ? TextDecorations.Underline : null;
            }
        }

        private void ButtonInsertImage_Click(object sender, RoutedEventArgs e)
        {
            buttonPaintColor.IsChecked = false;

            // The image editor works on currentSignature.Image itself; after OK its bytes are
            // decoded for the preview and its layout is applied by UpdateProperties.
            var form = new StiSignatureImageEditorWindow(currentSignature.Image)
            {
                Owner = this
            };
            if (form.ShowDialog().GetValueOrDefault())
            {
                // If the editor leaves no image, the earlier preview source is kept.
                if (currentSignature.Image.Image != null)
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.Image.Image);
                    image.EndInit();

                    imageSignatureIcon.Source = image;
                }

                UpdateProperties();
            }
        }
        #endregion
    }
}
