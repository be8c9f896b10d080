/*
 * Edits one report page's paper size, orientation, margins, columns and watermark in a modal WPF
 * dialog. The constructor stores the page and designer and picks the watermark enabled mode.
 * Window_Loaded copies the page values into the controls and builds the paper size list and the
 * image gallery. Handlers then keep a live watermark preview in step with the controls. Nothing is
 * written to the page until ButtonOk_Click checks the margins, saves an undo step and copies the
 * control values back. The watermark image can come from a file, a drop, or a gallery of image
 * variables and resources; two flags record a gallery choice, so OK stores a hyperlink instead of
 * the image bytes.
 */
using System.Linq;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
	public partial class StiPageSetupWindow :
		Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
	{
		#region Constants
		/// <summary>
		/// Height limit, in pixels, below which a gallery thumbnail keeps its own size; it matches
		/// the 32-pixel gallery button height set in CreateGalleryButton.
		/// </summary>
		private const int itemGallerySize = 32;
		#endregion

		#region Fields
		/// <summary>
		/// Supplies the printer's paper sizes whenever StiOptions.Print.CustomPaperSizes is null;
		/// the page size list, the OK handler and the size combo handler all fall back to it the
		/// same way.
		/// </summary>
		private System.Drawing.Printing.PrinterSettings printerSetting = new System.Drawing.Printing.PrinterSettings();
		private Stimulsoft.Report.WpfDesign.Controls.StiWpfBrushControl brushControl;
		/// <summary>
		/// Toggled by ButtonMoreOptions_Click; true while the extra watermark text and image grids
		/// are shown.
		/// </summary>
		private bool isMoreOptions;
		/// <summary>
		/// Set while the size combo is filled or while a chosen size is being copied into the width
		/// and height boxes, so that ComboBoxSize_SelectionChanged does not react to changes the
		/// code makes itself.
		/// </summary>
		protected bool textLock;
		private Stimulsoft.Report.Components.StiPage page;
		private int pageIndex;
		/// <summary>
		/// Working font for the watermark, cloned from the page in Window_Loaded and replaced by
		/// the font dialog; it is written to the page only on OK.
		/// </summary>
		private System.Drawing.Font watermarkFont;
		/// <summary>
		/// Working watermark brush, first cloned from the page and then kept in step with the brush
		/// control by BrushChanged; it is written to the page only on OK.
		/// </summary>
		private Stimulsoft.Base.Drawing.StiBrush watermarkColor;
		private Stimulsoft.Report.Design.IStiDesignerBase designer;
		/// <summary>
		/// Becomes true once the watermark tab (index 2) has been selected and is never reset, so
		/// OK also refreshes the page watermark in the designer.
		/// </summary>
		private bool updateWatermark;
		/// <summary>
		/// True when the current watermark image came from an image variable in the gallery. On OK
		/// this makes the page keep only the hyperlink and drop any embedded bytes.
		/// </summary>
		private bool isVariableGalleryActivated;
		/// <summary>
		/// Same as the variable flag but for an image resource; any file load, drop or removal
		/// clears both flags.
		/// </summary>
		private bool isResourceGalleryActivated;
		/// <summary>
		/// Raw bytes of the image shown in the preview; set only through the WatermarkImage
		/// property so the preview and the remove button stay in step.
		/// </summary>
		private byte[] watermarkImage;
		/// <summary>
		/// Hyperlink text that names a variable or resource, built by StiHyperlinkProcessor; null
		/// when the image was loaded from a file.
		/// </summary>
		private string watermarkImageHyperlink;
		#endregion

		#region Properties
		/// <summary>
		/// True when the hyperlink names a dictionary variable that exists and holds a
		/// System.Drawing.Image, that is, one of the variables the gallery offers.
		/// </summary>
		public bool IsVariableFromGallery
		{
			get
			{
				var varName = this.GetVariableNameFromExpression();
				// Entries with a null Name are skipped, so a null name parsed from an empty
				// hyperlink never matches.
				return GetVariables().FirstOrDefault(v => v.Name != null && v.Name == varName) != null;
			}
		}

		/// <summary>
		/// True when the hyperlink names an Image resource with content in the report dictionary,
		/// matched by name just like the variable case.
		/// </summary>
		public bool IsResourceFromGallery
		{
			get
			{
				var resName = this.GetResourceNameFromHyperlink();
				return GetResources().FirstOrDefault(v => v.Name != null && v.Name == resName) != null;
			}
		}

		/// <summary>
		/// Caption naming the gallery variable or resource now in use; setting it to null or
		/// whitespace hides the label.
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
				this.labelSpecification.Visibility = !string.IsNullOrWhiteSpace(value) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Setting this refreshes the preview control, the picture box, the drop hint and the
		/// remove button in one step, so callers assign it rather than the field.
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
				// A decoded image for the preview control; it is read below only when the bytes
				// are not null.
				var img = Stimulsoft.Base.Drawing.StiImageConverter.BytesToImage(value, 200, 200, true, false);
				this.watermarkControl.Image = img;

				this.pictureBox.Source = Stimulsoft.Report.Wpf.Helpers.StiWpfComponentImageHelper.GetImageSource(value);
				
				// A small image is shown at its own size when the panel is taller than both of its
				// sides. For example, with ActualHeight 150 an image of 100x80 is shown at 100x80,
				// while a 300x200 image falls to the else branch.
				if (watermarkImage != null && this.panelImage.ActualHeight > img.Height && this.panelImage.ActualHeight > img.Width)
				{
					this.pictureBox.Height = img.Height;
					this.pictureBox.Width = img.Width;
				}
				else
				{
					// NaN lets the picture box size itself to its container, so large images are
					// not forced to their pixel size.
					this.pictureBox.Height = double.NaN;
					this.pictureBox.Width = double.NaN;
				}

				// The "drop image here" hint is shown only while there are no image bytes.
				this.textBlockDropImageFileHere.Visibility = value == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				this.CheckStates();
			}
		}

		/// <summary>
		/// Setting the hyperlink also rechecks control states, keeping the remove button in step
		/// after gallery or file changes.
		/// </summary>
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
		/// Fills every caption from the localization tables. It must run before the constructor
		/// sets comboBoxWatermarkEnabled.SelectedIndex, because the three enabled-mode items are
		/// added here.
		/// </summary>
		private void Localize()
		{
			this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "title");
			// The "&" access-key marker in the localized text is replaced by "_", which WPF uses
			// for access keys.
			this.buttonOk.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
			this.buttonMoreOptions.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "MoreOptions");

			this.labelWatermarkEnabled.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Enabled") + ":";
			this.labelWatermarkEnabledExpression.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Expression") + ":";

			// The colon is removed so the localized paper label reads as a group header.
			this.groupBoxPaperSize.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Paper").Replace(":", "");
			this.labelSize.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Size");
			this.labelWidth.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Width");
			this.labelHeight.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Height");

			this.groupBoxPaperOrientation.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Orientation");
			this.radioButtonPortrait.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
			this.radioButtonLandscape.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");

			this.groupBoxPaperMargins.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Margins");
			this.labelLeft.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Left");
			this.labelRight.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Right");
			this.labelTop.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Top");
			this.labelBottom.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Bottom");
			this.checkBoxMirrorMargins.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "MirrorMargins");

			this.groupBoxPageColumns.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Columns");
			this.labelNumberOfColumns.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "NumberOfColumns");
			this.labelColumnWidth.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelColumnWidth");
			this.labelColumnGaps.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelColumnGaps");
			this.checkBoxRightToLeft.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RightToLeft");

			this.checkBoxRightToLeft.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RightToLeft");

			this.labelWatermarkAngle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelAngle");
			this.labelSelectFont.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelSelectFont");
			this.labelSelectBrush.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelSelectBrush");
			this.buttonWatermarkFont.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Font");
			this.checkBoxWatermarkRightToLeft.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RightToLeft");
			this.checkBoxWatermarkShowBehind.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ShowBehind");
			this.checkBoxWatermarkShowImageBehind.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ShowImageBehind");
			this.checkBoxWatermarkAspectRatio.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "AspectRatio");
			this.checkBoxWatermarkImageStretch.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ImageStretch");
			this.checkBoxWatermarkImageTiling.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ImageTiling");
			this.labelWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelImageAlignment");
			this.labelWatermarkImageMultipleFactor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelMultipleFactor");
			this.labelWatermarkImageTransparency.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelImageTransparency");

			this.tabItemPaperLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Paper");
			this.tabItemColumnsLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Columns");
			this.tabItemWatermarkLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Watermark");

			this.labelInfoUnit.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "labelInfoUnit");
			// These group header assignments come after the earlier ones for the same group boxes,
			// so the values set here are the ones shown.
			this.groupBoxPageColumns.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupColumns");
			this.groupBoxWatermarkImage.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupImage");
			this.groupBoxPaperMargins.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupMargins");
			this.groupBoxPaperOrientation.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupOrientation");
			this.groupBoxPaperSize.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupPaper");
			this.groupBoxWatermarkText.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "groupText");
			// Clearing first lets a second call rebuild the list without duplicates. The item
			// order is Enabled, Disabled, Expression, which maps to indexes 0, 1 and 2 in the
			// selection handler, the constructor and ButtonOk_Click.
			this.comboBoxWatermarkEnabled.Items.Clear();
			this.comboBoxWatermarkEnabled.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Enabled"));
			this.comboBoxWatermarkEnabled.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Disabled"));
			this.comboBoxWatermarkEnabled.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Expression"));
			this.textBlockDropImageFileHere.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");
		}

		/// <summary>
		/// Loads the button icons and the small tab images from the shared image sets.
		/// </summary>
		private void DoScaling()
		{
			this.buttonExpression.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Edit().ToImage();
			this.buttonImageOpen.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile().ToImage();
			this.buttonRemoveImage.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Remove().ToImage();

			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.PageOptionPaper(Stimulsoft.Base.StiImageSize.Small), this.imageTabPaper);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.PageOptionColumns(Stimulsoft.Base.StiImageSize.Small), this.imagePageColumns);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.PageOptionWatermark(Stimulsoft.Base.StiImageSize.Small), this.imagePageWatermark);
		}

		/// <summary>
		/// The remove-image button is enabled only while image bytes are present.
		/// </summary>
		internal void CheckStates()
		{
			buttonRemoveImage.IsEnabled = this.WatermarkImage != null;
		}

		/// <summary>
		/// Fills the horizontal gallery with one toggle button per image variable, followed by one
		/// per image resource. The button matching the current hyperlink starts checked, and the
		/// whole panel is hidden when both lists are empty.
		/// </summary>
		private void BuildGallery()
		{
			var vars = GetVariables();
			var resources = GetResources();
			// Visibility is decided before the loops, so the panel can stay visible even if every
			// item then fails to load.
			this.panelImageGallery.Visibility = vars.Any() || resources.Any() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			this.panelImageGallery.Children.Clear();
			// Both names are parsed from the same hyperlink; at most one of them can match, so no
			// more than one button starts checked.
			string expName = this.GetVariableNameFromExpression();
			string resName = this.GetResourceNameFromHyperlink();

			foreach (var var in vars)
			{
				// An item that cannot be turned into a button is skipped silently, so one bad
				// value does not stop the gallery from being built.
				try
				{
					using (var img = var.ValueObject as System.Drawing.Image)
					{
						var toggleButton = this.CreateGalleryButton(var.Name, img, var);
						// IsChecked is set before the Checked handler is attached, so marking the
						// current choice does not run GalleryButton_Checked during the build.
						toggleButton.IsChecked = expName == var.Name;
						toggleButton.ToolTip = $"{Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Variable")}: {var.Name}";
						toggleButton.Checked += this.GalleryButton_Checked;
						// A double-click on a thumbnail runs the OK handler, which applies the
						// dialog straight away.
						toggleButton.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.ButtonOk_Click);
						this.panelImageGallery.Children.Add(toggleButton);
					}
				}
				catch
				{
				}
			}

			foreach (var res in resources)
			{
				try
				{
					// The resource bytes are decoded through a memory stream. Bytes that are not
					// an image throw, and the catch below then skips that resource.
					using (var stream = new System.IO.MemoryStream(res.Content))
					using (var img = System.Drawing.Image.FromStream(stream))
					{
						var toggleButton = this.CreateGalleryButton(res.Name, img, res);
						toggleButton.IsChecked = resName == res.Name;
						toggleButton.Checked += this.GalleryButton_Checked;
						toggleButton.MouseDoubleClick += this.ButtonOk_Click;
						toggleButton.ToolTip = $"{Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Resource")}: {res.Name}";
						this.panelImageGallery.Children.Add(toggleButton);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Builds a 64x32 toggle button whose Tag holds an ImageData with a clone of the image and
		/// the source variable or resource. GalleryButton_Checked reads that Tag later.
		/// </summary>
		private System.Windows.Controls.Primitives.ToggleButton CreateGalleryButton(string name, System.Drawing.Image image, object tag)
		{
			var toggleButton = new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton3();
			// The clone must be taken before ConvertImageToWpfImage, because that method disposes
			// the image it is given. The clone lives until Window_Closed disposes it.
			toggleButton.Tag = new ImageData() { Image = image.Clone() as System.Drawing.Image, Data = tag };
			toggleButton.Content = ConvertImageToWpfImage(image);
			toggleButton.Width = 64;
			toggleButton.Height = 32;
			toggleButton.Margin = new System.Windows.Thickness(2);
			
			return toggleButton;
		}

		/// <summary>
		/// Converts a GDI image to a WPF Image element scaled to fit uniformly, and disposes the
		/// input image. It returns null for a null input.
		/// </summary>
		private static System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Image image)
		{
			if (image == null)
				return null;

			var bmp = new System.Drawing.Bitmap(image);
			var brush = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
			var result = new System.Windows.Controls.Image()
			{
				Stretch = System.Windows.Media.Stretch.Uniform,
				Source = brush,
			};

			// Only images smaller than the 64x32 button keep their own pixel size. For example, a
			// 16x16 icon stays 16x16, while a 100x50 picture is scaled down to fit.
			if (image.Width < 64 && image.Height < itemGallerySize)
			{
				result.Width = image.Width;
				result.Height = image.Height;
			}
			image.Dispose();
			image = null;

			return result;
		}

		/// <summary>
		/// Scrolls the gallery horizontally so the checked thumbnail's left edge is at the start of
		/// the view; it stops at the first checked button.
		/// </summary>
		private void ScrollToActiveButton()
		{
			foreach (var child in this.panelImageGallery.Children)
			{
				var toggle = child as System.Windows.Controls.Primitives.ToggleButton;
				if (toggle.IsChecked.GetValueOrDefault())
				{
					// The button's top-left corner is mapped into panel coordinates, and its X
					// value becomes the scroll offset.
					var pos = toggle.TransformToAncestor(this.panelImageGallery).Transform(new System.Windows.Point(0, 0));
					this.scrollViewerImageGallery.ScrollToHorizontalOffset(pos.X);
					break;
				}
			}
		}

		/// <summary>
		/// Only Image-type resources that have content are offered, matching the filter used by
		/// IsResourceFromGallery.
		/// </summary>
		private System.Collections.Generic.List<Stimulsoft.Report.Dictionary.StiResource> GetResources()
		{
			return this.page.Report.Dictionary.Resources.ToList().Where(v => v.Type == Stimulsoft.Report.Dictionary.StiResourceType.Image && v.Content != null).ToList();
		}

		private System.Collections.Generic.List<Stimulsoft.Report.Dictionary.StiVariable> GetVariables()
		{
			// A variable qualifies only if its current value object is already a
			// System.Drawing.Image.
			return this.page.Report.Dictionary.Variables.ToList().Where(v => v.ValueObject is System.Drawing.Image).ToList();
		}

		private byte[] GetVariableImage()
		{
			// Resolves the bytes behind the current hyperlink through the report. The resource
			// version below makes the same call, because the hyperlink itself says which kind it
			// names.
			return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetBytes(this.page.Report, this.WatermarkImageHyperlink, false, false);
		}

		private byte[] GetResourceImage()
		{
			return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetBytes(this.page.Report, this.WatermarkImageHyperlink, false, false);
		}

		private string GetVariableNameFromExpression()
		{
			return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetVariableNameFromHyperlink(this.WatermarkImageHyperlink);
		}

		private string GetResourceNameFromHyperlink()
		{
			return Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.WatermarkImageHyperlink);
		}

		/// <summary>
		/// Fills the size combo with a leading localized "Custom" entry followed by every paper
		/// size whose kind is not Custom, then selects the entry that matches the page.
		/// </summary>
		private void BuildListOfPageSizes()
		{
			// The page size is converted to hundredths of an inch and rounded, so it can be
			// compared with PaperSize dimensions.
			var pageWidth = (int)System.Math.Round(this.page.Unit.ConvertToHInches(this.page.PageWidth));
			var pageHeight = (int)System.Math.Round(this.page.Unit.ConvertToHInches(this.page.PageHeight));
			// The lock stops ComboBoxSize_SelectionChanged from overwriting the width and height
			// boxes while items are added and selected.
			this.textLock = true;

			string customPaperName = string.Empty;

			var customSizes = Stimulsoft.Report.StiOptions.Print.CustomPaperSizes;
			if (customSizes == null) customSizes = this.printerSetting.PaperSizes;

			this.comboBoxSize.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Custom"));
			foreach (System.Drawing.Printing.PaperSize size in customSizes)
			{
				if (this.page.PaperSize == System.Drawing.Printing.PaperKind.Custom)
				{
					// A size matches if both sides are within 10 units, in either orientation. For
					// example, page 827x1169 matches an 826x1169 entry, and so does 1169x827 in
					// landscape. The first match wins because of the empty-name test.
					if ((System.Math.Abs(size.Width - pageWidth) < 10 && System.Math.Abs(size.Height - pageHeight) < 10 ||
						System.Math.Abs(size.Height - pageWidth) < 10 && System.Math.Abs(size.Width - pageHeight) < 10) && customPaperName.Length == 0)
					{
						customPaperName = size.PaperName;
					}
				}
				else if (this.page.PaperSize == size.Kind)
				{
					customPaperName = size.PaperName;
				}

				// Custom-kind entries are not listed, since index 0 already stands for Custom.
				if (size.Kind != System.Drawing.Printing.PaperKind.Custom)
				{
					this.comboBoxSize.Items.Add(size.PaperName);
				}
			}

			// A Custom page is always shown with the localized Custom entry selected.
			if (this.page.PaperSize == System.Drawing.Printing.PaperKind.Custom)
			{
				customPaperName = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Custom");
			}

			this.comboBoxSize.SelectedValue = customPaperName;

			// If no item carries the chosen name, the combo text stays empty and the last item in
			// the list is selected instead.
			if (this.comboBoxSize.Text.Length == 0)
			{
				this.comboBoxSize.SelectedIndex = this.comboBoxSize.Items.Count - 1;
			}
			this.textLock = false;
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Makes the gallery single-choice. It clears the previous choice, takes the checked
		/// button's image bytes and source, sets the matching flag and hyperlink, then unchecks
		/// every other button.
		/// </summary>
		private void GalleryButton_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			// All previous gallery state is reset first, so a button that is being unchecked
			// leaves no flag set.
			this.Specification = null;
			this.isResourceGalleryActivated = false;
			this.isVariableGalleryActivated = false;

			var btn = sender as System.Windows.Controls.Primitives.ToggleButton;
			if (btn != null)
			{
				if (btn.IsChecked.GetValueOrDefault())
				{
					var data = btn.Tag as ImageData;

					// The preview gets a byte copy of the clone kept in the Tag, so the clone
					// remains available for later clicks.
					this.WatermarkImage = Stimulsoft.Base.Drawing.StiImageConverter.ImageToBytes(data.Image);

					var res = data.Data as Stimulsoft.Report.Dictionary.StiResource;
					if (res != null)
					{
						this.Specification = res.Name;
						this.isResourceGalleryActivated = true;
						// For a resource, the hyperlink is built from its name, for example a
						// resource named Logo becomes a resource hyperlink for Logo. On OK the
						// page then refers to the resource instead of embedding the bytes.
						this.WatermarkImageHyperlink = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(res.Name);
					}

					var var = data.Data as Stimulsoft.Report.Dictionary.StiVariable;
					if (var != null)
					{
						this.Specification = var.Name;
						this.isVariableGalleryActivated = true;
						this.WatermarkImageHyperlink = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateVariableName(var.Name);
					}
				}
			}

			foreach (var child in this.panelImageGallery.Children)
			{
				var toggle = child as System.Windows.Controls.Primitives.ToggleButton;
				if (toggle != null)
				{
					// Setting IsChecked to true on the button that is already checked raises no
					// new Checked event, so this loop does not call the handler again.
					toggle.IsChecked = btn == toggle;
				}
			}
		}

		/// <summary>
		/// Index 2 is the Expression mode; only then are the expression label and box shown.
		/// </summary>
		private void comboBoxWatermarkEnabled_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this.comboBoxWatermarkEnabled.SelectedIndex == 2)
			{
				this.labelWatermarkEnabledExpression.Visibility = System.Windows.Visibility.Visible;
				this.textBoxWatermarkEnabledExpression.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				this.labelWatermarkEnabledExpression.Visibility = System.Windows.Visibility.Collapsed;
				this.textBoxWatermarkEnabledExpression.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Copies the page into the controls. The paper size list must be built after the width and
		/// height boxes are filled, and the image state must be settled before BuildGallery, which
		/// checks the gallery button matching the hyperlink.
		/// </summary>
		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			this.radioButtonPortrait.IsChecked = (this.page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait);
			this.radioButtonLandscape.IsChecked = (this.page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Landscape);

			this.textBoxWidth.Value = this.page.PageWidth;
			this.textBoxHeight.Value = this.page.PageHeight;
			this.textBoxLeft.Value = this.page.Margins.Left;
			this.textBoxRight.Value = this.page.Margins.Right;
			this.textBoxTop.Value = this.page.Margins.Top;
			this.textBoxBottom.Value = this.page.Margins.Bottom;
			this.checkBoxMirrorMargins.IsChecked = this.page.MirrorMargins;
			this.intUpDownNumberOfColumns.Value = this.page.Columns;
			this.textBoxColumnWidth.Value = this.page.ColumnWidth;
			this.textBoxColumnGaps.Value = this.page.ColumnGaps;
			this.checkBoxRightToLeft.IsChecked = this.page.RightToLeft;

			// The combo is cleared before it is refilled, so reloading does not duplicate sizes.
			this.comboBoxSize.Items.Clear();
			this.comboBoxSize.SelectedValue = "Custom";
			this.BuildListOfPageSizes();

			this.textBoxWatermarkText.Text = this.page.Watermark.Text;
			this.intUpDownWatermarkAngle.Value = (int)this.page.Watermark.Angle;
			// The font and brush are cloned so the font dialog and brush control work on copies;
			// the page only receives them on OK.
			this.watermarkFont = this.page.Watermark.Font.Clone() as System.Drawing.Font;
			this.watermarkColor = this.page.Watermark.TextBrush.Clone() as Stimulsoft.Base.Drawing.StiBrush;
			this.brushControl.Brush = this.watermarkColor;
			this.checkBoxWatermarkRightToLeft.IsChecked = this.page.Watermark.RightToLeft;
			this.checkBoxWatermarkShowBehind.IsChecked = this.page.Watermark.ShowBehind;
			this.checkBoxWatermarkShowImageBehind.IsChecked = this.page.Watermark.ShowImageBehind;
			this.checkBoxWatermarkAspectRatio.IsChecked = this.page.Watermark.AspectRatio;
			this.checkBoxWatermarkImageStretch.IsChecked = this.page.Watermark.ImageStretch;
			this.checkBoxWatermarkImageTiling.IsChecked = this.page.Watermark.ImageTiling;
			this.textBoxWatermarkImageMultipleFactor.Value = this.page.Watermark.ImageMultipleFactor;
			this.sliderWatermarkImageTransparency.Value = this.page.Watermark.ImageTransparency;

			// Items are added in the same order as the ContentAlignment cases below. OK maps the
			// selected text back by comparing it with these localized strings.
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
			this.comboBoxWatermarkImageAlignment.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
			switch (this.page.Watermark.ImageAlignment)
			{
				case System.Drawing.ContentAlignment.BottomCenter:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
					break;

				case System.Drawing.ContentAlignment.BottomLeft:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
					break;

				case System.Drawing.ContentAlignment.BottomRight:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");
					break;

				case System.Drawing.ContentAlignment.MiddleCenter:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
					break;

				case System.Drawing.ContentAlignment.MiddleLeft:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
					break;

				case System.Drawing.ContentAlignment.MiddleRight:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
					break;

				case System.Drawing.ContentAlignment.TopCenter:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
					break;

				case System.Drawing.ContentAlignment.TopLeft:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
					break;

				case System.Drawing.ContentAlignment.TopRight:
					this.comboBoxWatermarkImageAlignment.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
					break;
			}
			// Both the bytes and the hyperlink are loaded first, and then the image source is
			// chosen below.
			this.WatermarkImage = this.page.Watermark.ImageBytes;
			this.WatermarkImageHyperlink = this.page.Watermark.ImageHyperlink;

			// Precedence is embedded image, then gallery variable, then gallery resource. Only the
			// last two set a gallery flag, so OK keeps referring to them by hyperlink.
			if (this.page.Watermark.ExistImage())
			{
				this.WatermarkImage = this.page.Watermark.ImageBytes;
			}
			else if (this.IsVariableFromGallery)
			{
				this.Specification = this.GetVariableNameFromExpression();
				isVariableGalleryActivated = true;
				// The image shown for a variable is resolved from the report through the
				// hyperlink, so the preview matches what the variable holds.
				this.WatermarkImage = this.GetVariableImage();
			}
			else if (this.IsResourceFromGallery)
			{
				this.Specification = this.GetResourceNameFromHyperlink();
				isResourceGalleryActivated = true;
				this.WatermarkImage = this.GetResourceImage();
			}

			// When the designer option is off, the watermark tab is hidden, though its controls
			// are still loaded and saved by OK.
			if (!Stimulsoft.Report.StiOptions.Designer.ShowWatermarkInPageSetup)
			{
				this.tabItemWatermark.Visibility = System.Windows.Visibility.Collapsed;
			}

			// Opens the tab the caller asked for. Index 2 also marks the watermark for a designer
			// update through TabControlSelectionChanged.
			this.tabControl.SelectedIndex = this.pageIndex;

			this.BuildGallery();

			this.CheckStates();
		}

		/// <summary>
		/// Disposes the image clones held in each gallery button's Tag, which were made in
		/// CreateGalleryButton.
		/// </summary>
		private void Window_Closed(object sender, System.EventArgs e)
		{
			foreach (var child in this.panelImageGallery.Children)
			{
				var toggle = child as System.Windows.Controls.Primitives.ToggleButton;
				if (toggle != null)
				{
					var data = toggle.Tag as ImageData;
					data.Image.Dispose();
				}
			}
		}

		/// <summary>
		/// Keeps the preview text in step with the text box as the user types.
		/// </summary>
		private void TextBoxWatermarkTextTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			this.watermarkControl.Text = textBoxWatermarkText.Text;
		}

		private void IntUpDownWatermarkAngleTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Text that does not parse as a number leaves the previous preview angle in place.
			double angle = 0;
			if (double.TryParse(this.intUpDownWatermarkAngle.Text, out angle))
            {
				this.watermarkControl.TextAngle = angle;
			}
		}

		/// <summary>
		/// Records the brush chosen in the brush control and repaints the preview text with its WPF
		/// equivalent.
		/// </summary>
		private void BrushChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			watermarkColor = this.brushControl.Brush;
			if (this.brushControl != null)
			{
				this.watermarkControl.Foreground = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper.ToWpfBrush(this.brushControl.Brush, false);
			}
		}

		/// <summary>
		/// Serves both behind checkboxes: each call reads both of them, so either checkbox can
		/// raise it.
		/// </summary>
		private void ShowBehindChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			this.watermarkControl.TextBehind = this.checkBoxWatermarkShowBehind.IsChecked.GetValueOrDefault();
			this.watermarkControl.ImageBehind = this.checkBoxWatermarkShowImageBehind.IsChecked.GetValueOrDefault();
		}

		/// <summary>
		/// The localized alignment name is passed to the preview as text.
		/// </summary>
		private void ComboBoxWatermarkImageAlignmentSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (comboBoxWatermarkImageAlignment.SelectedItem != null)
				this.watermarkControl.ImageAlignment = comboBoxWatermarkImageAlignment.SelectedItem.ToString();
		}

		private void CheckBoxWatermarkImageTilingChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			this.watermarkControl.ImageTiling = checkBoxWatermarkImageTiling.IsChecked.GetValueOrDefault();
		}

		private void CheckBoxWatermarkImageStretchChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			this.watermarkControl.ImageStretch = checkBoxWatermarkImageStretch.IsChecked.GetValueOrDefault();
		}

		/// <summary>
		/// Applies the dialog to the page. It first rejects margins that leave no printable area.
		/// For example, with width 21 and left and right margins of 10 and 11, the sum 21 is not
		/// less than 21, so the error shows and focus moves to the Left box.
		/// </summary>
		private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var width = this.textBoxWidth.Value;
			var height = this.textBoxHeight.Value;
			var left = this.textBoxLeft.Value;
			var right = this.textBoxRight.Value;
			var top = this.textBoxTop.Value;
			var bottom = this.textBoxBottom.Value;

			if (left + right >= width)
			{
				this.errorProvider.Text = string.Format("Left and Right value is not a valid.");
				this.errorProvider.Visibility = System.Windows.Visibility.Visible;
				this.textBoxLeft.Focus();
				return;
			}

			if (top + bottom >= height)
			{
				this.errorProvider.Text = string.Format("Top and Bottom value is not a valid.");
				this.errorProvider.Visibility = System.Windows.Visibility.Visible;
				this.textBoxTop.Focus();
				return;
			}

			// The undo snapshot is saved before any page property changes, so a single undo
			// restores the whole previous setup.
			this.designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "title"), true);
			if (this.radioButtonPortrait.IsChecked.GetValueOrDefault())
				this.page.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
			else
				this.page.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
			this.page.PageWidth = this.textBoxWidth.Value;
			this.page.PageHeight = this.textBoxHeight.Value;
			this.page.Margins = new Stimulsoft.Report.Components.StiMargins(this.textBoxLeft.Value, this.textBoxRight.Value, this.textBoxTop.Value, this.textBoxBottom.Value);
			this.page.MirrorMargins = this.checkBoxMirrorMargins.IsChecked.GetValueOrDefault();
			this.page.Columns = this.intUpDownNumberOfColumns.Value;
			this.page.ColumnWidth = this.textBoxColumnWidth.Value;
			this.page.ColumnGaps = this.textBoxColumnGaps.Value;
			this.page.RightToLeft = this.checkBoxRightToLeft.IsChecked.GetValueOrDefault();
			// For a gallery choice, the embedded bytes are cleared and only the hyperlink is kept.
			// Otherwise the bytes are stored along with whatever hyperlink is current, which is
			// null after a file load, a drop or a removal.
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
			this.page.Watermark.RightToLeft = this.checkBoxWatermarkRightToLeft.IsChecked.GetValueOrDefault();
			this.page.Watermark.ShowBehind = this.checkBoxWatermarkShowBehind.IsChecked.GetValueOrDefault();
			this.page.Watermark.ShowImageBehind = this.checkBoxWatermarkShowImageBehind.IsChecked.GetValueOrDefault();
			this.page.Watermark.AspectRatio = this.checkBoxWatermarkAspectRatio.IsChecked.GetValueOrDefault();
			this.page.Watermark.ImageStretch = this.checkBoxWatermarkImageStretch.IsChecked.GetValueOrDefault();
			this.page.Watermark.ImageTiling = this.checkBoxWatermarkImageTiling.IsChecked.GetValueOrDefault();
			this.page.Watermark.ImageMultipleFactor = this.textBoxWatermarkImageMultipleFactor.Value;
			this.page.Watermark.ImageTransparency = (int)this.sliderWatermarkImageTransparency.Value;
			// Each comparison is tested in turn. If the combo text matches none of them, the page
			// keeps its previous alignment.
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.BottomCenter;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.BottomLeft;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.BottomRight;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.TopCenter;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			if (this.comboBoxWatermarkImageAlignment.Text == Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
				this.page.Watermark.ImageAlignment = System.Drawing.ContentAlignment.TopRight;


			// Index 0 (Enabled) and index 1 (Disabled) clear the expression. Index 2 stores the
			// expression and leaves Enabled true, so the expression decides at run time.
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

			var customSizes = Stimulsoft.Report.StiOptions.Print.CustomPaperSizes;
			if (customSizes == null) customSizes = this.printerSetting.PaperSizes;

			// Index 0 is the Custom entry. Any other entry is looked up by name in the same source
			// list used to fill the combo, and the loop does not stop, so the last entry with that
			// name sets the kind.
			if (this.comboBoxSize.SelectedIndex == 0)
			{
				this.page.PaperSize = System.Drawing.Printing.PaperKind.Custom;
			}
			else
			{
				foreach (System.Drawing.Printing.PaperSize size in customSizes)
				{
					if (size.PaperName == this.comboBoxSize.SelectedValue.ToString())
					{
						this.page.PaperSize = size.Kind;
					}
				}
			}

			// Setting DialogResult closes the modal window before the designer redraws.
			this.DialogResult = true;
			this.designer.Refresh();

			// The page watermark in the designer is refreshed only if the watermark tab was opened
			// at least once.
			if (this.updateWatermark)
            {
				StiWpfUpdater.UpdatePageWatermark((StiWpfDesignerControl)this.designer);
			}
		}

		private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// Shows the slider value as a percentage of 255 and passes the raw value to the preview.
		/// For example, 255 shows 100% and 128 shows 50%, because 50.2 rounds to 50.
		/// </summary>
		private void SliderWatermarkImageTransparency_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
		{
			this.textWatermarkImageTransparency.Text = System.Math.Round(this.sliderWatermarkImageTransparency.Value / 2.55f, 0).ToString() + "%";
			this.watermarkControl.ImageTransparent = this.sliderWatermarkImageTransparency.Value;
		}

		/// <summary>
		/// When a named paper size is picked, copies its dimensions, in the page unit, into the
		/// width and height boxes. The Custom entry at index 0 leaves the typed values alone.
		/// </summary>
		private void ComboBoxSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this.comboBoxSize.SelectedIndex == 0)
				return;
			// The lock keeps this handler from reacting during BuildListOfPageSizes and from
			// running twice while it changes the boxes.
			if (!this.textLock)
			{
				this.textLock = true;

				var customSizes = Stimulsoft.Report.StiOptions.Print.CustomPaperSizes;
				if (customSizes == null) customSizes = this.printerSetting.PaperSizes;

				System.Drawing.Printing.PaperSize paperSize = null;
				// The size list is searched by display name, which is the same text the combo
				// holds; the first match is used.
				foreach (System.Drawing.Printing.PaperSize size in customSizes)
				{
					if (size.PaperName == this.comboBoxSize.SelectedValue.ToString())
					{
						paperSize = size;
						break;
					}
				}
				double width = paperSize.Width;
				double height = paperSize.Height;
				// For centimetre and millimetre pages, PrinterUnitConvert produces tenths of a
				// millimetre, and a centimetre page divides that by 10. Other units go through
				// ConvertFromHInches and are rounded to two decimals.
				if (this.page.Unit is Stimulsoft.Report.Units.StiCentimetersUnit || this.page.Unit is Stimulsoft.Report.Units.StiMillimetersUnit)
				{
					width = System.Drawing.Printing.PrinterUnitConvert.Convert(paperSize.Width, System.Drawing.Printing.PrinterUnit.ThousandthsOfAnInch, System.Drawing.Printing.PrinterUnit.TenthsOfAMillimeter);
					height = System.Drawing.Printing.PrinterUnitConvert.Convert(paperSize.Height, System.Drawing.Printing.PrinterUnit.ThousandthsOfAnInch, System.Drawing.Printing.PrinterUnit.TenthsOfAMillimeter);
					if (this.page.Unit is Stimulsoft.Report.Units.StiCentimetersUnit)
					{
						width /= 10;
						height /= 10;
					}
				}
				else
				{
					width = System.Math.Round(this.page.ConvertFromHInches(this.page.Unit, width), 2);
					height = System.Math.Round(this.page.ConvertFromHInches(this.page.Unit, height), 2);
				}
				// In landscape the paper's width and height are swapped, so the boxes show the
				// rotated sheet.
				if (this.radioButtonLandscape.IsChecked.GetValueOrDefault())
				{
					this.textBoxHeight.Text = width.ToString();
					this.textBoxWidth.Text = height.ToString();
				}
				else
				{
					this.textBoxWidth.Text = width.ToString();
					this.textBoxHeight.Text = height.ToString();
				}
				this.textLock = false;
			}
		}

		/// <summary>
		/// Swaps the width and height boxes and rotates the four margins together with the sheet.
		/// </summary>
		private void RadioButtonPortrait_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			double left = this.textBoxLeft.Value;
			double right = this.textBoxRight.Value;
			double top = this.textBoxTop.Value;
			double bottom = this.textBoxBottom.Value;

			string width = this.textBoxHeight.Text;
			this.textBoxHeight.Text = this.textBoxWidth.Text;
			this.textBoxWidth.Text = width;

			if (this.radioButtonLandscape.IsChecked.GetValueOrDefault())
			{
				// Turning to landscape moves each margin a quarter turn. For example, left 1,
				// right 2, top 3 and bottom 4 become left 3, right 4, top 2 and bottom 1.
				this.textBoxLeft.Value = top;
				this.textBoxRight.Value = bottom;
				this.textBoxTop.Value = right;
				this.textBoxBottom.Value = left;
			}
			else
			{
				// Turning back to portrait reverses that quarter turn, so left 3, right 4, top 2
				// and bottom 1 return to 1, 2, 3 and 4.
				this.textBoxLeft.Value = bottom;
				this.textBoxRight.Value = top;
				this.textBoxTop.Value = left;
				this.textBoxBottom.Value = right;
			}
		}

		/// <summary>
		/// Opens a font dialog seeded with the working font; if it is cancelled, the working font
		/// stays as it was.
		/// </summary>
		private void ButtonWatermarkFont_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			using (var fd = new System.Windows.Forms.FontDialog())
			{
				fd.Font = this.watermarkFont;
				if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.watermarkFont = fd.Font;
				}
			}
		}

		/// <summary>
		/// Loads a watermark image from a file. A file larger than the resource size limit needs a
		/// Yes to go ahead, and any exception is reported instead of being thrown.
		/// </summary>
		private void ButtonImageOpenClick(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
				{
					openFileDialog.Filter = Stimulsoft.Report.StiFileDialogHelper.GetImageFilter();
					openFileDialog.RestoreDirectory = true;

					if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						var allowed = true;

						if (new System.IO.FileInfo(openFileDialog.FileName).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
						{
							var result = Stimulsoft.Controls.Wpf.StiMessageBox.Show(
								this,
								Stimulsoft.Base.Localization.StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
								Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(),
								System.Windows.MessageBoxButton.YesNo,
								System.Windows.MessageBoxImage.Question);
							if (result == System.Windows.MessageBoxResult.No)
								allowed = false;
						}

						if (allowed == true)
						{
							// A file image replaces any gallery choice, so the hyperlink, the
							// caption and both flags are cleared and OK embeds the bytes.
							this.WatermarkImage = Stimulsoft.Report.Helpers.StiImageHelper.TryBytesFromFile(openFileDialog.FileName);
							this.WatermarkImageHyperlink = null;
							this.Specification = null;
							this.isVariableGalleryActivated = false;
							this.isResourceGalleryActivated = false;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Clears the image and every link to a gallery source, so OK stores no image and no
		/// hyperlink.
		/// </summary>
		private void ButtonRemoveImageClick(object sender, System.Windows.RoutedEventArgs e)
		{
			this.WatermarkImage = null;
			this.watermarkControl.Image = null;
			this.pictureBox.Source = null;
			this.WatermarkImageHyperlink = null;
			this.Specification = null;
			this.isVariableGalleryActivated = false;
			this.isResourceGalleryActivated = false;
			this.textBlockDropImageFileHere.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Index 2 is the watermark tab. Opening it marks the watermark for a designer refresh on
		/// OK and brings the checked thumbnail into view.
		/// </summary>
		private void TabControlSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this.tabControl.SelectedIndex == 2)
			{
				this.updateWatermark = true;
				this.ScrollToActiveButton();
			}
		}

		/// <summary>
		/// Opens the expression editor on the enabled-condition text; the box changes only if the
		/// editor returns true.
		/// </summary>
		private void ButtonEditConditionRun_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			string text = this.textBoxWatermarkEnabledExpression.Text;
			if (StiWpfTextEditor.EditText(this.page.Report, ref text, StiCodeEditorMode.EditorExpression, null, true, null))
			{
				this.textBoxWatermarkEnabledExpression.Text = text;
			}
		}

		/// <summary>
		/// The watermark text is packed before the editor opens and unpacked after it closes, so
		/// the editor works on the packed form while the text box keeps the plain form.
		/// </summary>
		private void ButtonExpression_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			string exp = this.textBoxWatermarkText.Text;
			exp = Stimulsoft.Report.Design.StiExpressionPacker.PackExpression(exp, this.page.Report.Designer, false);
			if (StiWpfTextEditor.EditText(this.page.Report, ref exp, StiCodeEditorMode.EditorExpression, null, true, null))
			{
				this.textBoxWatermarkText.Text = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(exp, this.page.Report.Designer, false);
			}
		}

		/// <summary>
		/// Flips between showing and hiding the extra watermark text and image grids, and swaps the
		/// button caption to match.
		/// </summary>
		private void ButtonMoreOptions_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.isMoreOptions = !this.isMoreOptions;
			this.gridWatermarkTextMore.Visibility = this.isMoreOptions ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			this.gridWatermarkImageMore.Visibility = this.isMoreOptions ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			this.buttonMoreOptions.Content = this.isMoreOptions ? Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "LessOptions") : Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "MoreOptions");
		}

		/// <summary>
		/// Accepts dropped files and keeps only those whose extension maps to the Image resource
		/// type. Each image file overwrites the one before it, so the last image in the drop wins.
		/// </summary>
		private void GroupBoxFilesPreviewDrop(object sender, System.Windows.DragEventArgs e)
		{
			e.Handled = true;
			// The event is marked handled before the data check, so even an empty drop does not
			// reach parent elements.
			if (e.Data == null) return;

			var files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0)
			{
				foreach (var file in files.Where(f => f != null))
				{
					var extension = System.IO.Path.GetExtension(file).ToLowerInvariant();

					var resourceType = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(extension);
					switch (resourceType)
					{
						case Stimulsoft.Report.Dictionary.StiResourceType.Image:
							this.WatermarkImage = Stimulsoft.Report.Helpers.StiImageHelper.TryBytesFromFile(file);
							this.WatermarkImageHyperlink = null;
							this.Specification = null;
							this.isVariableGalleryActivated = false;
							this.isResourceGalleryActivated = false;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Any drag that carries a file list shows the copy cursor; file types are filtered only
		/// when the files are dropped.
		/// </summary>
		private void GroupBoxFilesPreviewDragOver(object sender, System.Windows.DragEventArgs e)
		{
			e.Effects = System.Windows.DragDropEffects.None;
			e.Handled = true;

			if (e.Data == null)
				return;

			var files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0)
				e.Effects = System.Windows.DragDropEffects.Copy;
		}
		#endregion

		#region StiPageSetupWindow
		/// <summary>
		/// Sets up the brush control and the fields, then localizes the captions. Localization must
		/// come before the enabled-mode index is set, because it adds the combo items. In the
		/// designer's design mode the constructor stops right after InitializeComponent.
		/// </summary>
		public StiPageSetupWindow(Stimulsoft.Report.Components.StiPage page, Stimulsoft.Report.Design.IStiDesignerBase designer, int pageIndex = 0)
		{
			this.InitializeComponent();
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
				return;
            }

			this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Report.Watermark;
			this.brushControl = new Stimulsoft.Report.WpfDesign.Controls.StiWpfBrushControl();
			this.brushControl.BrushChanged += this.BrushChanged;
			this.brushControl.Margin = new System.Windows.Thickness(0, 8, 0, 0);
			// The brush control is created in code and placed in the colour group box, and its
			// BrushChanged event drives the preview text colour.
			this.groupBoxSelectColor.Children.Add(this.brushControl);
			this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
			this.designer = designer;
			this.page = page;
			this.pageIndex = pageIndex;
			this.Localize();

			// A non-empty enabled expression selects index 2 (Expression); otherwise index 0 or 1
			// follows the Enabled flag. Setting the index also runs the selection handler, which
			// shows or hides the expression box.
			if (!string.IsNullOrEmpty(this.page.Watermark.EnabledExpression))
			{
				this.textBoxWatermarkEnabledExpression.Text = this.page.Watermark.EnabledExpression;
				this.comboBoxWatermarkEnabled.SelectedIndex = 2;
			}
			else
			{
				this.comboBoxWatermarkEnabled.SelectedIndex = this.page.Watermark.Enabled ? 0 : 1;
			}

			this.DoScaling();
		}
		#endregion

		#region class ImageData
		/// <summary>
		/// Tag payload of a gallery button: a clone of the thumbnail image, disposed in
		/// Window_Closed, and the StiVariable or StiResource it came from.
		/// </summary>
		private class ImageData
		{
			internal System.Drawing.Image Image;
			internal object Data;
		}
		#endregion
	}
}
