/*
 * Edits a report border as four separate sides plus a drop shadow. Each side has a menu for pen
 * style, color and thickness, and the shadow has a toggle, a size combo box and a color picker.
 * Four preview lines show the result. The constructor builds the XAML tree, localizes captions and
 * loads theme images; the caller must then assign CurrentBorder, which runs Init to build
 * ResultBorder and load its values into every control. Each event handler writes one user choice
 * into ResultBorder and then calls UpdateSample to redraw the preview, and the caller reads
 * ResultBorder back afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiAdvancedBorderControl
    [DesignTimeVisible(false)]
    public partial class StiAdvancedBorderControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set to true only while the CurrentBorder setter runs Init. The side color, drop-shadow,
        /// shadow-size and shadow-color handlers return at once while it is true, so values that
        /// Init loads into the controls are not written back into ResultBorder as if the user had
        /// picked them.
        /// </summary>
        private bool lockChanged = false;

        /// <summary>
        /// The border last assigned through CurrentBorder, kept as given. Init reads it, but the
        /// handlers only ever write to ResultBorder.
        /// </summary>
        private StiBorder currentBorder;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning a border is the call that fills the editor. Reading it returns the assigned
        /// object, not the edited result, which lives in ResultBorder.
        /// </summary>
        public StiBorder CurrentBorder
        {
            get
            {
                return this.currentBorder;
            }
            set
            {
                // Stored before Init runs, because Init reads currentBorder both to build
                // ResultBorder and to load the shadow controls.
                this.currentBorder = value;
                // Raised before Init so that change events fired by Init's assignments to the
                // color pickers, shadow toggle and shadow-size combo box are ignored by the
                // handlers that test this flag.
                this.lockChanged = true;
                this.Init();
                // Cleared after Init so that later user edits reach ResultBorder again.
                this.lockChanged = false;
            }
        }

        /// <summary>
        /// The border being edited. When CurrentBorder is already a StiAdvancedBorder, it is that
        /// very object, so edits change the caller's border in place; otherwise it is a new
        /// StiAdvancedBorder built from the plain border. It stays null until CurrentBorder is
        /// first assigned, and UpdateSample and every handler dereference it.
        /// </summary>
        public StiAdvancedBorder ResultBorder { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets captions from the localization tables under the "PropertyMain" and "PropertyEnum"
        /// categories. It is called once from the constructor, after InitializeComponent has
        /// created the named elements it touches.
        /// </summary>
        public void Localize()
        {
            this.groupBoxSides.Header = StiLocalization.Get("PropertyMain", "Sides");
            this.groupShadow_A.Header = StiLocalization.Get("PropertyMain", "Shadow");

            // Each pen-style caption is given to the matching item in all four side menus by one
            // chained assignment, so the four menus show the same wording.
            this.menuItemLeftSolid.Header = this.menuItemTopSolid.Header = this.menuItemRightSolid.Header = this.menuItemBottomSolid.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
            this.menuItemLeftDash.Header = this.menuItemTopDash.Header = this.menuItemRightDash.Header = this.menuItemBottomDash.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.menuItemLeftDashDot.Header = this.menuItemTopDashDot.Header = this.menuItemRightDashDot.Header = this.menuItemBottomDashDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.menuItemLeftDashDotDot.Header = this.menuItemTopDashDotDot.Header = this.menuItemRightDashDotDot.Header = this.menuItemBottomDashDotDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.menuItemLeftDot.Header = this.menuItemTopDot.Header = this.menuItemRightDot.Header = this.menuItemBottomDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.menuItemLeftDouble.Header = this.menuItemTopDouble.Header = this.menuItemRightDouble.Header = this.menuItemBottomDouble.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.menuItemLeftNone.Header = this.menuItemTopNone.Header = this.menuItemRightNone.Header = this.menuItemBottomNone.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");

            this.menuItemLeftColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemTopColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemRightColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemBottomColor.Header = StiLocalization.Get("PropertyMain", "Color");

            // Replace removes every colon from the localized text before it is shown, so a string
            // ending in ":" appears without it on these labels.
            this.labelDropShadow_A.Text = StiLocalization.Get("PropertyMain", "DropShadow").Replace(":", "");
            this.labelShadowSize_A.Text = StiLocalization.Get("PropertyMain", "ShadowSize").Replace(":", "");
            this.labelShadowColor_A.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }
		
        /// <summary>
        /// Gives every pen-style item and the drop-shadow toggle an image from the designer image
        /// set, and colors the thickness swatches. It is called once from the constructor.
        /// </summary>
        private void DoScaling()
        {
            // Left side
            menuItemLeftSolid.Icon = StiDesignerWpfImages.BorderStyle.Solid().ToImage();
            // The same seven pen-style images are loaded for each of the four sides. They match
            // the seven StiPenStyle cases handled in Init and in the side click handlers.
            menuItemLeftDash.Icon = StiDesignerWpfImages.BorderStyle.Dash().ToImage();
            menuItemLeftDashDot.Icon = StiDesignerWpfImages.BorderStyle.DashDot().ToImage();
            menuItemLeftDashDotDot.Icon = StiDesignerWpfImages.BorderStyle.DashDotDot().ToImage();
            menuItemLeftDot.Icon = StiDesignerWpfImages.BorderStyle.Dot().ToImage();
            menuItemLeftDouble.Icon = StiDesignerWpfImages.BorderStyle.Double().ToImage();
            menuItemLeftNone.Icon = StiDesignerWpfImages.BorderStyle.None().ToImage();

            // Top side
            menuItemTopSolid.Icon = StiDesignerWpfImages.BorderStyle.Solid().ToImage();
            menuItemTopDash.Icon = StiDesignerWpfImages.BorderStyle.Dash().ToImage();
            menuItemTopDashDot.Icon = StiDesignerWpfImages.BorderStyle.DashDot().ToImage();
            menuItemTopDashDotDot.Icon = StiDesignerWpfImages.BorderStyle.DashDotDot().ToImage();
            menuItemTopDot.Icon = StiDesignerWpfImages.BorderStyle.Dot().ToImage();
            menuItemTopDouble.Icon = StiDesignerWpfImages.BorderStyle.Double().ToImage();
            menuItemTopNone.Icon = StiDesignerWpfImages.BorderStyle.None().ToImage();

            // Right side
            menuItemRightSolid.Icon = StiDesignerWpfImages.BorderStyle.Solid().ToImage();
            menuItemRightDash.Icon = StiDesignerWpfImages.BorderStyle.Dash().ToImage();
            menuItemRightDashDot.Icon = StiDesignerWpfImages.BorderStyle.DashDot().ToImage();
            menuItemRightDashDotDot.Icon = StiDesignerWpfImages.BorderStyle.DashDotDot().ToImage();
            menuItemRightDot.Icon = StiDesignerWpfImages.BorderStyle.Dot().ToImage();
            menuItemRightDouble.Icon = StiDesignerWpfImages.BorderStyle.Double().ToImage();
            menuItemRightNone.Icon = StiDesignerWpfImages.BorderStyle.None().ToImage();

            // Bottom side
            menuItemBottomSolid.Icon = StiDesignerWpfImages.BorderStyle.Solid().ToImage();
            menuItemBottomDash.Icon = StiDesignerWpfImages.BorderStyle.Dash().ToImage();
            menuItemBottomDashDot.Icon = StiDesignerWpfImages.BorderStyle.DashDot().ToImage();
            menuItemBottomDashDotDot.Icon = StiDesignerWpfImages.BorderStyle.DashDotDot().ToImage();
            menuItemBottomDot.Icon = StiDesignerWpfImages.BorderStyle.Dot().ToImage();
            menuItemBottomDouble.Icon = StiDesignerWpfImages.BorderStyle.Double().ToImage();
            menuItemBottomNone.Icon = StiDesignerWpfImages.BorderStyle.None().ToImage();

            // The drop-shadow toggle shows only this image as its content, with no text.
            this.toggleButtonDropShadow_A.Content = StiDesignerWpfImages.Editor.BorderShadow().ToImage();

            // One brush object, StiThemeSkinV3.Office23LabelForeground, is shared by all twenty
            // thickness swatches.
            var brush = StiThemeSkinV3.Office23LabelForeground;
            // Expects the Icon of every thickness item to be a Rectangle set in the XAML. The
            // as-cast gives null for any other icon type, and the Fill assignment would then throw
            // a NullReferenceException.
            foreach (StiMenuItem menuItem in new[] {
                this.menuItemLeftSize1,
                this.menuItemLeftSize2,
                this.menuItemLeftSize3,
                this.menuItemLeftSize4,
                this.menuItemLeftSize5,
                this.menuItemTopSize1,
                this.menuItemTopSize2,
                this.menuItemTopSize3,
                this.menuItemTopSize4,
                this.menuItemTopSize5,
                this.menuItemRightSize1,
                this.menuItemRightSize2,
                this.menuItemRightSize3,
                this.menuItemRightSize4,
                this.menuItemRightSize5,
                this.menuItemBottomSize1,
                this.menuItemBottomSize2,
                this.menuItemBottomSize3,
                this.menuItemBottomSize4,
                this.menuItemBottomSize5 })
            {
                (menuItem.Icon as Rectangle).Fill = brush;
            }
        }

		
		/// <summary>
		/// Builds ResultBorder from currentBorder and makes every control reflect it. It sets the
		/// style check and button image of each side, then its color and thickness check, then the
		/// shadow controls, and finally redraws the preview. It runs only from the CurrentBorder
		/// setter, while lockChanged is raised.
		/// </summary>
		private void Init()
		{
            #region Border
            // The as-cast gives null both for a plain StiBorder and for a null CurrentBorder. In
            // the null case the else branch reads currentBorder.Color and throws, so CurrentBorder
            // must not be null.
            var border = this.currentBorder as StiAdvancedBorder;
            if (border != null)
            {
                // No copy is made here, so the handlers edit the caller's advanced border
                // directly.
                this.ResultBorder = border;
            }
            else
            {
                // A plain border has one color, size and style for all edges, so each value is
                // copied to all four sides. For example, a 2-wide dashed red border yields four
                // 2-wide dashed red sides.
                this.ResultBorder = new StiAdvancedBorder();

                this.ResultBorder.LeftSide.Color = this.currentBorder.Color;
                this.ResultBorder.TopSide.Color = this.currentBorder.Color;
                this.ResultBorder.RightSide.Color = this.currentBorder.Color;
                this.ResultBorder.BottomSide.Color = this.currentBorder.Color;

                this.ResultBorder.LeftSide.Size = this.currentBorder.Size;
                this.ResultBorder.TopSide.Size = this.currentBorder.Size;
                this.ResultBorder.RightSide.Size = this.currentBorder.Size;
                this.ResultBorder.BottomSide.Size = this.currentBorder.Size;

                this.ResultBorder.LeftSide.Style = this.currentBorder.Style;
                this.ResultBorder.TopSide.Style = this.currentBorder.Style;
                this.ResultBorder.RightSide.Style = this.currentBorder.Style;
                this.ResultBorder.BottomSide.Style = this.currentBorder.Style;

                // The shadow values are copied too, so ResultBorder holds the complete border even
                // though the shadow controls below are loaded from currentBorder.
                this.ResultBorder.DropShadow = this.currentBorder.DropShadow;
                this.ResultBorder.ShadowSize = this.currentBorder.ShadowSize;
                this.ResultBorder.ShadowBrush = this.currentBorder.ShadowBrush;
            }

			// Checks the left menu item that matches the left pen style and shows its image on the
			// left button. A style with no case here leaves every left item unchecked and the
			// button content unchanged.
			switch (this.ResultBorder.LeftSide.Style)
			{
				case StiPenStyle.Solid:
                    this.menuItemLeftSolid.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Solid());
					break;

				case StiPenStyle.Dash:
                    this.menuItemLeftDash.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dash());
					break;

				case StiPenStyle.DashDot:
                    this.menuItemLeftDashDot.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDot());
					break;

				case StiPenStyle.DashDotDot:
                    this.menuItemLeftDashDotDot.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
					break;

				case StiPenStyle.Dot:
                    this.menuItemLeftDot.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dot());
					break;

				case StiPenStyle.Double:
                    this.menuItemLeftDouble.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Double());
					break;

				case StiPenStyle.None:
                    this.menuItemLeftNone.IsChecked = true;
                    SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.None());
					break;
			}
            // Converts the side's GDI color to a WPF color for the picker. Because lockChanged is
            // raised, the SelectedColorChanged event this causes is not handled.
            this.menuItemLeftColor.SelectedColor = this.ResultBorder.LeftSide.Color.ToWpfColor();

            // Thickness is matched by exact equality against the five whole values the menu
            // offers. A size such as 1.5 or 6 checks no item, while UpdateSample still draws the
            // line at that thickness.
            var left = this.ResultBorder.LeftSide.Size;
            if (left == 1d) this.menuItemLeftSize1.IsChecked = true;
            else if (left == 2d) this.menuItemLeftSize2.IsChecked = true;
            else if (left == 3d) this.menuItemLeftSize3.IsChecked = true;
            else if (left == 4d) this.menuItemLeftSize4.IsChecked = true;
            else if (left == 5d) this.menuItemLeftSize5.IsChecked = true;

            // Same mapping as the left side, using the top menu items and the unrotated top-button
            // image.
            switch (this.ResultBorder.TopSide.Style)
            {
                case StiPenStyle.Solid:
                    this.menuItemTopSolid.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Solid());
                    break;

                case StiPenStyle.Dash:
                    this.menuItemTopDash.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dash());
                    break;

                case StiPenStyle.DashDot:
                    this.menuItemTopDashDot.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDot());
                    break;

                case StiPenStyle.DashDotDot:
                    this.menuItemTopDashDotDot.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                    break;

                case StiPenStyle.Dot:
                    this.menuItemTopDot.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dot());
                    break;

                case StiPenStyle.Double:
                    this.menuItemTopDouble.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Double());
                    break;

                case StiPenStyle.None:
                    this.menuItemTopNone.IsChecked = true;
                    SetButtonTopImage(StiDesignerWpfImages.BorderStyle.None());
                    break;
            }
            this.menuItemTopColor.SelectedColor = this.ResultBorder.TopSide.Color.ToWpfColor();

            var top = this.ResultBorder.TopSide.Size;
            if (top == 1d) this.menuItemTopSize1.IsChecked = true;
            else if (top == 2d) this.menuItemTopSize2.IsChecked = true;
            else if (top == 3d) this.menuItemTopSize3.IsChecked = true;
            else if (top == 4d) this.menuItemTopSize4.IsChecked = true;
            else if (top == 5d) this.menuItemTopSize5.IsChecked = true;

            // The right side mirrors the left; SetButtonRightImage rotates its image just as
            // SetButtonLeftImage does.
            switch (this.ResultBorder.RightSide.Style)
            {
                case StiPenStyle.Solid:
                    this.menuItemRightSolid.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Solid());
                    break;

                case StiPenStyle.Dash:
                    this.menuItemRightDash.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dash());
                    break;

                case StiPenStyle.DashDot:
                    this.menuItemRightDashDot.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDot());
                    break;

                case StiPenStyle.DashDotDot:
                    this.menuItemRightDashDotDot.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                    break;

                case StiPenStyle.Dot:
                    this.menuItemRightDot.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dot());
                    break;

                case StiPenStyle.Double:
                    this.menuItemRightDouble.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Double());
                    break;

                case StiPenStyle.None:
                    this.menuItemRightNone.IsChecked = true;
                    SetButtonRightImage(StiDesignerWpfImages.BorderStyle.None());
                    break;
            }
            this.menuItemRightColor.SelectedColor = this.ResultBorder.RightSide.Color.ToWpfColor();

            var right = this.ResultBorder.RightSide.Size;
            if (right == 1d) this.menuItemRightSize1.IsChecked = true;
            else if (right == 2d) this.menuItemRightSize2.IsChecked = true;
            else if (right == 3d) this.menuItemRightSize3.IsChecked = true;
            else if (right == 4d) this.menuItemRightSize4.IsChecked = true;
            else if (right == 5d) this.menuItemRightSize5.IsChecked = true;

            // The bottom side mirrors the top and also uses the image unrotated.
            switch (this.ResultBorder.BottomSide.Style)
            {
                case StiPenStyle.Solid:
                    this.menuItemBottomSolid.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Solid());
                    break;

                case StiPenStyle.Dash:
                    this.menuItemBottomDash.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dash());
                    break;

                case StiPenStyle.DashDot:
                    this.menuItemBottomDashDot.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDot());
                    break;

                case StiPenStyle.DashDotDot:
                    this.menuItemBottomDashDotDot.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                    break;

                case StiPenStyle.Dot:
                    this.menuItemBottomDot.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dot());
                    break;

                case StiPenStyle.Double:
                    this.menuItemBottomDouble.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Double());
                    break;

                case StiPenStyle.None:
                    this.menuItemBottomNone.IsChecked = true;
                    SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.None());
                    break;
            }
            this.menuItemBottomColor.SelectedColor = this.ResultBorder.BottomSide.Color.ToWpfColor();

            var bottom = this.ResultBorder.BottomSide.Size;
            if (bottom == 1d) this.menuItemBottomSize1.IsChecked = true;
            else if (bottom == 2d) this.menuItemBottomSize2.IsChecked = true;
            else if (bottom == 3d) this.menuItemBottomSize3.IsChecked = true;
            else if (bottom == 4d) this.menuItemBottomSize4.IsChecked = true;
            else if (bottom == 5d) this.menuItemBottomSize5.IsChecked = true;
            #endregion

            #region Shadow
            // The shadow controls read currentBorder rather than ResultBorder. The values agree,
            // because the else branch above copied them and the other branch made both the same
            // object.
            this.toggleButtonDropShadow_A.IsChecked = this.currentBorder.DropShadow;

            // The int cast truncates toward zero, and any result outside 1–5 falls back to 1. For
            // example, a ShadowSize of 3.7 gives 3 and index 2, while 0 or 8 gives 1 and index 0.
            // The index is the size minus one, the inverse of ComboBoxShadowSize_SelectionChanged.
            int shadowSize = (int)this.currentBorder.ShadowSize;
            if (shadowSize < 1 || shadowSize > 5)
                shadowSize = 1;
            this.comboBoxShadowSize_A.SelectedIndex = shadowSize - 1;

            // StiBrush.ToColor reduces the shadow brush to one color. That color is then copied
            // channel by channel, alpha included, into a WPF color for the picker.
            var color = StiBrush.ToColor(this.currentBorder.ShadowBrush);
            this.colorPickerShadowColor_A.SelectedColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
            #endregion

			// Redraws the preview once ResultBorder and all the controls are set.
			this.UpdateSample();
		}

        /// <summary>
        /// Shows a pen-style image on the left button turned a quarter turn, unlike the top and
        /// bottom buttons, which show the image as it is.
        /// </summary>
        private void SetButtonLeftImage(StiScaleImage scaleImage)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // The image bytes are decoded from a memory stream over the StreamBuffer of the scale
            // image.
            bitmap.StreamSource = new MemoryStream(scaleImage.StreamBuffer);
            // OnLoad reads the whole stream during EndInit, so the finished bitmap does not keep
            // reading from the stream.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            // Freezing makes the bitmap read-only, so WPF can use it without change tracking and
            // from any thread.
            bitmap.Freeze();

            // RotateTransform(90) turns the bitmap a quarter turn clockwise, which swaps its pixel
            // width and height.
            var transFormedBitmap = new TransformedBitmap(bitmap, new RotateTransform(90));
            transFormedBitmap.Freeze();

            // Width and Height are swapped to fit the rotated bitmap. An image reported as 32 wide
            // and 8 high becomes an element 8 wide and 32 high, and Stretch.Fill scales the bitmap
            // to exactly that box.
            this.buttonLeft.Content = new Image()
            {
                Height = scaleImage.Width,
                Width = scaleImage.Height,
                Source = transFormedBitmap,
                Stretch = Stretch.Fill
            };
        }

		/// <summary>
		/// The top button uses the image unrotated, through ToImage.
		/// </summary>
		private void SetButtonTopImage(StiScaleImage scaleImage)
		{
            this.buttonTop.Content = scaleImage.ToImage();
		}

        /// <summary>
        /// Same decoding, quarter-turn rotation and swapped size as SetButtonLeftImage, applied to
        /// the right button.
        /// </summary>
        private void SetButtonRightImage(StiScaleImage scaleImage)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new MemoryStream(scaleImage.StreamBuffer);
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            bitmap.Freeze();

            var transFormedBitmap = new TransformedBitmap(bitmap, new RotateTransform(90));
            transFormedBitmap.Freeze();

            this.buttonRight.Content = new Image()
            {
                Height = scaleImage.Width,
                Width = scaleImage.Height,
                Source = transFormedBitmap,
                Stretch = Stretch.Fill
            };
        }

		/// <summary>
		/// Like the top button, the bottom button uses the image unrotated.
		/// </summary>
		private void SetButtonBottomImage(StiScaleImage scaleImage)
		{
            this.buttonBottom.Content = scaleImage.ToImage();
		}		

		/// <summary>
		/// Copies each side of ResultBorder to its preview line: the color becomes the stroke
		/// brush, the size becomes the stroke thickness, and the style becomes a dash pattern from
		/// StiPenStyleHelper. Only the four sides are drawn; the shadow values are not used here.
		/// Init and every handler end with this call, so ResultBorder must already be set when it
		/// runs.
		/// </summary>
		private void UpdateSample()
		{
            this.lineLeft.Stroke = this.ResultBorder.LeftSide.Color.ToWpfBrush();
            this.lineLeft.StrokeThickness = this.ResultBorder.LeftSide.Size;
            this.lineLeft.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.ResultBorder.LeftSide.Style);

            this.lineTop.Stroke = this.ResultBorder.TopSide.Color.ToWpfBrush();
            this.lineTop.StrokeThickness = this.ResultBorder.TopSide.Size;
            this.lineTop.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.ResultBorder.TopSide.Style);

            this.lineRight.Stroke = this.ResultBorder.RightSide.Color.ToWpfBrush();
            this.lineRight.StrokeThickness = this.ResultBorder.RightSide.Size;
            this.lineRight.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.ResultBorder.RightSide.Style);

            this.lineBottom.Stroke = this.ResultBorder.BottomSide.Color.ToWpfBrush();
            this.lineBottom.StrokeThickness = this.ResultBorder.BottomSide.Size;
            this.lineBottom.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(this.ResultBorder.BottomSide.Style);
		}
		#endregion

        #region Handlers
        /// <summary>
        /// Shared Click handler for the seven left pen-style items. It updates the left button
        /// image and the left style in ResultBorder.
        /// </summary>
        private void MenuItemLeftSide_Click(object sender, RoutedEventArgs e)
        {
            // Clearing all seven items before checking the sender makes the group act like radio
            // buttons, leaving just the clicked style checked.
            this.menuItemLeftSolid.IsChecked = false;
            this.menuItemLeftDash.IsChecked = false;
            this.menuItemLeftDashDot.IsChecked = false;
            this.menuItemLeftDashDotDot.IsChecked = false;
            this.menuItemLeftDot.IsChecked = false;
            this.menuItemLeftDouble.IsChecked = false;
            this.menuItemLeftNone.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            // The sender is compared by reference with each item. A sender that matches none is
            // still checked above but changes neither the image nor the style.
            if (sender == this.menuItemLeftSolid) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Solid());
                this.ResultBorder.LeftSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemLeftDash) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dash());
                this.ResultBorder.LeftSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemLeftDashDot) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDot());
                this.ResultBorder.LeftSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemLeftDashDotDot) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                this.ResultBorder.LeftSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemLeftDot) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dot());
                this.ResultBorder.LeftSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemLeftDouble) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Double());
                this.ResultBorder.LeftSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemLeftNone) 
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.None());
                this.ResultBorder.LeftSide.Style = StiPenStyle.None;
            }

            // Redraws the preview with the new left style.
            this.UpdateSample();
        }

        /// <summary>
        /// Fires whenever the left color picker changes, including the change Init makes; the
        /// lockChanged test filters that one out.
        /// </summary>
        private void MenuItemLeftColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            // Closes the left submenu, so the menu collapses once a color is picked.
            this.menuLeft.IsSubmenuOpen = false;
            // The WPF color is converted back to a GDI color for the border model, the reverse of
            // the ToWpfColor call in Init.
            this.ResultBorder.LeftSide.Color = this.menuItemLeftColor.SelectedColor.ToGdiColor();
            this.UpdateSample();
        }

        /// <summary>
        /// Shared Click handler for the five left thickness items. It clears all five, checks the
        /// sender, and maps item n to size n; for example, menuItemLeftSize3 sets size 3, which
        /// UpdateSample draws as StrokeThickness 3.
        /// </summary>
        private void MenuItemLeftSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemLeftSize1.IsChecked = false;
            this.menuItemLeftSize2.IsChecked = false;
            this.menuItemLeftSize3.IsChecked = false;
            this.menuItemLeftSize4.IsChecked = false;
            this.menuItemLeftSize5.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            // These five whole values are the same ones Init tests when it restores the thickness
            // check from a loaded border.
            if (sender == this.menuItemLeftSize1) this.ResultBorder.LeftSide.Size = 1d;
            else if (sender == this.menuItemLeftSize2) this.ResultBorder.LeftSide.Size = 2d;
            else if (sender == this.menuItemLeftSize3) this.ResultBorder.LeftSide.Size = 3d;
            else if (sender == this.menuItemLeftSize4) this.ResultBorder.LeftSide.Size = 4d;
            else if (sender == this.menuItemLeftSize5) this.ResultBorder.LeftSide.Size = 5d;

            this.UpdateSample();
        }

        /// <summary>
        /// Top-side counterpart of MenuItemLeftSide_Click, using the unrotated top-button image.
        /// </summary>
        private void MenuItemTopSide_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemTopSolid.IsChecked = false;
            this.menuItemTopDash.IsChecked = false;
            this.menuItemTopDashDot.IsChecked = false;
            this.menuItemTopDashDotDot.IsChecked = false;
            this.menuItemTopDot.IsChecked = false;
            this.menuItemTopDouble.IsChecked = false;
            this.menuItemTopNone.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemTopSolid) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Solid());
                this.ResultBorder.TopSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemTopDash) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dash());
                this.ResultBorder.TopSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemTopDashDot) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDot());
                this.ResultBorder.TopSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemTopDashDotDot) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                this.ResultBorder.TopSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemTopDot) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dot());
                this.ResultBorder.TopSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemTopDouble) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Double());
                this.ResultBorder.TopSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemTopNone) 
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.None());
                this.ResultBorder.TopSide.Style = StiPenStyle.None;
            }

            this.UpdateSample();
        }

        /// <summary>
        /// Top-side counterpart of the left color handler; it closes menuTop after a pick.
        /// </summary>
        private void MenuItemTopColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuTop.IsSubmenuOpen = false;
            this.ResultBorder.TopSide.Color = this.menuItemTopColor.SelectedColor.ToGdiColor();
            this.UpdateSample();
        }

        /// <summary>
        /// Top thickness items map item n to size n, as on the left.
        /// </summary>
        private void MenuItemTopSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemTopSize1.IsChecked = false;
            this.menuItemTopSize2.IsChecked = false;
            this.menuItemTopSize3.IsChecked = false;
            this.menuItemTopSize4.IsChecked = false;
            this.menuItemTopSize5.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemTopSize1) this.ResultBorder.TopSide.Size = 1d;
            else if (sender == this.menuItemTopSize2) this.ResultBorder.TopSide.Size = 2d;
            else if (sender == this.menuItemTopSize3) this.ResultBorder.TopSide.Size = 3d;
            else if (sender == this.menuItemTopSize4) this.ResultBorder.TopSide.Size = 4d;
            else if (sender == this.menuItemTopSize5) this.ResultBorder.TopSide.Size = 5d;

            this.UpdateSample();
        }

        /// <summary>
        /// Right-side counterpart of MenuItemLeftSide_Click; its image is rotated like the left
        /// one.
        /// </summary>
        private void MenuItemRightSide_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemRightSolid.IsChecked = false;
            this.menuItemRightDash.IsChecked = false;
            this.menuItemRightDashDot.IsChecked = false;
            this.menuItemRightDashDotDot.IsChecked = false;
            this.menuItemRightDot.IsChecked = false;
            this.menuItemRightDouble.IsChecked = false;
            this.menuItemRightNone.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemRightSolid) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Solid());
                this.ResultBorder.RightSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemRightDash) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dash());
                this.ResultBorder.RightSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemRightDashDot) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDot());
                this.ResultBorder.RightSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemRightDashDotDot) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                this.ResultBorder.RightSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemRightDot) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dot());
                this.ResultBorder.RightSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemRightDouble) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Double());
                this.ResultBorder.RightSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemRightNone) 
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.None());
                this.ResultBorder.RightSide.Style = StiPenStyle.None;
            }

            this.UpdateSample();
        }

        /// <summary>
        /// Right-side counterpart of the left color handler; it closes menuRight after a pick.
        /// </summary>
        private void MenuItemRightColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuRight.IsSubmenuOpen = false;
            this.ResultBorder.RightSide.Color = this.menuItemRightColor.SelectedColor.ToGdiColor();
            this.UpdateSample();
        }

        /// <summary>
        /// Right thickness items map item n to size n, as on the left.
        /// </summary>
        private void MenuItemRightSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemRightSize1.IsChecked = false;
            this.menuItemRightSize2.IsChecked = false;
            this.menuItemRightSize3.IsChecked = false;
            this.menuItemRightSize4.IsChecked = false;
            this.menuItemRightSize5.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemRightSize1) this.ResultBorder.RightSide.Size = 1d;
            else if (sender == this.menuItemRightSize2) this.ResultBorder.RightSide.Size = 2d;
            else if (sender == this.menuItemRightSize3) this.ResultBorder.RightSide.Size = 3d;
            else if (sender == this.menuItemRightSize4) this.ResultBorder.RightSide.Size = 4d;
            else if (sender == this.menuItemRightSize5) this.ResultBorder.RightSide.Size = 5d;

            this.UpdateSample();
        }

        /// <summary>
        /// Bottom-side counterpart of MenuItemLeftSide_Click, using the unrotated image like the
        /// top side.
        /// </summary>
        private void MenuItemBottomSide_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemBottomSolid.IsChecked = false;
            this.menuItemBottomDash.IsChecked = false;
            this.menuItemBottomDashDot.IsChecked = false;
            this.menuItemBottomDashDotDot.IsChecked = false;
            this.menuItemBottomDot.IsChecked = false;
            this.menuItemBottomDouble.IsChecked = false;
            this.menuItemBottomNone.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemBottomSolid) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Solid());
                this.ResultBorder.BottomSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemBottomDash) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dash());
                this.ResultBorder.BottomSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemBottomDashDot) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDot());
                this.ResultBorder.BottomSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemBottomDashDotDot) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                this.ResultBorder.BottomSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemBottomDot) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dot());
                this.ResultBorder.BottomSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemBottomDouble) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Double());
                this.ResultBorder.BottomSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemBottomNone) 
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.None());
                this.ResultBorder.BottomSide.Style = StiPenStyle.None;
            }

            this.UpdateSample();
        }

        /// <summary>
        /// Bottom-side counterpart of the left color handler; it closes menuBottom after a pick.
        /// </summary>
        private void MenuItemBottomColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuBottom.IsSubmenuOpen = false;
            this.ResultBorder.BottomSide.Color = this.menuItemBottomColor.SelectedColor.ToGdiColor();
            this.UpdateSample();
        }

        /// <summary>
        /// Bottom thickness items map item n to size n, as on the left.
        /// </summary>
        private void MenuItemBottomSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemBottomSize1.IsChecked = false;
            this.menuItemBottomSize2.IsChecked = false;
            this.menuItemBottomSize3.IsChecked = false;
            this.menuItemBottomSize4.IsChecked = false;
            this.menuItemBottomSize5.IsChecked = false;

            (sender as StiMenuItem).IsChecked = true;

            if (sender == this.menuItemBottomSize1) this.ResultBorder.BottomSide.Size = 1d;
            else if (sender == this.menuItemBottomSize2) this.ResultBorder.BottomSide.Size = 2d;
            else if (sender == this.menuItemBottomSize3) this.ResultBorder.BottomSide.Size = 3d;
            else if (sender == this.menuItemBottomSize4) this.ResultBorder.BottomSide.Size = 4d;
            else if (sender == this.menuItemBottomSize5) this.ResultBorder.BottomSide.Size = 5d;

            this.UpdateSample();
        }

        /// <summary>
        /// Copies the shadow toggle state into ResultBorder.DropShadow. The preview does not show
        /// the shadow, so UpdateSample only repeats the side drawing.
        /// </summary>
        private void ToggleButtonDropShadow_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            // IsChecked is a nullable bool, and GetValueOrDefault turns its indeterminate null
            // state into false.
            this.ResultBorder.DropShadow = this.toggleButtonDropShadow_A.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        private void ComboBoxShadowSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lockChanged) return;

            // Maps the combo box index back to a size, the inverse of Init: index 0 gives
            // ShadowSize 1, and index 4 gives 5.
            this.ResultBorder.ShadowSize = this.comboBoxShadowSize_A.SelectedIndex + 1;
            this.UpdateSample();
        }

        private void ColorPickerShadowColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            // The picked color replaces the shadow brush with a new StiSolidBrush, whatever brush
            // type was there before. ToNetColor converts the WPF color for the model.
            this.ResultBorder.ShadowBrush = new StiSolidBrush(this.colorPickerShadowColor_A.SelectedColor.ToNetColor());
            this.UpdateSample();
        }
        #endregion

        /// <summary>
        /// Builds the editor but does not call Init, so ResultBorder stays null until CurrentBorder
        /// is assigned.
        /// </summary>
        public StiAdvancedBorderControl()
        {
            // Must run first, because Localize and DoScaling set properties on named elements that
            // InitializeComponent creates from the XAML.
            this.InitializeComponent();
            this.Localize();
            this.DoScaling();
        }
    }
    #endregion
}
