/*
 * Lets a user fill in each signature component of a rendered report in turn, by typing text,
 * drawing with ink or attaching an image, and save or reuse signatures through a persistent cache.
 * The constructor prepares menu tags, icons and captions, and the Loaded handler shows the first
 * signature. Next and Back then step through the list, while UpdateButtonsState enables Finish
 * only on the last entry. Each step writes the typed text back, re-renders the affected viewer
 * page and moves a red highlight onto the component being edited. All handlers edit the shared
 * currentSignature, so changes land directly in the caller's StiSignature objects.
 */
using Microsoft.Win32;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

#region StiSetSignaturesWindow
namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Interaction logic for StiSetSignaturesWindow.xaml
    /// </summary>
    public partial class StiSetSignaturesWindow : Stimulsoft.Report.Wpf.ControlsV2.StiWindow
    {
        #region Fields
        /// <summary>
        /// Viewer that displays the report; used to re-render pages, scroll to components and host
        /// the highlight visual.
        /// </summary>
        private StiWpfViewerControl viewerControl;
        /// <summary>
        /// Signatures to fill, in the order the wizard visits them. The window reads positions with
        /// IndexOf and edits the listed objects in place.
        /// </summary>
        private List<StiSignature> signaturesList;
        /// <summary>
        /// Starts true so that the first opening of the load-signature dropdown builds the cache
        /// list. Saving a signature sets it back to true so that the next opening rebuilds the
        /// list.
        /// </summary>
        private bool needToUpdateCache = true;
        /// <summary>
        /// Signature being edited. It stays null only until the first ShowNext, which uses the null
        /// to pick index 0.
        /// </summary>
        private StiSignature currentSignature;
        /// <summary>
        /// Report taken from the viewer at construction; its RenderedPages list maps a signature's
        /// page to a viewer visual index.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Single red selection rectangle, created on first use and reused for every signature;
        /// RemoveHighlights takes it off the viewer.
        /// </summary>
        private StiSelectionVisual selectionVisual;
        #endregion //Fields

        #region ctor
        /// <summary>
        /// Creates new window 
        /// </summary>
        public StiSetSignaturesWindow(StiWpfViewerControl viewerControl, List<StiSignature> signaturesList)
        {
            // Loads the XAML so that the named controls used by the setup calls below exist.
            this.InitializeComponent();

            // In the designer the window returns here, leaving every field unset; no other method
            // is reached in that mode.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = Stimulsoft.Report.Wpf.StiAppIconHelper.Get();

            this.viewerControl = viewerControl;
            this.signaturesList = signaturesList;
            this.report = viewerControl.CurrentReport;

            // Setup order matters only in that all three calls need the controls from
            // InitializeComponent. None of them touch a signature, so they can run before one is
            // shown.
            this.Name = Stimulsoft.Report.Wpf.StiWindowHelper.GetName(this);

            this.InitButtons();
            this.DoScale();
            this.Localize();

            // The first signature is shown from Loaded rather than here, because keyboard focus
            // can only go to a loaded, visible element and ShowNext ends by focusing the text box.
            this.Loaded += this.This_Loaded;
        }
        #endregion //ctors

        #region Methods
        /// <summary>
        /// Sets the window title, button captions, tooltips and menu headers from localization
        /// keys. Several lookups strip punctuation so that captions read as plain words, for
        /// example a trailing colon or "...".
        /// </summary>
        private void Localize()
        {
            // This title is temporary: ShowNext replaces it with a numbered title as soon as the
            // window loads.
            this.Title = StiLocalization.Get("Components", "StiSignature");
            this.buttonBack.Content = StiLocalization.GetCleaned("Wizards", "ButtonBack");
            this.buttonNext.Content = StiLocalization.GetCleaned("Wizards", "ButtonNext");
            this.buttonFinish.Content = StiLocalization.GetCleaned("Wizards", "ButtonFinish");
            this.buttonCancel.Content = StiLocalization.GetCleaned("Buttons", "Cancel");
            this.buttonPaintColor.Localize();
            this.buttonSetText.Localize();
            this.buttonPaintColor.ToolTip = Wpf.StiToolTipHelper.Get(StiLocalization.Get("PropertyMain", "Brush"), PlacementMode.Bottom);
            // The label text is reused as a tooltip, so its colon is removed; a value such as
            // "Text:" becomes "Text".
            this.buttonSetText.ToolTip = Wpf.StiToolTipHelper.Get(StiLocalization.Get("FormPageSetup", "labelText").Replace(":", ""), PlacementMode.Bottom);
            this.buttonImage.ToolTip = Wpf.StiToolTipHelper.Get(StiLocalization.Get("Components", "StiImage").Replace("...", ""), PlacementMode.Bottom);
            this.buttonClear.ToolTip = Wpf.StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), PlacementMode.Bottom);
            this.buttonSaveSignature.ToolTip = Wpf.StiToolTipHelper.Get("Save signature", PlacementMode.Bottom);
            this.buttonLoadSignature.ToolTip = Wpf.StiToolTipHelper.Get("Load signature", PlacementMode.Bottom);
            this.menuItemPaintColorWeights.Header = StiLocalization.Get("PropertyMain", "Weight");

            // The "change font" caption loses its "..." so it reads as a submenu header rather
            // than a dialog command.
            this.menuItemSetTextFont.Header = StiLocalization.Get("FormConditions", "ChangeFont").Replace("...", "");
            this.menuItemSetTextHorAlignment.Header = StiLocalization.Get("PropertyMain", "HorAlignment");
            this.menuItemSetTextHorAlignmentLeft.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentLeft");
            this.menuItemSetTextHorAlignmentCenter.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentCenter");
            this.menuItemSetTextHorAlignmentRight.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentRight");
            this.menuItemSetTextHorAlignmentWidth.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentWidth");

            this.menuItemSetTextVertAlignment.Header = StiLocalization.Get("PropertyMain", "VertAlignment");
            this.menuItemSetTextVertAlignmentTop.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");
            this.menuItemSetTextVertAlignmentCenter.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentCenter");
            this.menuItemSetTextVertAlignmentBottom.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");

            this.menuItemImageAspectRatio.Header = StiLocalization.Get("PropertyMain", "AspectRatio");
            this.menuItemImageStretch.Header = StiLocalization.Get("PropertyMain", "Stretch");
            this.menuItemImageHorAlignment.Header = StiLocalization.Get("PropertyMain", "HorAlignment");
            this.menuItemImageHorAlignmentLeft.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentLeft");
            this.menuItemImageHorAlignmentCenter.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentCenter");
            this.menuItemImageHorAlignmentRight.Header = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentRight");
            this.menuItemImageVertAlignment.Header = StiLocalization.Get("PropertyMain", "VertAlignment");
            this.menuItemImageVertAlignmentTop.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");
            this.menuItemImageVertAlignmentCenter.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentCenter");
            this.menuItemImageVertAlignmentBottom.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");
        }

        /// <summary>
        /// Assigns the toolbar and weight-menu icons from the image set. Clear and save take the
        /// image as Content and the load button as Header, so each control type receives it where
        /// it renders.
        /// </summary>
        private void DoScale()
        {
            this.buttonPaintColor.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.Brush());
            this.menuItemPaintColorWeights.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight());
            this.buttonSetText.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.Text());
            this.buttonImage.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.Image());
            this.buttonClear.Content = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.ClearContent());
            this.buttonSaveSignature.Content = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.Save());
            this.buttonLoadSignature.Header = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.Signature.Open());
            this.menuItemPaintColorWeight025.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight025px());
            this.menuItemPaintColorWeight05.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight05px());
            this.menuItemPaintColorWeight075.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight075px());
            this.menuItemPaintColorWeight1.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight1px());
            this.menuItemPaintColorWeight15.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight15px());
            this.menuItemPaintColorWeight225.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight225px());
            this.menuItemPaintColorWeight3.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight3px());
            this.menuItemPaintColorWeight45.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight45px());
            this.menuItemPaintColorWeight6.Icon = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.ColorButton.Weight6px());
        }

        /// <summary>
        /// Saves edits to the current signature, then moves to the following one and refreshes the
        /// editor, buttons, viewer scroll position and highlight. The Next button is enabled only
        /// when a following entry exists, so index p stays within the list.
        /// </summary>
        private void ShowNext()
        {
            // Writing back before switching keeps typed text and re-renders its page before the
            // editor is refilled with another signature.
            if (currentSignature != null) ApplySignatureData();

            var signature = default(StiSignature);
            // p is the zero-based position shown in the title. On the first call it stays 0, so a
            // list of 3 gives position 1 of 3.
            int p = 0;
            if (currentSignature == null)
                signature = signaturesList[0];
            else
            {
                // For a current signature at index 1, p becomes 2 and the title shows position 3.
                p = signaturesList.IndexOf(currentSignature) + 1;
                signature = signaturesList[p];
            }
            // The title format receives the component name, the one-based position and the total
            // count.
            this.Title = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), p + 1, signaturesList.Count);
            currentSignature = signature;
            this.Fill();
            this.UpdateButtonsState();
            
            viewerControl.ScrollToComponent(currentSignature);

            this.ShowHighlights();

            // Checking the text button switches the editor into typing mode through
            // ButtonSetText_Checked, which was subscribed in This_Loaded before this first call.
            this.buttonSetText.IsChecked = true;
            this.textBoxSignatureText.Focus();
        }

        /// <summary>
        /// Mirrors ShowNext one entry backwards. Back is enabled only when the index is above 0, so
        /// id is at least 0 here.
        /// </summary>
        private void ShowBack()
        {
            if (currentSignature != null) 
                ApplySignatureData();

            // For a signature at index 2, id is 1, and the title shows position id + 1 = 2.
            var id = signaturesList.IndexOf(currentSignature) - 1;
            currentSignature = signaturesList[id];
            this.Title = string.Format(StiLocalization.Get("Cloud", "NofM"), StiLocalization.Get("Components", "StiSignature"), id + 1, signaturesList.Count);

            this.Fill();
            this.UpdateButtonsState();
            
            viewerControl.ScrollToComponent(currentSignature);

            this.ShowHighlights();

            this.buttonSetText.IsChecked = true;
            this.textBoxSignatureText.Focus();
        }

        /// <summary>
        /// Copies the text box into the signature and redraws the viewer page that holds it, so the
        /// report shows the edit. The page index from RenderedPages is also used to index the
        /// viewer's visuals, so both lists must share the same page order.
        /// </summary>
        private void ApplySignatureData()
        {
            currentSignature.Text.Text = this.textBoxSignatureText.Text;

            var pageIndex = report.RenderedPages.IndexOf(currentSignature.Page);
            var pageVisual = viewerControl.view.Visuals[pageIndex] as StiPageVisual;
            // The as-cast yields null when that visual is not a page visual, and the redraw is
            // then skipped.
            if (pageVisual != null) viewerControl.RenderPageContent(pageVisual);
        }

        /// <summary>
        /// Stores each menu item's value in its Tag, and the click handlers cast the Tag back.
        /// Weight items hold a line width for the ink, and alignment items hold the enum value they
        /// apply.
        /// </summary>
        private void InitButtons()
        {
            this.menuItemPaintColorWeight025.Tag = 0.25;
            this.menuItemPaintColorWeight05.Tag = 0.5;
            this.menuItemPaintColorWeight075.Tag = 0.75;
            // Whole weights are written as doubles (1d, 3d, 6d) because ItemWeighsPx_Click unboxes
            // Tag with a (double) cast, and unboxing a boxed int that way throws
            // InvalidCastException.
            this.menuItemPaintColorWeight1.Tag = 1d;
            this.menuItemPaintColorWeight15.Tag = 1.5;
            this.menuItemPaintColorWeight225.Tag = 2.25;
            this.menuItemPaintColorWeight3.Tag = 3d;
            this.menuItemPaintColorWeight45.Tag = 4.5;
            this.menuItemPaintColorWeight6.Tag = 6d;

            // Text alignment uses StiTextHorAlignment, which has a Width (justify) member; the
            // image items below use StiHorAlignment, which has only three values.
            this.menuItemSetTextHorAlignmentLeft.Tag = StiTextHorAlignment.Left;
            this.menuItemSetTextHorAlignmentCenter.Tag = StiTextHorAlignment.Center;
            this.menuItemSetTextHorAlignmentRight.Tag = StiTextHorAlignment.Right;
            this.menuItemSetTextHorAlignmentWidth.Tag = StiTextHorAlignment.Width;
            this.menuItemSetTextVertAlignmentTop.Tag = StiVertAlignment.Top;
            this.menuItemSetTextVertAlignmentCenter.Tag = StiVertAlignment.Center;
            this.menuItemSetTextVertAlignmentBottom.Tag = StiVertAlignment.Bottom;

            this.menuItemImageHorAlignmentLeft.Tag = StiHorAlignment.Left;
            this.menuItemImageHorAlignmentCenter.Tag = StiHorAlignment.Center;
            this.menuItemImageHorAlignmentRight.Tag = StiHorAlignment.Right;
            this.menuItemImageVertAlignmentTop.Tag = StiVertAlignment.Top;
            this.menuItemImageVertAlignmentCenter.Tag = StiVertAlignment.Center;
            this.menuItemImageVertAlignmentBottom.Tag = StiVertAlignment.Bottom;
        }

        /// <summary>
        /// Loads the current signature into the editor: it sizes the panel, shows the stored
        /// drawing, text and image, checks the matching alignment and stretch menu items and then
        /// applies the visual properties.
        /// </summary>
        private void Fill()
        {
            // Previews are cleared first so that a signature without an image or drawing does not
            // keep showing the previous signature's content.
            this.imageSignatureIcon.Source = null;
            this.imageSignatureImage.Source = null;
            this.textBoxSignatureText.Text = "";

            // The panel takes the signature's paint rectangle size. GetImageButesFromSignature
            // uses the same rectangle for its bitmap, so the saved drawing matches the panel.
            var size = currentSignature.GetPaintRectangle(true, false);
            this.panelSignature.Width = size.Width;
            this.panelSignature.Height = size.Height;


            if (currentSignature.SignatureImageBytes != null)
            {
                // Bytes that fail to decode are ignored, and the preview stays empty while the
                // stored bytes are left unchanged.
                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.SignatureImageBytes);
                    image.EndInit();
                    this.imageSignatureImage.Source = image;
                }
                catch
                { }
            }

            this.textBoxSignatureText.Text = currentSignature.Text.Text;
            if (currentSignature.Image.Image != null)
            {
                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.Image.Image);
                    image.EndInit();
                    this.imageSignatureIcon.Source = image;
                }
                catch
                { }
            }            

            // Only the menu item matching the stored value is checked here. A value with no case
            // leaves the menu as it was.
            switch (currentSignature.Text.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    this.menuItemSetTextHorAlignmentLeft.IsChecked = true;
                    break;

                case StiTextHorAlignment.Center:
                    this.menuItemSetTextHorAlignmentCenter.IsChecked = true;
                    break;

                case StiTextHorAlignment.Right:
                    this.menuItemSetTextHorAlignmentRight.IsChecked = true;
                    break;

                case StiTextHorAlignment.Width:
                    this.menuItemSetTextHorAlignmentWidth.IsChecked = true;
                    break;
            }

            switch (currentSignature.Text.VertAlignment)
            {
                case StiVertAlignment.Top:
                    this.menuItemSetTextVertAlignmentTop.IsChecked = true;
                    break;

                case StiVertAlignment.Center:
                    this.menuItemSetTextVertAlignmentCenter.IsChecked = true;
                    break;

                case StiVertAlignment.Bottom:
                    this.menuItemSetTextVertAlignmentBottom.IsChecked = true;
                    break;
            }

            switch (currentSignature.Image.HorAlignment)
            {
                case StiHorAlignment.Left:
                    this.menuItemImageHorAlignmentLeft.IsChecked = true;
                    break;

                case StiHorAlignment.Center:
                    this.menuItemImageHorAlignmentCenter.IsChecked = true;
                    break;

                case StiHorAlignment.Right:
                    this.menuItemImageHorAlignmentRight.IsChecked = true;
                    break;
            }

            switch (currentSignature.Image.VertAlignment)
            {
                case StiVertAlignment.Top:
                    this.menuItemImageVertAlignmentTop.IsChecked = true;
                    break;

                case StiVertAlignment.Center:
                    this.menuItemImageVertAlignmentCenter.IsChecked = true;
                    break;

                case StiVertAlignment.Bottom:
                    this.menuItemImageVertAlignmentBottom.IsChecked = true;
                    break;
            }

            this.menuItemImageAspectRatio.IsChecked = currentSignature.Image.AspectRatio;
            this.menuItemImageStretch.IsChecked = currentSignature.Image.Stretch;
            // Applies stretch, alignment and font to the preview controls, which now reflect the
            // freshly loaded signature.
            this.UpdateProperties();
        }

        /// <summary>
        /// Pushes the current signature's image and text settings onto the preview controls. Every
        /// property handler calls it after changing the model, and it also copies the text box back
        /// into the signature.
        /// </summary>
        private void UpdateProperties()
        {
            // Stretch with aspect ratio uses UniformToFill, which keeps proportions and may crop.
            // Stretch without aspect ratio uses Fill, which may distort. No stretch uses None,
            // which shows the image at natural size.
            if (currentSignature.Image.Stretch)
                this.imageSignatureIcon.Stretch = currentSignature.Image.AspectRatio ? Stretch.UniformToFill : Stretch.Fill;
            else
                this.imageSignatureIcon.Stretch = Stretch.None;


            switch (currentSignature.Image.HorAlignment)
            {
                case StiHorAlignment.Left:
                    this.imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    this.imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    this.imageSignatureIcon.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
            }

            switch (currentSignature.Image.VertAlignment)
            {
                case StiVertAlignment.Top:
                    this.imageSignatureIcon.VerticalAlignment = VerticalAlignment.Top;
                    break;

                case StiVertAlignment.Center:
                    this.imageSignatureIcon.VerticalAlignment = VerticalAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    this.imageSignatureIcon.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
            }

            // Syncing the typed text here means any property change also saves what was typed so
            // far.
            currentSignature.Text.Text = this.textBoxSignatureText.Text;

            switch (currentSignature.Text.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    this.textBoxSignatureText.TextAlignment = TextAlignment.Left;
                    break;

                case StiTextHorAlignment.Center:
                    this.textBoxSignatureText.TextAlignment = TextAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    this.textBoxSignatureText.TextAlignment = TextAlignment.Right;
                    break;

                case StiTextHorAlignment.Width:
                    // The Width alignment, meaning text spread across the full line, maps to WPF's
                    // Justify.
                    this.textBoxSignatureText.TextAlignment = TextAlignment.Justify;
                    break;
            }

            switch (currentSignature.Text.VertAlignment)
            {
                case StiVertAlignment.Top:
                    this.textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Top;
                    break;

                case StiVertAlignment.Center:
                    this.textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    this.textBoxSignatureText.VerticalContentAlignment = VerticalAlignment.Bottom;
                    break;
            }

            this.textBoxSignatureText.FontFamily = new System.Windows.Media.FontFamily(currentSignature.Text.Font.Name);
            // Treats the font size as points and converts it to WPF's 1/96-inch units: 12 pt × 4 /
            // 3 = 16.
            this.textBoxSignatureText.FontSize = currentSignature.Text.Font.Size * 4f / 3f;
            // Bold maps to SemiBold, and other font styles are not applied to the preview box.
            this.textBoxSignatureText.FontWeight = currentSignature.Text.Font.Bold ? FontWeights.SemiBold : FontWeights.Normal;
            this.textBoxSignatureText.Foreground = currentSignature.Text.Color.ToWpfBrush();
        }

        /// <summary>
        /// Builds one button per saved cache entry and adds it to the load dropdown, reproducing
        /// each entry's image, drawing and text inside a grid. It yields between items so the list
        /// appears progressively while the dropdown is open.
        /// </summary>
        private async Task FillCacheSignaturesAsync()
        {
            // A null result means there is nothing to show, and the panel is left empty.
            var cacheItemsList = StiSignatureCache.Load();
            if (cacheItemsList != null)
            {
                // The panel is sized to the widest saved signature plus a fixed margin: with
                // widths 200 and 300 the panel becomes 355.
                int maxWidth = 0;
                foreach (var item in cacheItemsList)
                {
                    if (item.SignatureImageSize.Width > maxWidth) maxWidth = item.SignatureImageSize.Width;
                }

                this.panelCache.Width = maxWidth + 55;

                foreach (var cacheItem in cacheItemsList)
                {
                    // Hit testing is off on the content so that clicks fall through to the button
                    // and raise its Click or delete events.
                    var contentPanel = new Grid { IsHitTestVisible = false };
                    // The cache entry is kept in Tag, and ButtonItem_Click and
                    // ButtonItem_ButtonDeleteClick read it back from there.
                    var item = new Wpf.ControlsV2.StiSignatureCacheButton
                    {
                        Content = contentPanel,
                        Tag = cacheItem,
                        Margin = new System.Windows.Thickness(0, 0, 0, 6)
                    };

                    item.ButtonDeleteClick += this.ButtonItem_ButtonDeleteClick;
                    item.Click += this.ButtonItem_Click;

                    contentPanel.Width = cacheItem.SignatureImageSize.Width;
                    // The row is half the stored signature height, and the drawing below is also
                    // shown at half its pixel size, so each entry appears as a half-scale
                    // thumbnail.
                    contentPanel.RowDefinitions.AddRow(cacheItem.SignatureImageSize.Height / 2, GridUnitType.Pixel);

                    #region Image
                    if (cacheItem.ImageImage != null)
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(cacheItem.ImageImage);
                        image.EndInit();

                        var contentImage = new System.Windows.Controls.Image
                        {
                            Source = image
                        };
                        contentImage.SetValue(Grid.RowProperty, 1);

                        // Uses the same stretch mapping as UpdateProperties, so the thumbnail
                        // matches the editor preview.
                        if (cacheItem.ImageStretch)
                            contentImage.Stretch = cacheItem.ImageAspectRatio ? Stretch.UniformToFill : Stretch.Fill;
                        else
                            contentImage.Stretch = Stretch.None;


                        switch (cacheItem.ImageHorAlignment)
                        {
                            case StiHorAlignment.Left:
                                contentImage.HorizontalAlignment = HorizontalAlignment.Left;
                                break;

                            case StiHorAlignment.Center:
                                contentImage.HorizontalAlignment = HorizontalAlignment.Center;
                                break;

                            case StiHorAlignment.Right:
                                contentImage.HorizontalAlignment = HorizontalAlignment.Right;
                                break;
                        }

                        switch (cacheItem.ImageVertAlignment)
                        {
                            case StiVertAlignment.Top:
                                contentImage.VerticalAlignment = VerticalAlignment.Top;
                                break;

                            case StiVertAlignment.Center:
                                contentImage.VerticalAlignment = VerticalAlignment.Center;
                                break;

                            case StiVertAlignment.Bottom:
                                contentImage.VerticalAlignment = VerticalAlignment.Bottom;
                                break;
                        }

                        contentPanel.Children.Add(contentImage);
                    }
                    #endregion Image

                    #region Signature Image
                    if (cacheItem.SignatureImageBytes != null)
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(cacheItem.SignatureImageBytes);
                        image.EndInit();

                        // Integer halving of the pixel size: a 301 × 120 drawing is shown at 150 ×
                        // 60.
                        var contentImage = new System.Windows.Controls.Image
                        {
                            Width = image.PixelWidth / 2,
                            Height = image.PixelHeight / 2,
                            Source = image,
                            Stretch = Stretch.Fill
                        };
                        contentImage.SetValue(Grid.RowProperty, 1);

                        contentPanel.Children.Add(contentImage);
                    }
                    #endregion Signature Image

                    #region Text
                    // Text is added last, so it is drawn over the image and the drawing in the
                    // same row.
                    if (!string.IsNullOrEmpty(cacheItem.TextText))
                    {
                        var text = new System.Windows.Controls.TextBlock
                        {
                            Text = cacheItem.TextText,
                            Foreground = cacheItem.TextColor.ToWpfBrush(),
                            FontFamily = new System.Windows.Media.FontFamily(cacheItem.TextFont.Name),
                            FontSize = cacheItem.TextFont.Size * 4f / 3f
                        };
                        text.SetValue(Grid.RowProperty, 1);

                        // Bold and italic are read as flags, so a font that is both bold and
                        // italic gets both settings.
                        if ((cacheItem.TextFont.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) text.FontWeight = FontWeights.SemiBold;
                        if ((cacheItem.TextFont.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic) text.FontStyle = FontStyles.Italic;

                        switch (cacheItem.TextHorAlignment)
                        {
                            case StiTextHorAlignment.Left:
                                text.TextAlignment = TextAlignment.Left;
                                break;

                            case StiTextHorAlignment.Center:
                                text.TextAlignment = TextAlignment.Center;
                                break;

                            case StiTextHorAlignment.Right:
                                text.TextAlignment = TextAlignment.Right;
                                break;

                            case StiTextHorAlignment.Width:
                                text.TextAlignment = TextAlignment.Justify;
                                break;
                        }

                        switch (cacheItem.TextVertAlignment)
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

                        contentPanel.Children.Add(text);
                    }
                    #endregion Text

                    this.panelLoadSignatures.Children.Add(item);
                    // A short await returns control to the dispatcher so that each new button can
                    // render before the next one is built.
                    await Task.Delay(3);
                }
            }
        }

        /// <summary>
        /// Rasterizes the editor's earlier drawing and the current ink into a PNG sized to the
        /// signature's paint rectangle, with the width and height truncated to int.
        /// </summary>
        private byte[] GetImageButesFromSignature()
        {
            // The width cancels out of this ratio, so for a laid-out area the DPI is 96, WPF's own
            // unit. One device pixel then equals one layout unit.
            double dpiX = signatureDrawingArea.ActualWidth * 96.0 / this.signatureDrawingArea.ActualWidth;
            double dpiY = signatureDrawingArea.ActualHeight * 96.0 / this.signatureDrawingArea.ActualHeight;
            var size = currentSignature.GetPaintRectangle(true, false);

            var renderTargetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, dpiX, dpiY, PixelFormats.Pbgra32);
            // Only the earlier drawing and the InkCanvas are rendered, so the typed text and the
            // attached image are not part of these bytes; they are stored separately on the signature.
            renderTargetBitmap.Render(this.imageSignatureImage);
            // Rendering the ink after the image puts the new strokes on top of the earlier
            // drawing, which is how strokes accumulate across calls.
            renderTargetBitmap.Render(signatureDrawingArea);

            // The bitmap is encoded as a single PNG frame, and the stream's bytes become
            // SignatureImageBytes.
            PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
            using (MemoryStream stream = new MemoryStream())
            {
                pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
                pngBitmapEncoder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Draws or moves the red rectangle around the current signature on its viewer page. It
        /// does nothing when the page's visual is not a page visual.
        /// </summary>
        private void ShowHighlights()
        {
            var pageIndex = report.RenderedPages.IndexOf(currentSignature.Page);
            var pageVisual = viewerControl.view.Visuals[pageIndex] as StiPageVisual;
            if (pageVisual == null) return;

            if (selectionVisual == null)
                selectionVisual = new StiSelectionVisual { BorderColor = System.Windows.Media.Colors.Red };

            // The component rectangle is in the viewer's coordinates, relative to the given page
            // visual.
            var rect = this.viewerControl.GetComponentRect(currentSignature, pageVisual);

            // Support Right to Left
            if (this.FlowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                // Mirrors the rectangle horizontally inside the page. With page X 10, width 500,
                // rect X 60 and width 100: 500 − 60 + 10 + 10 − 100 = 360, so the 50-unit left gap
                // becomes a 50-unit right gap.
                var right = pageVisual.actualWidth - rect.X + pageVisual.actualX + pageVisual.actualX - rect.Width;
                rect.X = right;
            }

            // Grows the rectangle by 2 on every side, so a 100-wide rectangle becomes 104 and its
            // border does not overlap the component.
            rect.Inflate(2, 2);

            var newRect = new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
            selectionVisual.RectVisual = newRect;
            selectionVisual.FillColor = selectionVisual.actualFillColor = StiSelectionVisual.GetFillColor();

            // The visual is added only once, and later calls just move it by updating RectVisual.
            if (!this.viewerControl.view.Visuals.Contains(selectionVisual))
            {
                this.viewerControl.view.AddVisual(selectionVisual);
                selectionVisual.AnimateOpacityTo(1, 0, 0);
            }
        }

        /// <summary>
        /// Takes the shared highlight off the viewer if it was ever added, so the viewer is left
        /// without the red rectangle.
        /// </summary>
        private void RemoveHighlights()
        {
            if (selectionVisual == null) return;

            if (this.viewerControl.view.Visuals.Contains(selectionVisual))
            {
                this.viewerControl.view.RemoveVisual(selectionVisual);
            }
        }

        /// <summary>
        /// Enables buttons from the current index. For 3 signatures, index 0 enables only Next,
        /// index 1 enables Back and Next, and index 2 enables Back and Finish.
        /// </summary>
        private void UpdateButtonsState()
        {
            var id = signaturesList.IndexOf(currentSignature);
            this.buttonBack.IsEnabled = id > 0;
            this.buttonNext.IsEnabled = id < signaturesList.Count - 1;
            this.buttonFinish.IsEnabled = id == signaturesList.Count - 1;
        }
        #endregion //Methods

        #region Handlers
        #region Form
        /// <summary>
        /// Runs once: it unsubscribes itself, wires the mode toggles, and shows the first
        /// signature.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            // The toggles are wired before ShowNext, so that ShowNext's IsChecked change reaches
            // ButtonSetText_Checked.
            this.buttonPaintColor.Checked += this.ButtonPaint_Checked;
            this.buttonPaintColor.Unchecked += this.ButtonPaint_Unchecked;
            this.buttonSetText.Checked += ButtonSetText_Checked;
            this.buttonSetText.Unchecked += ButtonSetText_Unchecked;
            this.ShowNext();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Leaves the viewer without the red rectangle once the window is gone.
            this.RemoveHighlights();
        }
        #endregion Form

        #region Buttons
        /// <summary>
        /// Saves the last signature's text and page rendering, then sets DialogResult, which closes
        /// a window opened with ShowDialog and returns true to its caller.
        /// </summary>
        private void ButtonFinish_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ApplySignatureData();
            this.DialogResult = true;
        }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ShowNext();
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ShowBack();
        }

        /// <summary>
        /// Removes the entry's button from its parent panel and deletes the entry from the
        /// persistent cache. The parent is cast to StackPanel, so the button must sit directly in
        /// one.
        /// </summary>
        private void ButtonItem_ButtonDeleteClick(object sender, EventArgs e)
        {
            var item = ((Wpf.ControlsV2.StiSignatureCacheButton)sender);
            var cacheItem = (StiSignatureCacheItem)item.Tag;
            var stackPanel = ((StackPanel)item.Parent);
            stackPanel.Children.Remove(item);
            StiSignatureCache.DeleteAndSave(cacheItem);
        }

        /// <summary>
        /// Copies every field of the chosen cache entry onto the current signature, closes the
        /// dropdown and refills the editor from the updated signature.
        /// </summary>
        private void ButtonItem_Click(object sender, RoutedEventArgs e)
        {
            this.buttonLoadSignature.IsChecked = false;


            var item = (StiSignatureCacheButton)sender;
            var cacheItem = (StiSignatureCacheItem)item.Tag;

            currentSignature.Text.Text = cacheItem.TextText;
            // The font is cloned, so the signature gets its own Font instance rather than the one
            // held by the cache entry.
            currentSignature.Text.Font = (System.Drawing.Font)cacheItem.TextFont.Clone();
            currentSignature.Text.Color = cacheItem.TextColor;
            currentSignature.Text.HorAlignment = cacheItem.TextHorAlignment;
            currentSignature.Text.VertAlignment = cacheItem.TextVertAlignment;
            currentSignature.Image.Stretch = cacheItem.ImageStretch;
            currentSignature.Image.AspectRatio = cacheItem.ImageAspectRatio;
            currentSignature.Image.HorAlignment = cacheItem.ImageHorAlignment;
            currentSignature.Image.VertAlignment = cacheItem.ImageVertAlignment;
            currentSignature.Image.Image = cacheItem.ImageImage;
            currentSignature.SignatureImageBytes = cacheItem.SignatureImageBytes;


            this.Fill();
        }

        /// <summary>
        /// Sets both ink pen dimensions to the weight stored in the clicked item's Tag, giving a
        /// round tip of that size.
        /// </summary>
        private void ItemWeighsPx_Click(object sender, RoutedEventArgs e)
        {
            var item = (Wpf.ControlsV2.StiBigIconMenuItem)sender;

            var value = (double)item.Tag;

            this.signatureDrawingArea.DefaultDrawingAttributes.Width = value;
            this.signatureDrawingArea.DefaultDrawingAttributes.Height = value;
        }
        #endregion buttons

        #region ButtonPaint

        /// <summary>
        /// Switches to drawing mode: the text mode is turned off, the ink canvas starts taking
        /// input, and the text box stops intercepting clicks so strokes reach the canvas.
        /// </summary>
        private void ButtonPaint_Checked(object sender, RoutedEventArgs e)
        {
            this.buttonSetText.IsChecked = false;
            this.signatureDrawingArea.IsHitTestVisible = true;
            this.textBoxSignatureText.IsHitTestVisible = false;
            this.signatureDrawingArea.Focus();
        }

        private void ButtonPaint_Unchecked(object sender, RoutedEventArgs e)
        {
            this.signatureDrawingArea.IsHitTestVisible = false;
        }

        /// <summary>
        /// This event delivers the chosen color as its sender, and the color becomes the pen color
        /// for new strokes.
        /// </summary>
        private void ButtonPaintColor_SelectedColorChanged(object sender, EventArgs e)
        {
            this.signatureDrawingArea.DefaultDrawingAttributes.Color = (Color)sender;
        }
        #endregion ButtonPaint

        #region ButtonSetText

        /// <summary>
        /// Switches to typing mode. Unchecking the paint button raises ButtonPaint_Unchecked, which
        /// stops the ink canvas from taking input.
        /// </summary>
        private void ButtonSetText_Checked(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            this.textBoxSignatureText.IsHitTestVisible = true;
            this.textBoxSignatureText.Focus();
        }

        private void ButtonSetText_Unchecked(object sender, RoutedEventArgs e)
        {
            this.textBoxSignatureText.IsHitTestVisible = false;
        }

        /// <summary>
        /// Opens a Windows Forms font dialog seeded with the signature's font. On OK it stores the
        /// chosen font and refreshes the preview; cancelling changes nothing. The using block
        /// disposes the dialog.
        /// </summary>
        private void MenuItemSetTextFont_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            using (var fontDialog = new System.Windows.Forms.FontDialog())
            {
                fontDialog.Font = currentSignature.Text.Font;

                if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    currentSignature.Text.Font = fontDialog.Font;
                    this.UpdateProperties();
                }
            }
        }

        /// <summary>
        /// Stores the clicked item's alignment and checks only that item among its siblings, so the
        /// submenu behaves like a radio group.
        /// </summary>
        private void MenuItemSetTextHorAlignment_Click(object sender, RoutedEventArgs e)
        {
            var item = (Wpf.ControlsV2.StiMenuItem)sender;
            currentSignature.Text.HorAlignment = (StiTextHorAlignment)item.Tag;
            
            foreach (Wpf.ControlsV2.StiMenuItem obj in this.menuItemSetTextHorAlignment.Items)
            {
                obj.IsChecked = obj == item;
            }

            this.UpdateProperties();
        }

        private void MenuItemSetTextVertAlignment_Click(object sender, RoutedEventArgs e)
        {
            var item = (Wpf.ControlsV2.StiMenuItem)sender;
            currentSignature.Text.VertAlignment = (StiVertAlignment)item.Tag;

            foreach (Wpf.ControlsV2.StiMenuItem obj in this.menuItemSetTextVertAlignment.Items)
            {
                obj.IsChecked = obj == item;
            }

            this.UpdateProperties();
        }
        #endregion ButtonSetText

        #region ButtonImage

        /// <summary>
        /// Leaves both edit modes, lets the user pick an image file, stores its bytes on the
        /// signature and shows them. A read or decode failure clears both the preview and the
        /// stored bytes.
        /// </summary>
        private void ButtonLoadImage_ActionClick(object sender, EventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            this.buttonSetText.IsChecked = false;


            var openFileDialog = new OpenFileDialog { Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif" };

            if (openFileDialog.ShowDialog() == true)
            {
                this.imageSignatureIcon.Source = null;
                try
                {
                    currentSignature.Image.Image = File.ReadAllBytes(openFileDialog.FileName);
                    // The stored image is shown only after these bytes decode.
                    if (currentSignature.Image.Image != null)
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(currentSignature.Image.Image);
                        image.EndInit();
                        imageSignatureIcon.Source = image;
                    }
                }
                catch
                {
                    this.imageSignatureIcon.Source = null;
                    currentSignature.Image.Image = null;
                }

                this.UpdateProperties();
            }
        }

        /// <summary>
        /// Reads the menu item's checked state after the click and stores it as the aspect-ratio
        /// flag.
        /// </summary>
        private void ButtonLoadImageAspectRatio_Click(object sender, RoutedEventArgs e)
        {
            currentSignature.Image.AspectRatio = this.menuItemImageAspectRatio.IsChecked;
            this.UpdateProperties();
        }

        private void MenuItemImageStretch_Click(object sender, RoutedEventArgs e)
        {
            currentSignature.Image.Stretch = this.menuItemImageStretch.IsChecked;
            this.UpdateProperties();
        }

        private void MenuItemImageHorAlignment_Click(object sender, RoutedEventArgs e)
        {
            var item = (Wpf.ControlsV2.StiMenuItem)sender;
            currentSignature.Image.HorAlignment = (StiHorAlignment)item.Tag;

            foreach (Wpf.ControlsV2.StiMenuItem obj in this.menuItemImageHorAlignment.Items)
            {
                obj.IsChecked = obj == item;
            }

            this.UpdateProperties();
        }

        private void MenuItemImageVertAlignment_Click(object sender, RoutedEventArgs e)
        {
            var item = (Wpf.ControlsV2.StiMenuItem)sender;
            currentSignature.Image.VertAlignment = (StiVertAlignment)item.Tag;

            foreach (Wpf.ControlsV2.StiMenuItem obj in this.menuItemImageVertAlignment.Items)
            {
                obj.IsChecked = obj == item;
            }

            this.UpdateProperties();
        }
        #endregion ButtonImage

        #region TBButtons

        /// <summary>
        /// Empties every part of the signature: attached image, drawn image, text and pending ink,
        /// in both the model and the preview.
        /// </summary>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            this.buttonPaintColor.IsChecked = false;
            this.buttonSetText.IsChecked = false;

            currentSignature.Image.Image = null;
            currentSignature.SignatureImageBytes = null;
            currentSignature.Text.Text = string.Empty;
            this.imageSignatureIcon.Source = null;
            this.imageSignatureImage.Source = null;
            this.textBoxSignatureText.Text = string.Empty;
            this.signatureDrawingArea.Strokes.Clear();
        }

        /// <summary>
        /// Saves the current signature with the panel size, truncated to int, as a new cache entry.
        /// It clears the dropdown list and sets needToUpdateCache so the next opening reloads the
        /// list, including the new entry.
        /// </summary>
        private void ButtonSaveSignature_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var cacheItem = new StiSignatureCacheItem(currentSignature, new System.Drawing.Size((int)this.panelSignature.Width, (int)this.panelSignature.Height));
            StiSignatureCache.AddAndSave(cacheItem);
            this.needToUpdateCache = true;
            this.panelLoadSignatures.Children.Clear();

            StiMessageBox.Show(this, "Signature saved successfully.", StiLocalization.Get("Components", "StiSignature"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Fills the dropdown only when the cache has changed. The flag is cleared before the
        /// awaits, so reopening the dropdown during a load does not start a second fill.
        /// </summary>
        private async void ButtonLoadSignature_Opened(object sender, RoutedEventArgs e)
        {
            if (!needToUpdateCache) return;

            this.panelLoadSignatures.Children.Clear();
            this.needToUpdateCache = false;

            this.progressLoadSignature.IsActive = true;
            // The short delay lets the progress indicator render before the list starts building.
            await Task.Delay(30);
            await this.FillCacheSignaturesAsync();
            this.progressLoadSignature.IsActive = false;
        }
        #endregion TBButtons

        #region SignatureDrawingArea
        /// <summary>
        /// After each stroke, the earlier drawing and the new ink are flattened into one PNG that
        /// becomes the signature's drawn image, and the ink is cleared. The next stroke is then
        /// drawn over the updated image.
        /// </summary>
        private void SignatureDrawingArea_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            currentSignature.SignatureImageBytes = GetImageButesFromSignature();
            this.imageSignatureImage.Source = null;

            if (currentSignature.SignatureImageBytes != null)
            {
                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(currentSignature.SignatureImageBytes);
                    image.EndInit();
                    this.imageSignatureImage.Source = image;
                }
                catch
                {
                    this.imageSignatureImage.Source = null;
                    currentSignature.SignatureImageBytes = null;
                }
            }

            // Clearing the strokes prevents them from being drawn twice, since they are now part
            // of the image shown underneath.
            this.signatureDrawingArea.Strokes.Clear();
        }
        #endregion SignatureDrawingArea

        /// <summary>
        /// The chosen color is stored as a GDI color on the signature and applied as a WPF brush to
        /// the text box, so the model and the preview agree.
        /// </summary>
        private void ButtonSetText_SelectedColorChanged(object sender, EventArgs e)
        {
            currentSignature.Text.Color = ((Color)sender).ToGdiColor();
            this.textBoxSignatureText.Foreground = new SolidColorBrush(((Color)sender));
        }
        #endregion Handlers

    }

}
#endregion
