/*
 * Runs the report designer's modal page setup dialog, which edits one page's paper size,
 * orientation, margins, columns and watermark. The constructor stores the designer control, the
 * page and the tab to open, and This_Loaded copies every page value into the controls and builds
 * the paper-size list and image gallery. While the dialog is open, the handlers update only the
 * controls, the live watermark preview and the working fields (font, brush, image bytes,
 * hyperlink, gallery flags). ButtonOK_Click validates the margins, records an undo step, writes
 * everything back to the page and refreshes the designer. Cancel or Escape closes the dialog
 * without touching the page.
 */
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Units;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Image = System.Drawing.Image;

namespace ObtaFen.Components
{
    public sealed partial class StiPageSetupWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Created in the constructor and placed in the colour group box; its BrushChanged event
        /// keeps watermarkColor and the preview's text brush in step.
        /// </summary>
        private StiBrushControl brushControl;

        /// <summary>
        /// Tab shown on load; the enum value is cast directly to the tab control's index.
        /// </summary>
        private StartPage startPage = StartPage.Paper;

        /// <summary>
        /// Toggled by ButtonMoreOptions_Click to show or hide the extra watermark text and image
        /// grids.
        /// </summary>
        private bool isMoreOptions = false;

        /// <summary>
        /// Set while code itself changes the width, height or size combo, so the ValueChanged and
        /// SelectionChanged handlers do not react to those programmatic changes.
        /// </summary>
        private bool textLock;

        private StiDesignerControl designerControl;

        private StiPage page;

        /// <summary>
        /// Supplies the paper sizes whenever StiOptions.Print.CustomPaperSizes is null.
        /// </summary>
        private PrinterSettings printerSetting = new PrinterSettings();

        /// <summary>
        /// Working copy of the watermark font, cloned from the page on load and written back only
        /// by ButtonOK_Click.
        /// </summary>
        private Font watermarkFont;

        /// <summary>
        /// Working copy of the watermark text brush, cloned from the page on load, replaced by
        /// Brush_Changed and written back on OK.
        /// </summary>
        private StiBrush watermarkColor;

        /// <summary>
        /// True while the chosen watermark image comes from a report variable; ButtonOK_Click then
        /// stores only the hyperlink and no image bytes.
        /// </summary>
        private bool isVariableGalleryActivated = false;

        /// <summary>
        /// Same as isVariableGalleryActivated, but for an image resource of the report dictionary.
        /// </summary>
        private bool isResourceGalleryActivated = false;

        /// <summary>
        /// Gallery button height in pixels; buttons are twice as wide, and ConvertImageToWpfImage
        /// uses the same bounds to decide whether to keep an image's natural size.
        /// </summary>
        private const int itemGallerySize = 32;

        /// <summary>
        /// Raw bytes of the watermark image currently shown; null means no image.
        /// </summary>
        private byte[] watermarkImage;

        /// <summary>
        /// Reference to a variable or resource image, built and parsed with StiHyperlinkProcessor.
        /// </summary>
        private string watermarkImageHyperlink;
        #endregion

        #region Properties
        /// <summary>
        /// True when the variable name parsed from WatermarkImageHyperlink equals the name of one
        /// of the report's image variables.
        /// </summary>
        public bool IsVariableFromGallery
        {
            get
            {
                string variableName = this.GetVariableNameFromExpression();
                // GetVariables already keeps only variables whose value is a System.Drawing.Image,
                // so a hyperlink to a variable of another type gives false.
                foreach (var v in this.GetVariables())
                {
                    if (v.Name != null && v.Name == variableName)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when the resource name parsed from WatermarkImageHyperlink names one of the
        /// report's image resources with content.
        /// </summary>
        public bool IsResourceFromGallery
        {
            get
            {
                string resourceName = this.GetResourceNameFromHyperlink();
                foreach (var v in this.GetResources())
                {
                    if (v.Name != null && v.Name == resourceName)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Caption naming the variable or resource the watermark image came from.
        /// </summary>
        public string Specification
        {
            get
            {
                return this.labelSpecification.Text;
            }
            set
            {
                this.labelSpecification.Text = value;
                // A null, empty or whitespace value hides the label, so clearing the source also
                // removes its caption.
                this.labelSpecification.Visibility = string.IsNullOrWhiteSpace(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Setting the bytes refreshes both the preview control and the picture box, resizes the
        /// picture box and updates the drop hint and the remove button.
        /// </summary>
        public byte[] WatermarkImage
        {
            get
            {
                return this.watermarkImage;
            }
            set
            {
                this.watermarkImage = value;
                // The preview control receives a bitmap decoded at 200 by 200 pixels; the picture
                // box gets its own image built from the box's current size.
                var sysImage = StiImageConverter.BytesToImage(value, 200, 200, true, false);
                this.watermarkControl.Image = sysImage;
                this.pictureBox.Source = ConvertImageToWpfImageSource(value, (int)pictureBox.ActualWidth, (int)this.pictureBox.ActualHeight);

                // The picture box takes the image's pixel size only if the panel is taller than
                // both of its sides; for example a 120 by 80 image in a 150-high panel is shown at
                // 120 by 80, while a 300 by 80 image falls to the else branch.
                if (this.watermarkImage != null && this.panelImage.ActualHeight > sysImage.Height && this.panelImage.ActualHeight > sysImage.Width)
                {
                    this.pictureBox.Height = sysImage.Height;
                    this.pictureBox.Width = sysImage.Width;
                }
                else
                {
                    // NaN restores automatic sizing, so larger images are laid out by the picture
                    // box's own stretch rules.
                    this.pictureBox.Height = double.NaN;
                    this.pictureBox.Width = double.NaN;
                }

                // The drop hint shows only when there is no image.
                this.textBlockDropImageFileHere.Visibility = value == null ? Visibility.Visible : Visibility.Collapsed;
                this.CheckStates();
            }
        }

        public string WatermarkImageHyperlink
        {
            get
            {
                return this.watermarkImageHyperlink;
            }
            set
            {
                this.watermarkImageHyperlink = value;
                this.CheckStates();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every caption from the localization tables; the constructor calls it once, after
        /// DoScaling.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormPageSetup", "title");
            this.tabItemPaperLabel.Text = StiLocalization.Get("PropertyMain", "Paper");
            this.tabItemColumnsLabel.Text = StiLocalization.Get("PropertyMain", "Columns");
            this.tabItemWatermarkLabel.Text = StiLocalization.Get("PropertyMain", "Watermark");
            // Removing "&" strips the access-key marker from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.buttonMoreOptions.Content = StiLocalization.Get("Buttons", "MoreOptions");
            this.checkBoxMirrorMargins.Content = Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "MirrorMargins");
            this.labelWatermarkEnabled.Text = StiLocalization.Get("PropertyMain", "Enabled");
            this.labelWatermarkEnabledExpression.Text = StiLocalization.Get("PropertyMain", "Expression");
            // Localized label strings may end with a colon, which is removed here and in the other
            // Replace(":", "") calls below.
            this.labelSize.Text = StiLocalization.Get("FormPageSetup", "Size").Replace(":", "");
            this.labelWidth.Text = StiLocalization.Get("FormPageSetup", "Width").Replace(":", "");
            this.labelHeight.Text = StiLocalization.Get("FormPageSetup", "Height").Replace(":", "");
            this.labelMargins.Text = StiLocalization.Get("FormPageSetup", "Margins");
            this.labelPaperOrientation.Text = StiLocalization.Get("FormPageSetup", "groupOrientation");
            this.comboBoxItemPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            this.comboBoxItemLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            this.labelNumberOfColumns.Text = StiLocalization.Get("FormPageSetup", "NumberOfColumns").Replace(":", "");
            this.labelColumnWidth.Text = StiLocalization.Get("FormPageSetup", "labelColumnWidth").Replace(":", "");
            this.labelColumnGaps.Text = StiLocalization.Get("FormPageSetup", "labelColumnGaps").Replace(":", "");
            this.checkBoxGapAfterLastColumn.Content = StiLocalization.Get("PropertyMain", "GapAfterLastColumn");
            this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
            this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
            this.labelWatermarkAngle.Text = StiLocalization.Get("FormPageSetup", "labelAngle").Replace(":", "");
            this.labelSelectFont.Text = StiLocalization.Get("FormPageSetup", "labelSelectFont").Replace(":", "");
            this.labelSelectBrush.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormPageSetup", "labelSelectBrush").Replace(":", "");
            this.buttonWatermarkFont.Content = StiLocalization.Get("PropertyMain", "Font");
            this.checkBoxWatermarkRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
            this.checkBoxWatermarkShowBehind.Content = StiLocalization.Get("PropertyMain", "ShowBehind");
            this.checkBoxWatermarkShowImageBehind.Content = StiLocalization.Get("PropertyMain", "ShowImageBehind");
            this.checkBoxWatermarkAspectRatio.Content = StiLocalization.Get("PropertyMain", "AspectRatio");
            this.checkBoxWatermarkImageStretch.Content = StiLocalization.Get("PropertyMain", "ImageStretch");
            this.checkBoxWatermarkImageTiling.Content = StiLocalization.Get("PropertyMain", "ImageTiling");
            this.labelWatermarkImageAlignment.Text = StiLocalization.Get("FormPageSetup", "labelImageAlignment").Replace(":", "");
            this.labelWatermarkImageMultipleFactor.Text = StiLocalization.Get("FormPageSetup", "labelMultipleFactor").Replace(":", "");
            this.labelWatermarkImageTransparency.Text = StiLocalization.Get("FormPageSetup", "labelImageTransparency").Replace(":", "");
            this.groupBoxWatermarkImage.Header = StiLocalization.Get("FormPageSetup", "groupImage");
            this.groupBoxWatermarkText.Header = StiLocalization.Get("FormPageSetup", "groupText");
            // The first band expression tip serves as the hint text shown while the
            // enabled-expression box is empty.
            this.labelConditionWatermark.Text = StiExpressionTipHelper.Get(Stimulsoft.Base.StiExpressionTip.Band).FirstOrDefault();
            // Item order is fixed: index 0 Enabled, 1 Disabled, 2 Expression, and This_Loaded,
            // ComboBoxWatermarkEnabled_SelectionChanged and ButtonOK_Click all rely on those
            // indexes.
            this.comboBoxWatermarkEnabled.Items.Clear();
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Enabled"));
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Disabled"));
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Expression"));
            this.textBlockDropImageFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere").Replace(":", "");
        }

        /// <summary>
        /// Loads the tab header images and the icons of the expression, open-file and remove-image
        /// buttons.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.PageOptionPaper(), this.imageTabPaper);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.PageOptionColumns(), this.imageTabColumns);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.PageOptionWatermark(), this.imageTabWatermark);

            this.buttonExpression.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonImageOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonRemoveImage.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
        }

        /// <summary>
        /// Enables the remove-image button only while an image is held; the WatermarkImage and
        /// WatermarkImageHyperlink setters call it after each change.
        /// </summary>
        internal void CheckStates()
        {
            this.buttonRemoveImage.IsEnabled = this.WatermarkImage != null;
        }

        /// <summary>
        /// Fills the gallery with one toggle button per image variable and per image resource and
        /// checks the button matching the current hyperlink.
        /// </summary>
        private void BuildGallery()
        {
            var variables = this.GetVariables();
            var resources = this.GetResources();
            // The gallery is hidden when the report has neither image variables nor image
            // resources.
            this.panelImageGallery.Visibility = variables.Any() || resources.Any() ? Visibility.Visible : Visibility.Collapsed;

            this.panelImageGallery.Children.Clear();
            // Names are read once before the loops so each button can be pre-checked against the
            // current hyperlink.
            string variableName = this.GetVariableNameFromExpression();
            string resourceName = this.GetResourceNameFromHyperlink();

            //variables
            foreach (var var in variables)
            {
                try
                {
                    // The using block disposes this image when the button is built, which is why
                    // CreateGalleryButton stores a clone in the button's Tag.
                    using (Image image = var.ValueObject as Image)
                    {
                        var itemGallery = this.CreateGalleryButton(var.Name, image, var);
                        // Setting IsChecked here happens before the Checked handler is attached,
                        // so pre-checking does not run GalleryButton_Checked.
                        itemGallery.IsChecked = variableName == var.Name;
                        itemGallery.ToolTip = $"{StiLocalization.Get("PropertyMain", "Variable")}: {var.Name}";
                        itemGallery.Checked += this.GalleryButton_Checked;
                        this.panelImageGallery.Children.Add(itemGallery);
                    }
                }
                catch { }
            }

            //resources
            foreach (var res in resources)
            {
                try
                {
                    // Resource content is decoded from its bytes; content that is not a readable
                    // image throws and is skipped by the catch below.
                    using (MemoryStream ms = new MemoryStream(res.Content))
                    using (Image image = Image.FromStream(ms))
                    {
                        var itemGallery = this.CreateGalleryButton(res.Name, image, res);
                        itemGallery.IsChecked = resourceName == res.Name;
                        itemGallery.Checked += this.GalleryButton_Checked;
                        itemGallery.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {res.Name}";
                        this.panelImageGallery.Children.Add(itemGallery);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds one gallery toggle button whose Tag pairs a clone of the image with its source
        /// variable or resource; GalleryButton_Checked reads both and This_Closed disposes the
        /// clone.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var itemGallery = new StiToggleButton
            {
                Tag = new ImageData
                {
                    Image = image.Clone() as Image,
                    Data = tag
                },
                Content = ConvertImageToWpfImage(image),
                Width = 2 * itemGallerySize,
                Height = itemGallerySize,
                Margin = new Thickness(0, 0, 6, 0)
            };

            return itemGallery;
        }

        /// <summary>
        /// Decodes image bytes at the given width and height and returns a WPF image source; the
        /// intermediate bitmap is disposed before returning.
        /// </summary>
        private static ImageSource ConvertImageToWpfImageSource(byte[] image, int width, int height)
        {
            using (var bitmap = StiImageConverter.BytesToImage(image, width, height, true, false))
            {
                return bitmap.GetImageSource();
            }
        }

        /// <summary>
        /// Wraps a GDI+ image in a WPF Image control for gallery buttons; a null image gives null
        /// content.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(Image image)
        {
            if (image == null)
                return null;

            // The bitmap copy is disposed when the method returns. The GDI handle from GetHbitmap
            // is deleted once the BitmapSource holds its own copy of the pixels.
            using (var bitmap = new Bitmap(image))
            {
                ImageSource bmpSrc = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);

                var img = new System.Windows.Controls.Image
                {
                    Stretch = Stretch.Uniform,
                    Source = bmpSrc
                };

                // Only images smaller than the button (under 64 wide and under 32 high) get a
                // fixed size, so a 20 by 20 icon stays 20 by 20 instead of being scaled up by
                // Stretch.Uniform; larger ones are scaled down to fit.
                if (image.Width < 64 && image.Height < itemGallerySize)
                {
                    img.Width = image.Width;
                    img.Height = image.Height;
                }

                return img;
            }
        }

        /// <summary>
        /// Only resources of image type with non-null content are offered, which BuildGallery needs
        /// because it reads Content into a stream.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.page.Report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Image && v.Content != null).ToList();
        }

        /// <summary>
        /// Only variables whose current value object is a System.Drawing.Image are offered.
        /// </summary>
        private List<StiVariable> GetVariables()
        {
            return this.page.Report.Dictionary.Variables.ToList().Where(v => v.ValueObject is Image).ToList();
        }

        /// <summary>
        /// Resolves the bytes behind WatermarkImageHyperlink through the report.
        /// </summary>
        private byte[] GetVariableImage()
        {
            return StiHyperlinkProcessor.GetBytes(this.page.Report, this.WatermarkImageHyperlink, false, false);
        }

        /// <summary>
        /// Resolves the bytes behind WatermarkImageHyperlink through the report, the same call as
        /// GetVariableImage.
        /// </summary>
        private byte[] GetResourceImage()
        {
            return StiHyperlinkProcessor.GetBytes(this.page.Report, this.WatermarkImageHyperlink, false, false);
        }

        private string GetVariableNameFromExpression()
        {
            return StiHyperlinkProcessor.GetVariableNameFromHyperlink(this.WatermarkImageHyperlink);
        }

        private string GetResourceNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.WatermarkImageHyperlink);
        }

        /// <summary>
        /// Fills comboBoxSize with "Custom" at index 0 followed by each non-custom printer paper
        /// name, and selects the entry that matches the page.
        /// </summary>
        private void BuildListOfPageSizes()
        {
            // Page dimensions are converted to hundredths of an inch and rounded, so they can be
            // compared with the printer paper sizes.
            int width = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageWidth), 0);
            int height = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageHeight), 0);

            // Guards against ComboBoxSize_SelectionChanged overwriting the page dimensions while
            // the selection is set below.
            this.textLock = true;

            string name = string.Empty;
            // Configured custom paper sizes take precedence; the default printer settings are used
            // only when none are configured.
            PrinterSettings.PaperSizeCollection printerSizes = StiOptions.Print.CustomPaperSizes;
            if (printerSizes == null) printerSizes = this.printerSetting.PaperSizes;

            this.comboBoxSize.Items.Add(StiLocalization.Get("Wizards", "Custom"));
            foreach (PaperSize paperSize in printerSizes)
            {
                // For a custom page, the first paper within less than 10 units on both sides in
                // either orientation is taken; for example a 1169 by 827 page matches a paper
                // listed as 827 by 1169.
                if (this.page.PaperSize == PaperKind.Custom)
                {
                    if (((Math.Abs(paperSize.Width - width) < 10 && Math.Abs(paperSize.Height - height) < 10) ||
                        (Math.Abs(paperSize.Height - width) < 10 && Math.Abs(paperSize.Width - height) < 10)) && name.Length == 0)
                    {
                        name = paperSize.PaperName;
                    }
                }
                else if (this.page.PaperSize == paperSize.Kind)
                    name = paperSize.PaperName;

                if (paperSize.Kind != PaperKind.Custom)
                    this.comboBoxSize.Items.Add(paperSize.PaperName);
            }

            // A custom page always shows "Custom", overriding any name found by size above.
            if (this.page.PaperSize == PaperKind.Custom)
                name = StiLocalization.Get("Wizards", "Custom");

            this.comboBoxSize.SelectedValue = name;
            // If the chosen name is not in the list, the combo text stays empty and the last paper
            // is selected instead.
            if (this.comboBoxSize.Text.Length == 0)
            {
                this.comboBoxSize.SelectedIndex = this.comboBoxSize.Items.Count - 1;
            }

            this.textLock = false;
        }

        /// <summary>
        /// Load handler that copies the page into the controls, picks the watermark image source,
        /// builds the gallery and opens the requested tab.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 0 is portrait and 1 is landscape, matching comboBoxItemPortrait and
            // comboBoxItemLandscape.
            this.comboBoxPaperOrientation.SelectedIndex = this.page.Orientation == StiPageOrientation.Portrait ? 0 : 1;

            this.textBoxWidth.Value = this.page.PageWidth;
            this.textBoxHeight.Value = this.page.PageHeight;
            this.textBoxLeft.Value = this.page.Margins.Left;
            this.textBoxRight.Value = this.page.Margins.Right;
            this.textBoxTop.Value = this.page.Margins.Top;
            this.textBoxBottom.Value = this.page.Margins.Bottom;
            this.checkBoxMirrorMargins.IsChecked = this.page.MirrorMargins;
            
            // The column settings are the page's own (ButtonOK_Click writes them back).
            this.intUpDownNumberOfColumns.Value = this.page.Columns;
            this.textBoxColumnWidth.Text = this.page.ColumnWidth.ToString();
            this.textBoxColumnGaps.Text = this.page.ColumnGaps.ToString();
            this.checkBoxGapAfterLastColumn.IsChecked = this.page.GapAfterLastColumn;
            this.checkBoxRightToLeft.IsChecked = this.page.RightToLeft;

            // The list is cleared before BuildListOfPageSizes adds "Custom" and the paper names.
            this.comboBoxSize.Items.Clear();
            this.comboBoxSize.SelectedValue = "Custom";
            this.BuildListOfPageSizes();

            this.textBoxWatermarkText.Text = this.page.Watermark.Text;
            this.intUpDownWatermarkAngle.Value = (int)this.page.Watermark.Angle;
            // Font and brush are cloned so edits in the dialog do not reach the page until OK.
            this.watermarkFont = this.page.Watermark.Font.Clone() as Font;
            this.watermarkColor = this.page.Watermark.TextBrush.Clone() as StiBrush;
            this.brushControl.Brush = this.watermarkColor;
            this.watermarkControl.TextBrush = this.brushControl.Brush.ToWpfBrush(false);
            this.checkBoxWatermarkRightToLeft.IsChecked = this.page.Watermark.RightToLeft;
            this.checkBoxWatermarkShowBehind.IsChecked = this.page.Watermark.ShowBehind;
            this.checkBoxWatermarkShowImageBehind.IsChecked = this.page.Watermark.ShowImageBehind;
            this.checkBoxWatermarkAspectRatio.IsChecked = this.page.Watermark.AspectRatio;
            this.checkBoxWatermarkImageStretch.IsChecked = this.page.Watermark.ImageStretch;
            this.checkBoxWatermarkImageTiling.IsChecked = this.page.Watermark.ImageTiling;
            this.textBoxWatermarkImageMultipleFactor.Value = this.page.Watermark.ImageMultipleFactor;
            this.sliderWatermarkImageTransparency.Value = this.page.Watermark.ImageTransparency;
            this.watermarkControl.Font = this.watermarkFont;

            // The nine entries are added in this order; the switch below and ButtonOK_Click match
            // them by localized text, not by index.
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
            
            switch (this.page.Watermark.ImageAlignment)
            {
                case ContentAlignment.BottomCenter:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
                    break;

                case ContentAlignment.BottomLeft:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
                    break;

                case ContentAlignment.BottomRight:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");
                    break;

                case ContentAlignment.MiddleCenter:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
                    break;

                case ContentAlignment.MiddleLeft:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
                    break;

                case ContentAlignment.MiddleRight:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
                    break;

                case ContentAlignment.TopCenter:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
                    break;

                case ContentAlignment.TopLeft:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
                    break;

                case ContentAlignment.TopRight:
                    this.comboBoxWatermarkImageAlignment.Text = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
                    break;
            }

            // Image bytes and hyperlink are loaded first, so the gallery checks below can read the
            // hyperlink.
            this.WatermarkImage = page.Watermark.ImageBytes;
            this.WatermarkImageHyperlink = page.Watermark.ImageHyperlink;

            // Embedded image bytes take priority; only without them is the hyperlink tried as a
            // gallery variable and then as a gallery resource.
            if (this.page.Watermark.ExistImage())
                this.WatermarkImage = this.page.Watermark.ImageBytes;

            else if (this.IsVariableFromGallery)
            {
                // A variable source shows its name, sets the variable flag and replaces the
                // preview with the bytes resolved from the hyperlink.
                this.Specification = this.GetVariableNameFromExpression();
                this.isVariableGalleryActivated = true;
                this.WatermarkImage = this.GetVariableImage();
            }
            else if (this.IsResourceFromGallery)
            {
                this.Specification = this.GetResourceNameFromHyperlink();
                this.isResourceGalleryActivated = true;
                this.WatermarkImage = this.GetResourceImage();
            }

            // The watermark tab can be hidden through the designer options.
            if (!StiOptions.Designer.ShowWatermarkInPageSetup)
                this.tabItemWatermark.Visibility = Visibility.Collapsed;

            // A non-empty enabled expression selects the Expression entry (index 2); otherwise the
            // Enabled flag picks index 0 or 1.
            if (!string.IsNullOrEmpty(this.page.Watermark.EnabledExpression))
            {
                this.textBoxWatermarkEnabledExpression.Text = this.page.Watermark.EnabledExpression;
                this.comboBoxWatermarkEnabled.SelectedIndex = 2;
            }
            else
                this.comboBoxWatermarkEnabled.SelectedIndex = this.page.Watermark.Enabled ? 0 : 1;

            // Relies on the StartPage order matching the tab order: Paper 0, Column 1, Watermark
            // 2.
            this.tabControl.SelectedIndex = (int)this.startPage;

            this.BuildGallery();
            this.CheckStates();            

            // Focus on the watermark text box is given after a short delay rather than immediately
            // in the load handler.
            await Task.Delay(200);
            if (this.startPage == StartPage.Watermark)
                this.textBoxWatermarkText.Focus();
                        
            // The size-change handlers are attached only here, so the width and height values set
            // above cannot switch the size combo to "Custom".
            this.textBoxWidth.ValueChanged += this.TextBoxWidth_ValueChanged;
            this.textBoxHeight.ValueChanged += this.TextBoxHeight_ValueChanged;
        }

        /// <summary>
        /// Disposes the image clones held by the gallery buttons, then has the designer raise its
        /// selected-objects changed notification, whether the dialog ended with OK or not.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            foreach (var item in this.panelImageGallery.Children)
            {
                if (item is StiToggleButton)
                {
                    var imageItem = item as StiToggleButton;
                    var imageData = imageItem.Tag as ImageData;
                    imageData.Image.Dispose();
                }
            }

            this.designerControl.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Escape closes the dialog without applying changes.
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
        /// The hint label is visible only while the expression box is empty.
        /// </summary>
        private void textBoxWatermarkEnabledExpression_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelConditionWatermark.Visibility = (this.textBoxWatermarkEnabledExpression.Text.Length == 0).ToVisibility();
        }

        /// <summary>
        /// Makes the gallery act like a radio group: the clicked button becomes the watermark image
        /// source and every other button is unchecked.
        /// </summary>
        private void GalleryButton_Checked(object sender, RoutedEventArgs e)
        {
            // Previous source state is cleared first, so only the branch matching the clicked
            // item's data sets a name and flag.
            this.Specification = null;
            this.isResourceGalleryActivated = false;
            this.isVariableGalleryActivated = false;

            var currentButton = sender as StiToggleButton;
            if (currentButton != null)
            {
                if (currentButton.IsChecked == true)
                {
                    var imageData = currentButton.Tag as ImageData;
                    // The preview is fed from the clone stored in the Tag, converted back to
                    // bytes.
                    this.WatermarkImage = StiImageConverter.ImageToBytes(imageData.Image, false);

                    if (imageData.Data is StiResource)
                    {
                        var res = imageData.Data as StiResource;
                        this.Specification = res.Name;
                        this.isResourceGalleryActivated = true;
                        // Stores a resource reference rather than the bytes; ButtonOK_Click then
                        // saves only this hyperlink because isResourceGalleryActivated is set.
                        this.WatermarkImageHyperlink = StiHyperlinkProcessor.CreateResourceName(res.Name);
                    }

                    if (imageData.Data is StiVariable)
                    {
                        var var = imageData.Data as StiVariable;
                        this.Specification = var.Name;
                        this.isVariableGalleryActivated = true;
                        // Stores a variable reference so the page reads the image from the
                        // variable when rendered.
                        this.WatermarkImageHyperlink = StiHyperlinkProcessor.CreateVariableName(var.Name);
                    }
                }
            }

            foreach (var item in this.panelImageGallery.Children)
            {
                if (item is StiToggleButton)
                {
                    var imageItem = item as StiToggleButton;
                    // Unchecking the other buttons does not raise Checked, so this loop does not
                    // re-enter the handler.
                    imageItem.IsChecked = currentButton == imageItem;
                }
            }
        }

        /// <summary>
        /// A manual width change selects "Custom" (index 0), unless textLock shows that code is
        /// setting the value.
        /// </summary>
        private void TextBoxWidth_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (this.textLock) return;
            this.comboBoxSize.SelectedIndex = 0;
        }

        /// <summary>
        /// A manual height change selects "Custom" (index 0), unless textLock shows that code is
        /// setting the value.
        /// </summary>
        private void TextBoxHeight_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (this.textLock) return;
            this.comboBoxSize.SelectedIndex = 0;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The expression label and box are shown only for the Expression entry (index 2).
        /// </summary>
        private void ComboBoxWatermarkEnabled_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxWatermarkEnabled.SelectedIndex == 2)
            {
                this.labelWatermarkEnabledExpression.Visibility = Visibility.Visible;
                this.panelWatermarkEnabledExpression.Visibility = Visibility.Visible;
            }
            else
            {
                this.labelWatermarkEnabledExpression.Visibility = Visibility.Collapsed;
                this.panelWatermarkEnabledExpression.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides this dialog while the code editor edits the enabled expression;
        /// ButtonEditConditionRunClosed shows it again.
        /// </summary>
        private void ButtonEditConditionRun_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.page.Report, this.textBoxWatermarkEnabledExpression.Text, StiCodeEditorMode.EditorCode, null, ButtonEditConditionRunClosed);
        }

        /// <summary>
        /// Copies the edited text back only when the editor was confirmed, then re-shows this
        /// dialog modally in either case.
        /// </summary>
        private void ButtonEditConditionRunClosed(object sender, EventArgs e)
        {
            StiTextEditorWindow editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult)
            {
                this.textBoxWatermarkEnabledExpression.Text = editor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Validates margins, then writes every dialog value to the page inside one undo step and
        /// refreshes the designer.
        /// </summary>
        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            ErrorProviderHelper.CloseAllMessages();
            double width = this.textBoxWidth.Value;
            double height = this.textBoxHeight.Value;
            double left = this.textBoxLeft.Value;
            double right = this.textBoxRight.Value;
            double top = this.textBoxTop.Value;
            double bottom = this.textBoxBottom.Value;
            this.page.MirrorMargins = this.checkBoxMirrorMargins.IsChecked == true;
            double columnWidth = this.textBoxColumnWidth.Value;
            double columnGaps = this.textBoxColumnGaps.Value;
            double watermarkImageMultipleFactor = this.textBoxWatermarkImageMultipleFactor.Value;

            // Horizontal margins must leave some width: with width 21, left 10 and right 11 the
            // sum 21 is not less than 21, so the error is shown and nothing is saved.
            if (left + right >= width)
            {
                ErrorProviderHelper.ShowError2(this.textBoxLeft, StiLocalization.Get("FormOptions", "MessageLeftRightNotValid"), PlacementMode.Right);
                this.textBoxLeft.Focus();
                return;
            }

            // Same rule vertically: top plus bottom must be strictly less than the height.
            if (top + bottom >= height)
            {
                ErrorProviderHelper.ShowError2(this.textBoxTop, StiLocalization.Get("FormOptions", "MessageTopBottomNotValid"), PlacementMode.Right);
                this.textBoxTop.Focus();
                return;
            }

            // The progress indicator is turned on and the short delay lets the dispatcher show it
            // before the page is changed.
            this.progress.IsActive = true;
            await Task.Delay(50);

            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // The undo snapshot is taken before the orientation, size, margins, columns and
            // watermark are written below.
            this.designerControl.UndoRedoSave(StiLocalization.Get("FormPageSetup", "title"), true);
            this.page.Orientation = comboBoxItemPortrait.IsSelected ? StiPageOrientation.Portrait : StiPageOrientation.Landscape;
            this.page.PageWidth = this.textBoxWidth.Value;
            this.page.PageHeight = this.textBoxHeight.Value;
            this.page.Margins = new StiMargins(this.textBoxLeft.Value, this.textBoxRight.Value, this.textBoxTop.Value, this.textBoxBottom.Value);

            page.Columns = this.intUpDownNumberOfColumns.Value;
            page.ColumnWidth = columnWidth;
            page.ColumnGaps = columnGaps;
            page.GapAfterLastColumn = this.checkBoxGapAfterLastColumn.IsChecked == true;
            page.RightToLeft = this.checkBoxRightToLeft.IsChecked == true;

            // A gallery source clears the embedded bytes and keeps only the hyperlink; any other
            // source stores the bytes and the hyperlink, which is null after a file was loaded or
            // the image removed.
            if (this.isVariableGalleryActivated || this.isResourceGalleryActivated)
            {
                this.page.Watermark.PutImage((byte[])null);
                this.page.Watermark.ImageHyperlink = this.WatermarkImageHyperlink;
            }
            else
            {
                this.page.Watermark.PutImage(this.WatermarkImage);
                this.page.Watermark.ImageHyperlink = this.WatermarkImageHyperlink;
            }

            this.page.Watermark.Text = this.textBoxWatermarkText.Text;
            this.page.Watermark.Angle = (float)this.intUpDownWatermarkAngle.Value;
            this.page.Watermark.Font = this.watermarkFont;
            this.page.Watermark.TextBrush = this.watermarkColor;
            this.page.Watermark.RightToLeft = this.checkBoxWatermarkRightToLeft.IsChecked == true;
            this.page.Watermark.ShowBehind = this.checkBoxWatermarkShowBehind.IsChecked == true;
            this.page.Watermark.ShowImageBehind = this.checkBoxWatermarkShowImageBehind.IsChecked == true;
            this.page.Watermark.AspectRatio = this.checkBoxWatermarkAspectRatio.IsChecked == true;
            this.page.Watermark.ImageStretch = this.checkBoxWatermarkImageStretch.IsChecked == true;
            this.page.Watermark.ImageTiling = this.checkBoxWatermarkImageTiling.IsChecked == true;
            this.page.Watermark.ImageMultipleFactor = watermarkImageMultipleFactor;
            this.page.Watermark.ImageTransparency = (int)this.sliderWatermarkImageTransparency.Value;

            // Alignment is matched by the localized text of the combo, one comparison for each of
            // the nine entries; if no text matches, the page keeps its current alignment.
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomCenter;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomLeft;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomRight;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleCenter;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleLeft;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleRight;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
                this.page.Watermark.ImageAlignment = ContentAlignment.TopCenter;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
                this.page.Watermark.ImageAlignment = ContentAlignment.TopLeft;

            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
                this.page.Watermark.ImageAlignment = ContentAlignment.TopRight;

            // Index 0 enables the watermark, 1 disables it, and 2 enables it and sets the
            // expression; indexes 0 and 1 clear any earlier expression.
            switch (this.comboBoxWatermarkEnabled.SelectedIndex)
            {
                case 0:
                    this.page.Watermark.EnabledExpression = string.Empty;
                    this.page.Watermark.Enabled = true;
                    break;

                case 1:
                    this.page.Watermark.EnabledExpression = string.Empty;
                    this.page.Watermark.Enabled = false;
                    break;

                case 2:
                    this.page.Watermark.EnabledExpression = this.textBoxWatermarkEnabledExpression.Text;
                    this.page.Watermark.Enabled = true;
                    break;
            }

            PrinterSettings.PaperSizeCollection printerSizes = StiOptions.Print.CustomPaperSizes;
            if (printerSizes == null) printerSizes = this.printerSetting.PaperSizes;
            // Index 0 is "Custom"; any other entry is mapped back to a PaperKind by comparing
            // paper names.
            if (this.comboBoxSize.SelectedIndex == 0)
            {
                this.page.PaperSize = PaperKind.Custom;
            }
            else
            {
                foreach (PaperSize paperSize in printerSizes)
                {
                    if (paperSize.PaperName == this.comboBoxSize.SelectedValue.ToString())
                    {
                        this.page.PaperSize = paperSize.Kind;
                    }
                }
            }

            // Setting DialogResult closes the modal window and reports success to the caller.
            this.DialogResult = true;

            await Task.Delay(50);
            StiVisualUpdater.Update(this.designerControl, true);
            StiVisualUpdater.UpdatePageWatermark(this.designerControl);

            // A one-shot timer runs a further designer update about a second after closing;
            // Timer_Tick stops it on its first tick.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1.05) };
            timer.Tick += this.Timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Stops the timer so it fires once, then updates the designer's selected items.
        /// </summary>
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop();
            StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining(this.designerControl, true);
        }

        /// <summary>
        /// Shows the transparency as a percent of 255: a slider value of 255 shows 100%, 128 shows
        /// 50%, 0 shows 0%.
        /// </summary>
        private void SliderWatermarkImageTransparency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            e.Handled = true;

            // The null check covers calls made before the text block exists.
            if (this.textWatermarkImageTransparency != null)
                this.textWatermarkImageTransparency.Text = Math.Round(this.sliderWatermarkImageTransparency.Value / 2.55f, 0).ToString() + "%";

            this.watermarkControl.ImageTransparent = this.sliderWatermarkImageTransparency.Value;
        }

        /// <summary>
        /// Converts the chosen paper size into the page's unit and writes it to the width and
        /// height boxes.
        /// </summary>
        private void ComboBoxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Choosing "Custom" leaves the current width and height unchanged.
            if (this.comboBoxSize.SelectedIndex == 0) return;

            if (!this.textLock)
            {
                // textLock stops the width and height changes made below from switching the combo
                // back to "Custom".
                this.textLock = true;
                PrinterSettings.PaperSizeCollection printerSizes = StiOptions.Print.CustomPaperSizes;
                if (printerSizes == null) printerSizes = this.printerSetting.PaperSizes;
                PaperSize ps = null;
                foreach (PaperSize paperSize in printerSizes)
                {
                    if (paperSize.PaperName == this.comboBoxSize.SelectedValue.ToString())
                    {
                        ps = paperSize;
                        break;
                    }
                }
                // PaperSize values are used as the starting width and height for the unit
                // conversion below.
                double width = ps.Width;
                double height = ps.Height;

                // Metric units are converted with PrinterUnitConvert to tenths of a millimetre,
                // divided by 10 once more for centimetres; other units go through the page's
                // hundredths-of-an-inch conversion, rounded to 2 decimals.
                if (this.page.Unit is StiCentimetersUnit || this.page.Unit is StiMillimetersUnit)
                {
                    width = PrinterUnitConvert.Convert(ps.Width, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
                    height = PrinterUnitConvert.Convert(ps.Height, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);

                    if (this.page.Unit is StiCentimetersUnit)
                    {
                        width /= 10;
                        height /= 10;
                    }

                }
                else
                {
                    width = Math.Round(this.page.ConvertFromHInches(this.page.Unit, width), 2);
                    height = Math.Round(this.page.ConvertFromHInches(this.page.Unit, height), 2);
                }

                // In landscape the paper's width and height are swapped into the boxes.
                if (this.comboBoxItemLandscape.IsSelected)
                {
                    this.textBoxHeight.Value = width;
                    this.textBoxWidth.Value = height;
                }
                else
                {
                    this.textBoxWidth.Value = width;
                    this.textBoxHeight.Value = height;
                }
                this.textLock = false;
            }
        }

        /// <summary>
        /// Swaps width and height and rotates the margins a quarter turn, so switching orientation
        /// and back restores the original values.
        /// </summary>
        private void ComboBoxPaperOrientation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var currentL = this.textBoxLeft.Value;
            var currentR = this.textBoxRight.Value;
            var currentT = this.textBoxTop.Value;
            var currentB = this.textBoxBottom.Value;

            var h = this.textBoxHeight.Value;
            this.textBoxHeight.Value = this.textBoxWidth.Value;
            this.textBoxWidth.Value = h;

            // Example: portrait L1, R2, T3, B4 becomes landscape L3, R4, T2, B1; switching back to
            // portrait gives L1, R2, T3, B4 again.
            if (this.comboBoxItemLandscape.IsSelected)
            {
                this.textBoxLeft.Value = currentT;
                this.textBoxRight.Value = currentB;
                this.textBoxTop.Value = currentR;
                this.textBoxBottom.Value = currentL;
            }
            else
            {
                this.textBoxLeft.Value = currentB;
                this.textBoxRight.Value = currentT;
                this.textBoxTop.Value = currentL;
                this.textBoxBottom.Value = currentR;
            }
        }

        /// <summary>
        /// Opens the Windows Forms font dialog on the current working font; confirming replaces the
        /// working font and the preview font, cancel keeps both.
        /// </summary>
        private void ButtonWatermarkFont_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FontDialog())
            {
                dialog.Font = this.watermarkFont;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.watermarkFont = dialog.Font;
                    this.watermarkControl.Font = dialog.Font;
                }
            }
        }

        /// <summary>
        /// A double click on the image panel opens the same file dialog as the open button.
        /// </summary>
        private void PanelImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                this.ButtonImageOpen_Click(sender, null);
        }

        /// <summary>
        /// Loads a watermark image from a file chosen by the user and makes it an embedded image
        /// rather than a gallery reference.
        /// </summary>
        private void ButtonImageOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new OpenFileDialog
                {
                    Filter = StiFileDialogHelper.GetImageFilter(),
                    RestoreDirectory = true
                };

                if (openFileDialog.ShowDialog() == true)
                {
                    bool acceptFile = true;
                    var fileInfo = new FileInfo(openFileDialog.FileName);

                    // A file larger than the configured resource maximum needs a Yes answer before
                    // it is loaded.
                    if (fileInfo.Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.No)
                            acceptFile = false;
                    }

                    if (acceptFile)
                    {
                        this.WatermarkImage = StiImageHelper.TryBytesFromFile(openFileDialog.FileName);

                        // The hyperlink, caption and both gallery flags are cleared so
                        // ButtonOK_Click saves the loaded bytes.
                        this.WatermarkImageHyperlink = null;
                        this.Specification = null;
                        this.isVariableGalleryActivated = false;
                        this.isResourceGalleryActivated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Clears the image, its source reference and the gallery flags, so OK saves no image and
        /// no hyperlink.
        /// </summary>
        private void ButtonRemoveImage_Click(object sender, RoutedEventArgs e)
        {
            this.WatermarkImage = null;
            this.watermarkControl.Image = null;
            this.pictureBox.Source = null;

            this.WatermarkImageHyperlink = null;
            this.Specification = null;
            this.isVariableGalleryActivated = false;
            this.isResourceGalleryActivated = false;

            this.textBlockDropImageFileHere.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Keeps the working brush and the preview's text brush in step with the brush control.
        /// </summary>
        private void Brush_Changed(object sender, RoutedEventArgs e)
        {
            this.watermarkColor = this.brushControl.Brush;
            if (this.brushControl != null)
                this.watermarkControl.TextBrush = StiBrushHelper.ToWpfBrush(this.brushControl.Brush, false);
        }

        private void TextBoxWatermarkText_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.watermarkControl.Text = this.textBoxWatermarkText.Text;
        }

        /// <summary>
        /// Text that does not parse as a number leaves the preview angle unchanged.
        /// </summary>
        private void IntUpDownWatermarkAngle_TextChanged(object sender, TextChangedEventArgs e)
        {
            var value = 0.0;
            if (double.TryParse(this.intUpDownWatermarkAngle.Text, out value))
                this.watermarkControl.TextAngle = value;
        }

        /// <summary>
        /// The preview receives the localized text of the selected alignment.
        /// </summary>
        private void ComboBoxWatermarkImageAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxWatermarkImageAlignment.SelectedItem != null)
                this.watermarkControl.ImageAlignment = this.comboBoxWatermarkImageAlignment.SelectedItem.ToString();
        }

        /// <summary>
        /// Attached to both show-behind check boxes, so both preview flags are reread whichever one
        /// changed.
        /// </summary>
        private void ShowBehind_Checked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.TextBehind = this.checkBoxWatermarkShowBehind.IsChecked == true;
            this.watermarkControl.ImageBehind = this.checkBoxWatermarkShowImageBehind.IsChecked == true;
        }

        private void CheckBoxWatermarkImageTiling_Checked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.ImageTiling = this.checkBoxWatermarkImageTiling.IsChecked == true;
        }

        private void CheckBoxWatermarkImageStretch_Checked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.ImageStretch = this.checkBoxWatermarkImageStretch.IsChecked == true;
        }

        /// <summary>
        /// Packs the watermark text into an expression, hides this dialog and opens the expression
        /// editor; TextBoxExpression_WindowClosed reverses both steps.
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            var exp = StiExpressionPacker.PackExpression(this.textBoxWatermarkText.Text, this.page.Report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.page.Report, exp, StiCodeEditorMode.EditorExpression, null, TextBoxExpression_WindowClosed);
        }

        /// <summary>
        /// Unpacks the edited expression into the text box only when the editor was confirmed, then
        /// re-shows this dialog modally.
        /// </summary>
        private void TextBoxExpression_WindowClosed(object sender, EventArgs e)
        {
            StiTextEditorWindow editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult)
            {
                this.textBoxWatermarkText.Text = StiExpressionPacker.UnPackExpression(editor.TextValue, this.page.Report.Designer, false);
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Toggles the extra watermark options and switches the button caption between "More
        /// options" and "Less options".
        /// </summary>
        private void ButtonMoreOptions_Click(object sender, RoutedEventArgs e)
        {
            this.isMoreOptions = !this.isMoreOptions;

            this.gridWatermarkTextMore.Visibility = this.isMoreOptions ? Visibility.Visible : Visibility.Collapsed;
            this.gridWatermarkImageMore.Visibility = this.isMoreOptions ? Visibility.Visible : Visibility.Collapsed;

            this.buttonMoreOptions.Content = this.isMoreOptions
                ? StiLocalization.Get("Buttons", "LessOptions")
                : StiLocalization.Get("Buttons", "MoreOptions");
        }

        /// <summary>
        /// Takes image files dropped on the image area; files whose extension is not an image type
        /// are skipped, and with several images the last one processed wins.
        /// </summary>
        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null) return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            {
                foreach (string file in files.Where(f => f != null))
                {
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    var restype = StiResourceTypeHelper.GetTypeFromExtension(ext);

                    if (restype == StiResourceType.Image)
                    {
                        this.WatermarkImage = StiImageHelper.TryBytesFromFile(file);

                        // As with the file dialog, a dropped file becomes an embedded image and
                        // clears any gallery reference.
                        this.WatermarkImageHyperlink = null;
                        this.Specification = null;
                        this.isVariableGalleryActivated = false;
                        this.isResourceGalleryActivated = false;
                    }
                }
            }
        }

        /// <summary>
        /// Allows a drop only when the dragged data contains a non-empty file list; otherwise the
        /// None effect set first stays.
        /// </summary>
        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null) return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
                e.Effects = DragDropEffects.Move;
        }
        #endregion

        #region class ImageData
        /// <summary>
        /// Tag payload of a gallery button: a clone of the image that the dialog owns and disposes,
        /// plus the StiVariable or StiResource it came from.
        /// </summary>
        private class ImageData
        {
            internal Image Image;
            internal object Data;
        }
        #endregion

        #region class StartPage
        /// <summary>
        /// The order of the members must match the tab order, because This_Loaded casts the value
        /// to the tab index.
        /// </summary>
        public enum StartPage
        {
            Paper,
            Column,
            Watermark
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Stores the designer, page and start tab; the page is read only when the window has
        /// loaded.
        /// </summary>
        public StiPageSetupWindow(StiDesignerControl designerControl, StiPage page, StartPage startPage)
        {
            this.InitializeComponent();
            // In the XAML designer only the component tree is built and the rest of the setup is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.HelpUrl = StiHelpProvider.Report.Watermark;

            // The brush control is created in code and placed into its group box here, with its
            // change event already attached.
            this.brushControl = new StiBrushControl();
            this.brushControl.BrushChanged += this.Brush_Changed;
            this.groupBoxSelectColor.Content = this.brushControl;

            this.designerControl = designerControl;
            this.page = page;
            
            this.startPage = startPage;

            // Images and captions are set once at construction; This_Loaded fills the values from
            // the page later.
            this.DoScaling();
            this.Localize();
        }
        #endregion
    }
}
