/*
 * Edits one report page's paper size, orientation, margins, columns and watermark in a modal
 * dialog, and writes the changes back to the page only when OK passes validation. This_Loaded
 * copies the page's values into the controls. Edits then update the fields and the live watermark
 * preview, without touching the page. ButtonOK_Click saves an undo step, applies everything to the
 * page and refreshes the designer, partly on a one-shot timer. A watermark image either arrives as
 * raw bytes from a file or drop, which are stored in the page, or is picked from a gallery of the
 * report's image variables and resources, in which case only a hyperlink reference is stored. The
 * expression editors hide this window and reopen it with ShowDialog from their close callbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Report.Components;
using ObtaFen.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Wpf;
using System.Drawing.Printing;
using Stimulsoft.Base.Helpers;
using Image = System.Drawing.Image;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudPageSetupWindow
    {
        #region Enums

        /// <summary>
        /// Selects the tab shown first. This_Loaded casts the value to an int tab index, so Paper,
        /// Column and Watermark must stay in the same order as the tabs (0, 1, 2). Watermark also
        /// moves focus to the watermark text box.
        /// </summary>
        public enum StartPage
        {
            Paper,
            Column,
            Watermark
        }
        #endregion

        #region Fields
        /// <summary>
        /// Built in the constructor and placed in groupBoxSelectColor; its BrushChanged event
        /// copies the chosen brush into watermarkColor and the preview.
        /// </summary>
        private StiCloudBrushControl brushControl;
        private StartPage startPage;
        /// <summary>
        /// True while the extra watermark grids are hidden, so the next click on the button shows
        /// them; ButtonMoreOptions_Click flips it each time.
        /// </summary>
        private bool isMoreOptions = true;
        /// <summary>
        /// Set while BuildListOfPageSizes fills comboBoxSize and while comboBoxSizeSelectionChanged
        /// writes the width and height fields, so those selection changes don't overwrite the
        /// page's own dimensions.
        /// </summary>
        private bool textLock;

        private StiDesignerControl designerControl;
        private StiPage page;
        /// <summary>
        /// Holds a clone of the page's watermark font taken on load, so the font dialog can change
        /// it without touching the page until OK.
        /// </summary>
        private Font watermarkFont;
        /// <summary>
        /// Holds a clone of the page's watermark text brush, replaced by BrushChanged and assigned
        /// to the page on OK.
        /// </summary>
        private StiBrush watermarkColor;
        /// <summary>
        /// Set when the current image comes from a gallery variable; together with the resource
        /// flag it makes OK store only the hyperlink and clear the embedded image bytes.
        /// </summary>
        private bool isVariableGalleryActivated = false;
        private bool isResourceGalleryActivated = false;
        /// <summary>
        /// Height of each gallery button, and also the height limit below which
        /// ConvertImageToWpfImage keeps an image at its natural size.
        /// </summary>
        private const int itemGallerySize = 32;
        /// <summary>
        /// Bytes of the image currently shown in the preview; they are written into the page on OK
        /// only when neither gallery flag is set.
        /// </summary>
        private byte[] watermarkImage = null;
        private string watermarkImageHyperlink = null;
        /// <summary>
        /// Supplies the installed printer's paper sizes whenever StiOptions.Print.CustomPaperSizes
        /// is null.
        /// </summary>
        private PrinterSettings printerSetting = new PrinterSettings();
        #endregion

        #region Properties
        /// <summary>
        /// Parses a variable name out of WatermarkImageHyperlink and is true only when an
        /// image-valued variable has exactly that name; variables with a null name never match.
        /// </summary>
        public bool IsVariableFromGallery
        {
            get
            {
                string variableName = GetVariableNameFromExpression();
                return GetVariables().FirstOrDefault(v => v.Name != null && v.Name == variableName) != null;
            }
        }

        /// <summary>
        /// Same test as IsVariableFromGallery, but it matches the name parsed from the hyperlink
        /// against image resources that have content.
        /// </summary>
        public bool IsResourceFromGallery
        {
            get
            {
                string resourceName = GetResourceNameFromHyperlink();
                return GetResources().FirstOrDefault(v => v.Name != null && v.Name == resourceName) != null;
            }
        }

        /// <summary>
        /// Shows the name of the gallery item in use. The label collapses when the value is null,
        /// empty or whitespace, which is how the image-changing handlers hide it.
        /// </summary>
        public string Specification
        {
            get
            {
                return labelSpecification.Text;
            }
            set
            {
                labelSpecification.Text = value;
                labelSpecification.Visibility = !string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Setting the image stores the bytes and refreshes the preview control and the picture
        /// box, then toggles the drop hint and the remove button. Null clears the picture and shows
        /// the drop hint again.
        /// </summary>
        public byte[] WatermarkImage
        {
            get
            {
                return watermarkImage;
            }
            set
            {
                watermarkImage = value;

                // A copy limited to 200 by 200 is built for the preview control. Its dimensions
                // also decide how the picture box is sized below.
                var img = StiImageConverter.BytesToImage(value, 200, 200, true, false);
                watermarkControl.Image = img;
                pictureBox.Source = ConvertImageToWpfImageSource(value, (int)pictureBox.ActualWidth, (int)pictureBox.ActualHeight);

                // An image smaller than the panel's height in both dimensions is shown at its own
                // size. For example, a 120 by 80 preview image in a panel 150 tall gives a 120 by
                // 80 picture box. Otherwise NaN lets the layout size the box automatically. The
                // null check comes first because the size test needs a decoded image.
                if (watermarkImage != null && panelImage.ActualHeight > img.Height && panelImage.ActualHeight > img.Width)
                {
                    pictureBox.Height = img.Height;
                    pictureBox.Width = img.Width;
                }
                else
                {
                    pictureBox.Height = double.NaN;
                    pictureBox.Width = double.NaN;
                }

                textBlockDropImageFileHere.Visibility = value == null ? Visibility.Visible : Visibility.Collapsed;

                CheckStates();
            }
        }

        /// <summary>
        /// Holds the variable or resource reference string that the gallery, IsVariableFromGallery
        /// and IsResourceFromGallery parse. Setting it only re-runs CheckStates; it does not reload
        /// the image.
        /// </summary>
        public string WatermarkImageHyperlink
        {
            get
            {
                return watermarkImageHyperlink;
            }
            set
            {
                watermarkImageHyperlink = value;
                CheckStates();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only wires up controls and stores its arguments. The page's values are read later, in
        /// This_Loaded.
        /// </summary>
        public StiCloudPageSetupWindow(StiDesignerControl designerControl, StiPage page, StartPage startPage)
        {
            InitializeComponent();

            // In a XAML design surface there is no designer or page, so everything after
            // InitializeComponent is skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/report_internals_watermarks_watermark_property.htm";

            // The brush editor is created in code and hosted in the group box, with its change
            // event routed to BrushChanged.
            this.brushControl = new StiCloudBrushControl();
            this.brushControl.BrushChanged += new RoutedEventHandler(this.BrushChanged);
            this.groupBoxSelectColor.Content = this.brushControl;

            this.designerControl = designerControl;
            this.page = page;
            this.startPage = startPage;

            DoScale();
            Localize();
        }

        /// <summary>
        /// Fills every caption from the localization tables. Replace("&amp;", "") strips access-key
        /// markers from button texts, and Replace(":", "") drops trailing colons from field labels.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormPageSetup", "title");
            this.tabItemPaperLabel.Text = StiLocalization.Get("PropertyMain", "Paper");
            this.tabItemColumnsLabel.Text = StiLocalization.Get("PropertyMain", "Columns");
            this.tabItemWatermarkLabel.Text = StiLocalization.Get("PropertyMain", "Watermark");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.buttonMoreOptions.Content = StiLocalization.Get("Buttons", "MoreOptions");
            this.checkBoxMirrorMargins.Content = Loc.Get("PropertyMain", "MirrorMargins");

            this.labelWatermarkEnabled.Text = StiLocalization.Get("PropertyMain", "Enabled");
            this.labelWatermarkEnabledExpression.Text = StiLocalization.Get("PropertyMain", "Expression");

            //Paper size
            this.groupBoxPaperSize.Header = StiLocalization.Get("FormPageSetup", "Paper").Replace(":", "");
            this.labelSize.Text = StiLocalization.Get("FormPageSetup", "Size").Replace(":", "");
            this.labelWidth.Text = StiLocalization.Get("FormPageSetup", "Width").Replace(":", "");
            this.labelHeight.Text = StiLocalization.Get("FormPageSetup", "Height").Replace(":", "");

            this.groupBoxPaperOrientation.Header = StiLocalization.Get("FormPageSetup", "Orientation");
            this.radioButtonPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            this.radioButtonLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            this.groupBoxPaperMargins.Header = StiLocalization.Get("FormPageSetup", "Margins");
            this.labelLeft.Text = StiLocalization.Get("FormPageSetup", "Left").Replace(":", "");
            this.labelRight.Text = StiLocalization.Get("FormPageSetup", "Right").Replace(":", "");
            this.labelTop.Text = StiLocalization.Get("FormPageSetup", "Top").Replace(":", "");
            this.labelBottom.Text = StiLocalization.Get("FormPageSetup", "Bottom").Replace(":", "");

            this.groupBoxPageColumns.Header = StiLocalization.Get("FormPageSetup", "Columns");
            this.labelNumberOfColumns.Text = StiLocalization.Get("FormPageSetup", "NumberOfColumns").Replace(":", "");
            this.labelColumnWidth.Text = StiLocalization.Get("FormPageSetup", "labelColumnWidth").Replace(":", "");
            this.labelColumnGaps.Text = StiLocalization.Get("FormPageSetup", "labelColumnGaps").Replace(":", "");
            this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
            this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");

            this.labelWatermarkAngle.Text = StiLocalization.Get("FormPageSetup", "labelAngle").Replace(":", "");
            this.labelSelectFont.Text = StiLocalization.Get("FormPageSetup", "labelSelectFont").Replace(":", "");
            this.labelSelectBrush.Text = StiLocalization.Get("FormPageSetup", "labelSelectColor").Replace(":", "");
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

            this.labelInfoUnit.Text = StiLocalization.Get("FormPageSetup", "labelInfoUnit").Replace(":", "");

            // These header assignments run after the earlier ones for the same group boxes, so
            // these group texts are the ones displayed.
            this.groupBoxPageColumns.Header = StiLocalization.Get("FormPageSetup", "groupColumns");
            this.groupBoxWatermarkImage.Header = StiLocalization.Get("FormPageSetup", "groupImage");
            this.groupBoxPaperMargins.Header = StiLocalization.Get("FormPageSetup", "groupMargins");
            this.groupBoxPaperOrientation.Header = StiLocalization.Get("FormPageSetup", "groupOrientation");
            this.groupBoxPaperSize.Header = StiLocalization.Get("FormPageSetup", "groupPaper");
            this.groupBoxWatermarkText.Header = StiLocalization.Get("FormPageSetup", "groupText");

            // Clearing first keeps the three entries from being duplicated if Localize runs again.
            // Their order fixes the indexes used elsewhere: 0 Enabled, 1 Disabled, 2 Expression.
            this.comboBoxWatermarkEnabled.Items.Clear();
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Enabled"));
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Disabled"));
            this.comboBoxWatermarkEnabled.Items.Add(StiLocalization.Get("PropertyMain", "Expression"));

            this.textBlockDropImageFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere").Replace(":", "");
        }

        /// <summary>
        /// Loads the tab icons and the images for the expression, open and delete buttons.
        /// </summary>
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.imageTabPaper, StiDesignerWpfImages.Tasks.PageOptionPaper(), false);
            StiDesignerWpfImages.InitImage(this.imageTabColumns, StiDesignerWpfImages.Tasks.PageOptionColumns(), false);
            StiDesignerWpfImages.InitImage(this.imageTabWatermark, StiDesignerWpfImages.Tasks.PageOptionWatermark(), false);

            this.buttonExpression.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Edit());
            this.buttonImageOpen.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());
            this.buttonRemoveImage.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());

            // Only on Windows 11 do the dashed frames get a stroke thickness scaled to the
            // display.
            if (StiOSVersion.IsWindows11())
            {
                this.rectWatermarkText.StrokeThickness = StiScale.ScaleThickness;
                this.rectDropImageFileHere.StrokeThickness = StiScale.ScaleThickness;
            }
        }

        /// <summary>
        /// The remove-image button is enabled exactly when an image is loaded; both image-related
        /// property setters call this.
        /// </summary>
        internal void CheckStates()
        {
            this.buttonRemoveImage.IsEnabled = WatermarkImage != null;
        }

        /// <summary>
        /// Rebuilds the image gallery from the report dictionary: one toggle button per image
        /// variable and per image resource, with variables first. The panel is collapsed when
        /// neither kind exists. The button matching the current hyperlink starts checked.
        /// </summary>
        private void BuildGallery()
        {
            List<StiVariable> variables = GetVariables();
            List<StiResource> resources = GetResources();

            this.panelImageGallery.Visibility = (variables.Any() || resources.Any()) ? Visibility.Visible : Visibility.Collapsed;
            this.panelImageGallery.Children.Clear();

            string variableName = GetVariableNameFromExpression();
            string resourceName = GetResourceNameFromHyperlink();

            // A failure while building one item is swallowed, so that item is simply left out and
            // the rest of the gallery still builds.
            foreach (StiVariable variable in variables)
            {
                try
                {
                    // CreateGalleryButton clones the image, so the button keeps its own copy after
                    // this block ends.
                    using (Image img = variable.ValueObject as Image)
                    {
                        Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton button = CreateGalleryButton(variable.Name, img, variable);
                        // IsChecked is set before the Checked handler is attached, so the
                        // pre-selection doesn't run GalleryButton_Checked or reset the current
                        // image.
                        button.IsChecked = (variableName == variable.Name);
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Variable")}: {variable.Name}";
                        button.Checked += this.GalleryButton_Checked;
                        this.panelImageGallery.Children.Add(button);
                    }
                }
                catch
                {

                }
            }

            foreach (StiResource resource in resources)
            {
                try
                {
                    // Resource content is decoded from its bytes. Content that is not a valid
                    // image makes Image.FromStream throw, and the catch below skips that resource.
                    using (MemoryStream stream = new MemoryStream(resource.Content))
                    {
                        using (Image img = Image.FromStream(stream))
                        {
                            Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton button = CreateGalleryButton(resource.Name, img, resource);
                            button.IsChecked = (resourceName == resource.Name);
                            button.Checked += this.GalleryButton_Checked;
                            button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                            this.panelImageGallery.Children.Add(button);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Builds a 64 by 32 toggle button whose Tag holds an ImageData with a clone of the image
        /// and the variable or resource it came from. GalleryButton_Checked reads the clone, and
        /// This_Closed disposes it.
        /// </summary>
        private Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            return new Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton
            {
                Background = new SolidColorBrush(Colors.LightGray),
                Tag = new ImageData()
                {
                    Image = image.Clone() as Image,
                    Data = tag
                },
                Content = ConvertImageToWpfImage(image),
                Width = 64d,
                Height = itemGallerySize,
                Margin = new Thickness(2)
            };
        }

        /// <summary>
        /// Pairs a gallery button's own image copy with its source object, which is a StiVariable
        /// or a StiResource.
        /// </summary>
        private class ImageData
        {
            internal Image Image;
            internal object Data;
        }

        /// <summary>
        /// Decodes the bytes at the requested size and converts the result to a WPF image source;
        /// the intermediate GDI image is disposed afterwards.
        /// </summary>
        private static ImageSource ConvertImageToWpfImageSource(byte[] image, int width, int height)
        {
            using (var img = StiImageConverter.BytesToImage(image, width, height, true, false))
            {
                return StiWpfImageHelper.GetImageSource(img);
            }
        }

        /// <summary>
        /// Returns null for a null image, which leaves the gallery button without content. The
        /// image is copied into a Bitmap before being converted to a WPF bitmap.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(Image image)
        {
            if (image == null)
                return null;

            using (var bm = new Bitmap(image))
            {
                var img = new System.Windows.Controls.Image
                {
                    Stretch = System.Windows.Media.Stretch.Uniform,
                    Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bm)
                };
                // Images smaller than the 64 by 32 button keep their natural size; for example, a
                // 40 by 20 icon stays 40 by 20. Larger ones are left unsized and scaled by Uniform
                // stretch to fit the button while keeping their proportions.
                if (image.Width < 64 && image.Height < itemGallerySize)
                {
                    img.Width = image.Width;
                    img.Height = image.Height;
                }
                return img;
            }
        }

        /// <summary>
        /// Returns only image-type resources that have content, which are the ones the gallery can
        /// decode.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return page.Report.Dictionary.Resources.ToList()
                .Where(v => v.Type == StiResourceType.Image && v.Content != null).ToList();
        }

        /// <summary>
        /// Returns only variables whose current value object is a GDI image.
        /// </summary>
        private List<StiVariable> GetVariables()
        {
            return page.Report.Dictionary.Variables.ToList()
                .Where(v => v.ValueObject is Image).ToList();
        }

        /// <summary>
        /// Resolves the current hyperlink to bytes through the report. This_Loaded calls it when
        /// the hyperlink names a gallery variable.
        /// </summary>
        private byte[] GetVariableImage()
        {
            return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetBytes(page.Report, WatermarkImageHyperlink, false, false);
        }

        /// <summary>
        /// Resolves the hyperlink in the same way as GetVariableImage. This_Loaded calls it when
        /// the hyperlink names a gallery resource.
        /// </summary>
        private byte[] GetResourceImage()
        {
            return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetBytes(page.Report, WatermarkImageHyperlink, false, false);
        }

        private string GetVariableNameFromExpression()
        {
            return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetVariableNameFromHyperlink(WatermarkImageHyperlink);
        }

        private string GetResourceNameFromHyperlink()
        {
            return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(WatermarkImageHyperlink);
        }

        /// <summary>
        /// Fills comboBoxSize with a leading Custom entry followed by every non-custom paper, and
        /// selects the entry that matches the page. Index 0 meaning Custom is relied on by the OK
        /// and selection handlers.
        /// </summary>
        private void BuildListOfPageSizes()
        {
            // The page size is converted to hundredths of an inch, the unit of PaperSize.Width and
            // Height, and rounded, so it can be compared with the paper list.
            int width = (int)Math.Round(page.Unit.ConvertToHInches(page.PageWidth), 0);
            int height = (int)Math.Round(page.Unit.ConvertToHInches(page.PageHeight), 0);

            textLock = true;

            string selValue = string.Empty;
            PrinterSettings.PaperSizeCollection paperSizes = StiOptions.Print.CustomPaperSizes ?? printerSetting.PaperSizes;
            comboBoxSize.Items.Add(StiLocalization.Get("Wizards", "Custom"));
            foreach (PaperSize ps in paperSizes)
            {
                // For a custom page, the first paper within 10 hundredths of an inch in either
                // orientation is picked. For example, a page of 1169 by 827 matches a paper of 827
                // by 1169 through the swapped test.
                if (page.PaperSize == PaperKind.Custom)
                {
                    if ((Math.Abs(ps.Width - width) < 10 && Math.Abs(ps.Height - height) < 10 ||
                        Math.Abs(ps.Height - width) < 10 && Math.Abs(ps.Width - height) < 10) && (selValue.Length == 0))
                        selValue = ps.PaperName;
                }
                else
                {
                    // For a page with a named kind, the paper with the same Kind is picked; a
                    // later match in the loop overwrites an earlier one.
                    if (page.PaperSize == ps.Kind)
                        selValue = ps.PaperName;
                }

                if (ps.Kind != PaperKind.Custom)
                {
                    this.comboBoxSize.Items.Add(ps.PaperName);
                }
            }
            // A custom page always ends up selecting the Custom entry, whatever match the loop
            // found.
            if (page.PaperSize == PaperKind.Custom)
                selValue = StiLocalization.Get("Wizards", "Custom");
            this.comboBoxSize.SelectedValue = selValue;

            // If no entry matched, the combo text is empty and the last paper in the list is
            // selected instead.
            if (this.comboBoxSize.Text.Length == 0)
                this.comboBoxSize.SelectedIndex = this.comboBoxSize.Items.Count - 1;

            textLock = false;
        }

        /// <summary>
        /// Escape closes the dialog without applying anything, and marks the key as handled.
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
        /// Makes the gallery behave as a radio group and loads the chosen item. The specification
        /// label and both gallery flags are reset first. The checked button's image is then turned
        /// into bytes, and the hyperlink, label and matching flag are set from its source object.
        /// </summary>
        private void GalleryButton_Checked(object sender, RoutedEventArgs e)
        {
            Specification = null;
            isResourceGalleryActivated = false;
            isVariableGalleryActivated = false;
            var button = sender as ToggleButton;
            if (button != null)
            {
                if (button.IsChecked == true)
                {
                    var data = button.Tag as ImageData;
                    // The bytes come from the button's own clone rather than from the variable or
                    // resource, so the preview works the same way for both kinds of source.
                    WatermarkImage = StiImageConverter.ImageToBytes(data.Image, false);

                    if (data.Data is StiResource resource)
                    {
                        Specification = resource.Name;
                        isResourceGalleryActivated = true;
                        WatermarkImageHyperlink = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }

                    if (data.Data is StiVariable variable)
                    {
                        Specification = variable.Name;
                        isVariableGalleryActivated = true;
                        WatermarkImageHyperlink = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateVariableName(variable.Name);
                    }
                }
            }

            // Unchecks every other gallery button. Setting false raises Unchecked rather than
            // Checked, so this loop doesn't call the handler again.
            foreach (var child in this.panelImageGallery.Children)
            {
                if (child is ToggleButton btn)
                {
                    btn.IsChecked = btn == button;
                }
            }
        }

        /// <summary>
        /// Disposes the image clones held by the gallery buttons and tells the designer to refresh
        /// its selection. Closed is raised on OK, Cancel and Escape, but not by the Hide calls made
        /// before opening the expression editors.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            foreach (var child in this.panelImageGallery.Children)
            {
                if (child is ToggleButton btn)
                {
                    var data = btn.Tag as ImageData;
                    data.Image.Dispose();
                }
            }

            designerControl.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Copies the page's settings into every control, picks the start tab and builds the
        /// gallery. It is async only for the short pause before focusing the watermark text.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.radioButtonPortrait.IsChecked = page.Orientation == StiPageOrientation.Portrait;
            this.radioButtonLandscape.IsChecked = page.Orientation == StiPageOrientation.Landscape;

            this.textBoxWidth.Value = page.PageWidth;
            this.textBoxHeight.Value = page.PageHeight;

            this.textBoxLeft.Value = page.Margins.Left;
            this.textBoxRight.Value = page.Margins.Right;
            this.textBoxTop.Value = page.Margins.Top;
            this.textBoxBottom.Value = page.Margins.Bottom;
            this.checkBoxMirrorMargins.IsChecked = page.MirrorMargins;

            this.intUpDownNumberOfColumns.Value = page.Columns;
            this.textBoxColumnWidth.Text = page.ColumnWidth.ToString();
            this.textBoxColumnGaps.Text = page.ColumnGaps.ToString();
            this.checkBoxRightToLeft.IsChecked = page.RightToLeft;

            // The size list is emptied before it is rebuilt, so it holds only the entries added by
            // BuildListOfPageSizes.
            comboBoxSize.Items.Clear();
            comboBoxSize.SelectedValue = "Custom";
            BuildListOfPageSizes();

            textBoxWatermarkText.Text = page.Watermark.Text;
            this.intUpDownWatermarkAngle.Value = (int)page.Watermark.Angle;
            // The font and brush are cloned, so dialog edits act on copies until OK assigns them
            // back to the page.
            this.watermarkFont = page.Watermark.Font.Clone() as Font;
            this.watermarkColor = page.Watermark.TextBrush.Clone() as StiBrush;
            this.brushControl.Brush = watermarkColor;
            this.watermarkControl.TextBrush = this.brushControl.Brush.ToWpfBrush();
            this.checkBoxWatermarkRightToLeft.IsChecked = page.Watermark.RightToLeft;
            this.checkBoxWatermarkShowBehind.IsChecked = page.Watermark.ShowBehind;
            this.checkBoxWatermarkShowImageBehind.IsChecked = page.Watermark.ShowImageBehind;
            this.checkBoxWatermarkAspectRatio.IsChecked = page.Watermark.AspectRatio;
            this.checkBoxWatermarkImageStretch.IsChecked = page.Watermark.ImageStretch;
            this.checkBoxWatermarkImageTiling.IsChecked = page.Watermark.ImageTiling;
            this.textBoxWatermarkImageMultipleFactor.Value = page.Watermark.ImageMultipleFactor;
            this.sliderWatermarkImageTransparency.Value = page.Watermark.ImageTransparency;
            this.watermarkControl.Font = this.watermarkFont;

            // The nine alignment entries are added as localized text. Both the switch below and
            // ButtonOK_Click map between alignments and these strings by text.
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
            this.comboBoxWatermarkImageAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));

            // There is no default case, so an alignment outside these nine leaves the combo text
            // empty. On OK none of the comparisons then matches and the page keeps its alignment.
            switch (page.Watermark.ImageAlignment)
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

            // The embedded image is loaded first and the hyperlink stored after it. The chain
            // below then decides where the preview image comes from: an embedded image wins,
            // otherwise a hyperlink naming a gallery variable or a gallery resource sets the
            // label, the matching flag and the resolved bytes.
            this.WatermarkImage = StiImageConverter.ImageToBytes(page.Watermark.TakeImage(), false);
            this.WatermarkImageHyperlink = page.Watermark.ImageHyperlink;

            if (page.Watermark.ExistImage())
            {
                this.WatermarkImage = StiImageConverter.ImageToBytes(page.Watermark.TakeImage(), false);
            }
            else if (IsVariableFromGallery)
            {
                Specification = GetVariableNameFromExpression();
                isVariableGalleryActivated = true;
                WatermarkImage = GetVariableImage();
            }
            else if (IsResourceFromGallery)
            {
                Specification = GetResourceNameFromHyperlink();
                isResourceGalleryActivated = true;
                WatermarkImage = GetResourceImage();
            }

            // A designer option can hide the watermark tab entirely.
            if (!StiOptions.Designer.ShowWatermarkInPageSetup)
            {
                this.tabItemWatermark.Visibility = Visibility.Collapsed;
            }

            // A non-empty enabled expression selects the Expression entry (index 2) and fills its
            // text box; otherwise index 0 or 1 reflects Watermark.Enabled.
            if (!string.IsNullOrEmpty(page.Watermark.EnabledExpression))
            {
                this.textBoxWatermarkEnabledExpression.Text = page.Watermark.EnabledExpression;
                this.comboBoxWatermarkEnabled.SelectedIndex = 2;
            }
            else
            {
                this.comboBoxWatermarkEnabled.SelectedIndex = (page.Watermark.Enabled ? 0 : 1);
            }

            // BuildGallery runs after the hyperlink has been loaded, so the matching gallery
            // button starts checked.
            this.tabControl.SelectedIndex = (int)this.startPage;
            BuildGallery();
            CheckStates();

            // The focus call runs after a 200 ms pause, after the tab selection made above.
            await System.Threading.Tasks.Task.Delay(200);

            if (this.startPage == StartPage.Watermark)
            {
                this.textBoxWatermarkText.Focus();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
   
        /// <summary>
        /// The expression label and its input row are visible only while Expression (index 2) is
        /// selected.
        /// </summary>
        private void comboBoxWatermarkEnabled_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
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
        /// Hides this dialog and opens the code editor on the enabled expression.
        /// ButtonEditConditionRunClosed receives the result and shows this dialog again.
        /// </summary>
        private void ButtonEditConditionRun_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.page.Report, this.textBoxWatermarkEnabledExpression.Text, StiCodeEditorMode.EditorCode,
                 null, this.ButtonEditConditionRunClosed, null);
        }

        /// <summary>
        /// The editor's text replaces the expression only when that window reports a positive
        /// result. Either way this window is shown modally again.
        /// </summary>
        private void ButtonEditConditionRunClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow wind = (StiCloudTextEditorWindow)sender;
            if (wind.ResDialogResult)
            {
                this.textBoxWatermarkEnabledExpression.Text = wind.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Validates the margins, records an undo step, writes every setting back to the page and
        /// refreshes the designer.
        /// </summary>
        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.CloseAllMessages();

            double paperWidth = this.textBoxWidth.Value;
            double paperHeight = this.textBoxHeight.Value;

            double left = this.textBoxLeft.Value;
            double right = this.textBoxRight.Value;
            double top = this.textBoxTop.Value;
            double bottom = this.textBoxBottom.Value;
            this.page.MirrorMargins = this.checkBoxMirrorMargins.IsChecked == true;

            double columnWidth = this.textBoxColumnWidth.Value;
            double сolumnGaps = this.textBoxColumnGaps.Value;
            double watermarkImageMultipleFactor = this.textBoxWatermarkImageMultipleFactor.Value;

            // The margins must leave some room: left plus right must be strictly less than the
            // width. For example, a width of 21 with margins of 2 and 19 gives 21 >= 21, so it is
            // rejected and focus moves to the left margin. The top and bottom margins are checked
            // against the height in the same way.
            if (left + right >= paperWidth)
            {
                Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.ShowError2(this.textBoxLeft, StiLocalization.Get("FormOptions", "MessageLeftRightNotValid"));
                this.textBoxLeft.Focus();
                return;
            }

            if (top + bottom >= paperHeight)
            {
                Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.ShowError2(this.textBoxTop, StiLocalization.Get("FormOptions", "MessageTopBottomNotValid"));
                this.textBoxTop.Focus();
                return;
            }

            // The short await lets the dispatcher show the progress indicator before the
            // synchronous page updates below.
            this.progress.IsActive = true;
            await System.Threading.Tasks.Task.Delay(50);

            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            // The undo state is saved before any page property changes, so undoing restores the
            // settings the page had before the dialog.
            this.designerControl.UndoRedoSave(StiLocalization.Get("FormPageSetup", "title"), true);

            this.page.Orientation = (this.radioButtonPortrait.IsChecked == true) ? StiPageOrientation.Portrait : StiPageOrientation.Landscape;
            this.page.PageWidth = this.textBoxWidth.Value;
            this.page.PageHeight = this.textBoxHeight.Value;
            this.page.Margins = new StiMargins(
                this.textBoxLeft.Value,
                this.textBoxRight.Value,
                this.textBoxTop.Value,
                this.textBoxBottom.Value);

            this.page.Columns = this.intUpDownNumberOfColumns.Value;
            this.page.ColumnWidth = columnWidth;
            this.page.ColumnGaps = сolumnGaps;
            this.page.RightToLeft = this.checkBoxRightToLeft.IsChecked == true;

            // With a gallery source, the embedded image is cleared and only the reference is kept.
            // Otherwise the loaded bytes are embedded, and the hyperlink is null after a file
            // open, drop or removal.
            if (isVariableGalleryActivated || isResourceGalleryActivated)
            {
                this.page.Watermark.PutImage((byte[])null);
                this.page.Watermark.ImageHyperlink = WatermarkImageHyperlink;
            }
            else
            {
                this.page.Watermark.PutImage(WatermarkImage);
                this.page.Watermark.ImageHyperlink = WatermarkImageHyperlink;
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

            // The alignment is recovered by comparing the combo text with each localized name. No
            // match leaves the page's alignment unchanged.
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomCenter;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomLeft;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.BottomRight;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleCenter;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleLeft;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.MiddleRight;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.TopCenter;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.TopLeft;
            }
            if (this.comboBoxWatermarkImageAlignment.Text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
            {
                this.page.Watermark.ImageAlignment = ContentAlignment.TopRight;
            }

            // Enabled expression
            switch (this.comboBoxWatermarkEnabled.SelectedIndex)
            {
                // Index 0 means always on: the expression is cleared and Enabled set. Index 1
                // clears the expression and disables the watermark. Index 2 keeps Enabled true and
                // stores the expression text.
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

            // Index 0 is the Custom entry. Otherwise the Kind of the paper whose name equals the
            // selection is applied; the last match wins, and no match leaves PaperSize unchanged.
            var paperSizes = StiOptions.Print.CustomPaperSizes ?? printerSetting.PaperSizes;
            if (this.comboBoxSize.SelectedIndex == 0)
            {
                this.page.PaperSize = PaperKind.Custom;
            }
            else
            {
                foreach (PaperSize size in paperSizes)
                {
                    if (size.PaperName == this.comboBoxSize.SelectedValue.ToString())
                    {
                        this.page.PaperSize = size.Kind;
                    }
                }
            }
           
            // Setting DialogResult closes the modal window. The code after the next await still
            // runs, refreshing the designer and the page watermark.
            DialogResult = true;

            await System.Threading.Tasks.Task.Delay(50);

            StiVisualUpdater.Update(designerControl, true);
            StiVisualUpdater.UpdatePageWatermark(designerControl);

            // A one-shot timer updates the selection and move state about a second after the other
            // refreshes; Timer_Tick stops it on its first tick.
            var timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1.05)
            };
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Stops the timer before doing its work, so the update runs exactly once per OK.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;

            timer.Stop();

            StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining(designerControl, true);
        }

        /// <summary>
        /// Shows the slider value as a percentage of 255, rounded; for example, 128 / 2.55 rounds
        /// to 50%. The null check covers a ValueChanged event raised before the text element
        /// exists. The preview transparency is updated from the same value.
        /// </summary>
        private void SliderWatermarkImageTransparency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            e.Handled = true;

            if (this.textWatermarkImageTransparency != null)
            {
                this.textWatermarkImageTransparency.Text = Math.Round(this.sliderWatermarkImageTransparency.Value / 2.55f, 0) + "%";
            }

            this.watermarkControl.ImageTransparent = this.sliderWatermarkImageTransparency.Value;
        }

        /// <summary>
        /// Choosing a named paper writes its dimensions into the width and height fields in the
        /// page's unit. Choosing Custom (index 0), or any change made while textLock is set, leaves
        /// the fields alone.
        /// </summary>
        private void comboBoxSizeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;

            if (this.comboBoxSize.SelectedIndex == 0) return;

            if (!textLock)
            {
                textLock = true;

                PrinterSettings.PaperSizeCollection paperSizes = StiOptions.Print.CustomPaperSizes ?? printerSetting.PaperSizes;
                PaperSize size = null;
                foreach (PaperSize ps in paperSizes)
                {
                    if (ps.PaperName == this.comboBoxSize.SelectedValue.ToString())
                    {
                        size = ps;
                        break;
                    }
                }

                double width = size.Width;
                double height = size.Height;

                // For centimetre and millimetre pages the size goes through PrinterUnitConvert to
                // tenths of a millimetre, and for centimetres is then divided by 10. Other units
                // convert from hundredths of an inch and round to two decimals.
                if (this.page.Unit is StiCentimetersUnit || this.page.Unit is StiMillimetersUnit)
                {
                    width = PrinterUnitConvert.Convert(size.Width, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
                    height = PrinterUnitConvert.Convert(size.Height, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
                    if (this.page.Unit is StiCentimetersUnit)
                    {
                        width /= 10;
                        height /= 10;
                    }
                }
                else
                {
                    width = Math.Round(this.page.Unit.ConvertFromHInches(width), 2);
                    height = Math.Round(this.page.Unit.ConvertFromHInches(height), 2);
                }

                // In landscape the paper's width goes into the height field and its height into
                // the width field.
                if (this.radioButtonLandscape.IsChecked == true)
                {
                    this.textBoxHeight.Value = width;
                    this.textBoxWidth.Value = height;
                }
                else
                {
                    this.textBoxWidth.Value = width;
                    this.textBoxHeight.Value = height;
                };

                textLock = false;
            };
        }

        /// <summary>
        /// Swaps the width and height fields and rotates the margins on every call. Turning to
        /// landscape gives left=top, right=bottom, top=right, bottom=left; turning back gives
        /// left=bottom, right=top, top=left, bottom=right. For example, margins L1 R2 T3 B4 become
        /// L3 R4 T2 B1 and then return to L1 R2 T3 B4.
        /// </summary>
        private void radioButtonPortraitChecked(object sender, RoutedEventArgs e)
        {
            double left = this.textBoxLeft.Value;
            double right = this.textBoxRight.Value;
            double top = this.textBoxTop.Value;
            double bottom = this.textBoxBottom.Value;
            double wTemp = this.textBoxHeight.Value;

            this.textBoxHeight.Value = this.textBoxWidth.Value;
            this.textBoxWidth.Value = wTemp;

            if (this.radioButtonLandscape.IsChecked == true)
            {
                this.textBoxLeft.Value = top;
                this.textBoxRight.Value = bottom;
                this.textBoxTop.Value = right;
                this.textBoxBottom.Value = left;
            }
            else
            {
                this.textBoxLeft.Value = bottom;
                this.textBoxRight.Value = top;
                this.textBoxTop.Value = left;
                this.textBoxBottom.Value = right;
            }
        }

        /// <summary>
        /// Uses the Windows Forms font dialog seeded with the current font. The new font is kept
        /// and previewed only when the user confirms.
        /// </summary>
        private void ButtonWatermarkFont_Click(object sender, RoutedEventArgs e)
        {
            using (var fd = new System.Windows.Forms.FontDialog())
            {
                fd.Font = this.watermarkFont;
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.watermarkFont = fd.Font;
                    this.watermarkControl.Font = fd.Font;
                }
            }
        }

        /// <summary>
        /// A double-click on the image panel does the same thing as the open button.
        /// </summary>
        private void panelImage_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                this.ButtonImageOpenClick(sender, null);
            }
        }

        /// <summary>
        /// Lets the user pick an image file and loads it as an embedded image, which drops any
        /// gallery reference, label and flag. Any exception is shown through the WPF exception
        /// provider.
        /// </summary>
        private void ButtonImageOpenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var openDialog = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = Stimulsoft.Report.StiFileDialogHelper.GetImageFilter(),
                    RestoreDirectory = true,
                };
                if (openDialog.ShowDialog() == true)
                {
                    bool continueOpenImage = true;
                    // A file larger than the report resource size limit needs a Yes from the user
                    // before it is loaded; No leaves the current image in place.
                    if (new FileInfo(openDialog.FileName).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.No)
                        {
                            continueOpenImage = false;
                        }
                    }
                    if (continueOpenImage)
                    {
                        this.WatermarkImage = Stimulsoft.Report.Helpers.StiImageHelper.TryBytesFromFile(openDialog.FileName);
                        this.WatermarkImageHyperlink = null;
                        Specification = null;
                        isVariableGalleryActivated = false;
                        isResourceGalleryActivated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Clears the image, the preview, the reference and the gallery state, and shows the drop
        /// hint again, so on OK the page's embedded image is set to null.
        /// </summary>
        private void ButtonRemoveImageClick(object sender, RoutedEventArgs e)
        {

            this.WatermarkImage = null;
            watermarkControl.Image = null;
            pictureBox.Source = null;
            this.WatermarkImageHyperlink = null;
            Specification = null;
            isVariableGalleryActivated = false;
            isResourceGalleryActivated = false;
            textBlockDropImageFileHere.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Keeps watermarkColor in step with the brush editor, because OK writes that field to the
        /// page, and repaints the preview text with the new brush.
        /// </summary>
        private void BrushChanged(object sender, RoutedEventArgs e)
        {
            this.watermarkColor = this.brushControl.Brush;
            if (this.brushControl != null)
            {
                this.watermarkControl.TextBrush = StiBrushHelper.BrushToWpfBrush(this.brushControl.Brush);
            }
        }

        private void TextBoxWatermarkTextTextChanged(object sender, TextChangedEventArgs e)
        {
            this.watermarkControl.Text = this.textBoxWatermarkText.Text;
        }

        /// <summary>
        /// The preview angle changes only when the text parses as a number; incomplete input leaves
        /// the last valid angle in place.
        /// </summary>
        private void IntUpDownWatermarkAngleTextChanged(object sender, TextChangedEventArgs e)
        {
            double angle = 0;
            if (double.TryParse(intUpDownWatermarkAngle.Text, out angle))
            {
                this.watermarkControl.TextAngle = angle;
            }
        }

        /// <summary>
        /// The preview receives the localized alignment text of the selected entry, not a
        /// ContentAlignment value.
        /// </summary>
        private void ComboBoxWatermarkImageAlignmentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxWatermarkImageAlignment.SelectedItem != null)
            {
                this.watermarkControl.ImageAlignment = this.comboBoxWatermarkImageAlignment.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Refreshes both behind-content flags from their check boxes, so the same handler can
        /// serve either box.
        /// </summary>
        private void ShowBehindChecked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.TextBehind = checkBoxWatermarkShowBehind.IsChecked ?? false;
            this.watermarkControl.ImageBehind = checkBoxWatermarkShowImageBehind.IsChecked ?? false;
        }

        private void CheckBoxWatermarkImageTilingChecked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.ImageTiling = checkBoxWatermarkImageTiling.IsChecked ?? false;
        }

        private void CheckBoxWatermarkImageStretchChecked(object sender, RoutedEventArgs e)
        {
            this.watermarkControl.ImageStretch = checkBoxWatermarkImageStretch.IsChecked ?? false;
        }

                
        /// <summary>
        /// Packs the watermark text into editor form, hides this dialog and opens the expression
        /// editor. TextBoxExpressionWindowClosed unpacks the result and reopens the dialog.
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();

            string value = StiExpressionPacker.PackExpression(this.textBoxWatermarkText.Text, page.Report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.page.Report, value, StiCodeEditorMode.EditorExpression,
                             null, this.TextBoxExpressionWindowClosed, null);
        }

        /// <summary>
        /// Unpacks the edited text into the watermark text box only when the editor reports a
        /// positive result, then shows this dialog modally again.
        /// </summary>
        private void TextBoxExpressionWindowClosed(object sender, EventArgs e)
        {
            var window = (StiCloudTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.textBoxWatermarkText.Text = StiExpressionPacker.UnPackExpression(window.TextValue, page.Report.Designer, false);
            }

            this.ShowDialog();
        }

        /// <summary>
        /// Shows or hides the extra text and image option grids and switches the button caption
        /// between More and Less options.
        /// </summary>
        private void ButtonMoreOptions_Click(object sender, RoutedEventArgs e)
        {
            this.gridWatermarkTextMore.Visibility = isMoreOptions ? Visibility.Visible : Visibility.Collapsed;
            this.gridWatermarkImageMore.Visibility = isMoreOptions ? Visibility.Visible : Visibility.Collapsed;
            isMoreOptions = !isMoreOptions;
            this.buttonMoreOptions.Content = isMoreOptions 
                ? StiLocalization.Get("Buttons", "MoreOptions") 
                : StiLocalization.Get("Buttons", "LessOptions");
        }

        
        /// <summary>
        /// Each dropped path whose extension maps to the image resource type replaces the current
        /// image as an embedded image and clears the gallery state. With several image files, the
        /// last one wins; other files are ignored.
        /// </summary>
        private void GroupBoxFilesPreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null)
                return;
            if (e.Data.GetData(DataFormats.FileDrop) is string[] data && data.Length > 0)
            {
                foreach (string path in data.Where(f => f != null))
                {
                    string extension = Path.GetExtension(path).ToLowerInvariant();
                    if (Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(extension) == Stimulsoft.Report.Dictionary.StiResourceType.Image)
                    {
                        WatermarkImage = Stimulsoft.Report.Helpers.StiImageHelper.TryBytesFromFile(path);
                        WatermarkImageHyperlink = null;
                        Specification = null;
                        isVariableGalleryActivated = false;
                        isResourceGalleryActivated = false;
                    }
                }
            }
        }

        /// <summary>
        /// Allows a Move effect for any non-empty file list. Filtering by image type happens only
        /// in the drop handler.
        /// </summary>
        private void GroupBoxFilesPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null)
                return;
            if (e.Data.GetData(DataFormats.FileDrop) is string[] data && data.Length > 0)
            {
                e.Effects = DragDropEffects.Move;
            }
        }
        #endregion
    }
}
