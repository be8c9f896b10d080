/*
 * Edits a report border one side at a time. The user control takes a border through CurrentBorder,
 * turns it into a four-sided StiAdvancedBorder held in ResultBorder, and lets menus change each
 * side's pen style, color and width, plus the drop shadow settings. Setting CurrentBorder runs
 * Init, which fills the menus, button images, color pickers and shadow controls from ResultBorder
 * while the lockChanged flag keeps the color and shadow handlers from writing back. After that,
 * each click or color change writes straight into ResultBorder and calls UpdateSample, which
 * redraws four preview lines from the side values. The constructor only builds, localizes and
 * decorates the controls, so ResultBorder stays null until CurrentBorder is first assigned.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;
using System.Windows.Shapes;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Editors
{
    [DesignTimeVisible(false)]
    public partial class StiAdvancedBorderControl : UserControl
    {
        /// <summary>
        /// True only while the CurrentBorder setter runs Init. The side color handlers and the
        /// three shadow handlers return early while it is set, so filling the controls from the
        /// border does not feed their values back into ResultBorder. The style and width Click
        /// handlers do not read it.
        /// </summary>
        bool lockChanged = false;

        /// <summary>
        /// The border last passed in through CurrentBorder. Init reads it to build ResultBorder,
        /// and reads its shadow fields directly for the shadow controls.
        /// </summary>
        StiBorder currentBorder;

        /// <summary>
        /// Reading returns the reference that was last assigned, not ResultBorder, so callers that
        /// want the edited result must read ResultBorder instead.
        /// </summary>
        public StiBorder CurrentBorder
        {
            get
            {
                return this.currentBorder;
            }
            set
            {
                this.currentBorder = value;
                // Set before Init and cleared after it, so control changes made by Init are
                // ignored by the guarded handlers while later user edits are applied.
                this.lockChanged = true;
                this.Init();
                this.lockChanged = false;
            }
        }

        /// <summary>
        /// The border being edited and the value callers read back. When CurrentBorder is already a
        /// StiAdvancedBorder, this is that same object, so every edit changes the caller's border
        /// in place. Otherwise it is a new object built from the plain border's values. It is null
        /// until CurrentBorder is first set.
        /// </summary>
        public StiAdvancedBorder ResultBorder { get; private set; }

        /// <summary>
        /// Fills group headers, menu headers and label texts from the localization tables under the
        /// PropertyMain and PropertyEnum categories. Each pen style name is given to the matching
        /// item in all four side menus through a chained assignment, so every side's menu shows the
        /// same seven names.
        /// </summary>
        public void Localize()
        {
            this.groupBoxSides.Header = StiLocalization.Get("PropertyMain", "Sides");
            this.groupShadow_A.Header = StiLocalization.Get("PropertyMain", "Shadow");

            this.menuItemLeftSolid.Header = this.menuItemRightSolid.Header = this.menuItemTopSolid.Header = this.menuItemBottomSolid.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
            this.menuItemLeftDash.Header = this.menuItemRightDash.Header = this.menuItemTopDash.Header = this.menuItemBottomDash.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.menuItemLeftDashDot.Header = this.menuItemRightDashDot.Header = this.menuItemTopDashDot.Header = this.menuItemBottomDashDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.menuItemLeftDashDotDot.Header = this.menuItemRightDashDotDot.Header = this.menuItemTopDashDotDot.Header = this.menuItemBottomDashDotDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.menuItemLeftDot.Header = this.menuItemRightDot.Header = this.menuItemTopDot.Header = this.menuItemBottomDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.menuItemLeftDouble.Header = this.menuItemRightDouble.Header = this.menuItemTopDouble.Header = this.menuItemBottomDouble.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.menuItemLeftNone.Header = this.menuItemRightNone.Header = this.menuItemTopNone.Header = this.menuItemBottomNone.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");

            // The four color items show the same localized text, with each one assigned
            // separately.
            this.menuItemLeftColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemTopColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemRightColor.Header = StiLocalization.Get("PropertyMain", "Color");
            this.menuItemBottomColor.Header = StiLocalization.Get("PropertyMain", "Color");

            // Replace strips every colon from the localized text, so a string such as "Color:" is
            // shown as "Color" next to its control.
            this.labelDropShadow_A.Text = StiLocalization.Get("PropertyMain", "DropShadow").Replace(":", "");
            this.labelShadowSize_A.Text = StiLocalization.Get("PropertyMain", "ShadowSize").Replace(":", "");
            this.labelShadowColor_A.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }

        /// <summary>
        /// Gives each style item in the four side menus its icon, using the same seven style images
        /// that Init and the click handlers put on the side buttons, so a menu icon matches the
        /// picture its item produces. It then recolors the width items.
        /// </summary>
        void DoScaling()
        {
            this.menuItemLeftSolid.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.menuItemLeftDash.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.menuItemLeftDashDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.menuItemLeftDashDotDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.menuItemLeftDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.menuItemLeftDouble.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Double());
            this.menuItemLeftNone.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.None());

            this.menuItemTopSolid.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.menuItemTopDash.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.menuItemTopDashDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.menuItemTopDashDotDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.menuItemTopDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.menuItemTopDouble.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Double());
            this.menuItemTopNone.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.None());

            this.menuItemRightSolid.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.menuItemRightDash.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.menuItemRightDashDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.menuItemRightDashDotDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.menuItemRightDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.menuItemRightDouble.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Double());
            this.menuItemRightNone.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.None());

            this.menuItemBottomSolid.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.menuItemBottomDash.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.menuItemBottomDashDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.menuItemBottomDashDotDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.menuItemBottomDot.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.menuItemBottomDouble.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Double());
            this.menuItemBottomNone.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.None());

            // Holds the twenty width items, five per side in the order Left, Top, Right, Bottom.
            // Each item's Icon must be a Shapes.Rectangle, because the cast below throws
            // InvalidCastException for any other icon.
            var menuItems = new[] { this.menuItemLeftSize1, this.menuItemLeftSize2, this.menuItemLeftSize3, this.menuItemLeftSize4, this.menuItemLeftSize5,
                this.menuItemTopSize1, this.menuItemTopSize2, this.menuItemTopSize3, this.menuItemTopSize4, this.menuItemTopSize5,
                this.menuItemRightSize1, this.menuItemRightSize2, this.menuItemRightSize3, this.menuItemRightSize4, this.menuItemRightSize5,
                this.menuItemBottomSize1, this.menuItemBottomSize2, this.menuItemBottomSize3, this.menuItemBottomSize4, this.menuItemBottomSize5
            };
            // One theme brush is assigned to all twenty rectangles, so every width sample takes
            // the label foreground color of the Office23 skin.
            var fill = StiThemeSkinV3.Office23LabelForeground;
            foreach (var item in menuItems)
            {
                var image = (System.Windows.Shapes.Rectangle)item.Icon;
                image.Fill = fill;
            }        
        }

        /// <summary>
        /// Builds ResultBorder from currentBorder and then brings the controls into line with it,
        /// side by side in the order Left, Top, Right, Bottom, followed by the shadow controls and
        /// the preview. It is called only from the CurrentBorder setter, which holds lockChanged
        /// for its whole run.
        /// </summary>
        private void Init()
        {
            #region Set current values
            // A StiAdvancedBorder is edited in place through this reference. Any other StiBorder
            // yields null here and is converted below.
            ResultBorder = this.currentBorder as StiAdvancedBorder;

            // A plain border has one color, size and style for the whole frame, so the copy
            // repeats each value on all four sides. For example, a solid border of size 2 becomes
            // four sides that are each solid and 2 wide, in the same color and with the same
            // shadow settings. currentBorder must not be null, because these reads would then
            // throw NullReferenceException.
            if (ResultBorder == null)
            {
                ResultBorder = new StiAdvancedBorder();

                ResultBorder.LeftSide.Color = this.currentBorder.Color;
                ResultBorder.TopSide.Color = this.currentBorder.Color;
                ResultBorder.RightSide.Color = this.currentBorder.Color;
                ResultBorder.BottomSide.Color = this.currentBorder.Color;

                ResultBorder.LeftSide.Size = this.currentBorder.Size;
                ResultBorder.TopSide.Size = this.currentBorder.Size;
                ResultBorder.RightSide.Size = this.currentBorder.Size;
                ResultBorder.BottomSide.Size = this.currentBorder.Size;

                ResultBorder.LeftSide.Style = this.currentBorder.Style;
                ResultBorder.TopSide.Style = this.currentBorder.Style;
                ResultBorder.RightSide.Style = this.currentBorder.Style;
                ResultBorder.BottomSide.Style = this.currentBorder.Style;

                // The shadow fields are copied as well, so ResultBorder carries the whole border
                // and the shadow handlers can edit it like the sides.
                ResultBorder.DropShadow = this.currentBorder.DropShadow;
                ResultBorder.ShadowSize = this.currentBorder.ShadowSize;
                ResultBorder.ShadowBrush = this.currentBorder.ShadowBrush;
            }
            #endregion

            // Checks the matching left style item and puts that style's picture on the left
            // button, which SetButtonLeftImage rotates. A style outside these seven cases checks
            // no item and leaves the button content as it was.
            switch (ResultBorder.LeftSide.Style)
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

            // If setting SelectedColor raises the left color handler, that handler returns at once
            // because lockChanged is set. The menu then stays open and the side color is not
            // rewritten.
            this.menuItemLeftColor.SelectedColor = ResultBorder.LeftSide.Color.ToWpfColor();

            // Sizes are compared exactly against the five widths the size items can set. A width
            // such as 0, 1.5 or 6 checks no item, but UpdateSample still draws it at its real
            // thickness.
            switch (ResultBorder.LeftSide.Size)
            {
                case 1d:
                    this.menuItemLeftSize1.IsChecked = true;
                    break;

                case 2d:
                    this.menuItemLeftSize2.IsChecked = true;
                    break;

                case 3d:
                    this.menuItemLeftSize3.IsChecked = true;
                    break;

                case 4d:
                    this.menuItemLeftSize4.IsChecked = true;
                    break;

                case 5d:
                    this.menuItemLeftSize5.IsChecked = true;
                    break;
            }

            // Same mapping as for the left side, but SetButtonTopImage shows the picture unrotated
            // because the top edge is horizontal.
            switch (ResultBorder.TopSide.Style)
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

            // Converts the top side's color to a WPF color for the top picker, with the same
            // lockChanged protection as the left side.
            this.menuItemTopColor.SelectedColor = ResultBorder.TopSide.Color.ToWpfColor();

            // Exact match against widths 1 to 5, as for the left side. Any other width leaves
            // every top size item as it was.
            switch (ResultBorder.TopSide.Size)
            {
                case 1d:
                    this.menuItemTopSize1.IsChecked = true;
                    break;

                case 2d:
                    this.menuItemTopSize2.IsChecked = true;
                    break;

                case 3d:
                    this.menuItemTopSize3.IsChecked = true;
                    break;

                case 4d:
                    this.menuItemTopSize4.IsChecked = true;
                    break;

                case 5d:
                    this.menuItemTopSize5.IsChecked = true;
                    break;
            }

            // Right side mapping. Like the left, its picture is rotated by SetButtonRightImage so
            // the style sample stands upright.
            switch (ResultBorder.RightSide.Style)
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

            // Loads the right side's color into its picker while the handler is still locked out.
            this.menuItemRightColor.SelectedColor = ResultBorder.RightSide.Color.ToWpfColor();

            // Checks the right width item only for an exact size of 1 to 5.
            switch (ResultBorder.RightSide.Size)
            {
                case 1d:
                    this.menuItemRightSize1.IsChecked = true;
                    break;

                case 2d:
                    this.menuItemRightSize2.IsChecked = true;
                    break;

                case 3d:
                    this.menuItemRightSize3.IsChecked = true;
                    break;

                case 4d:
                    this.menuItemRightSize4.IsChecked = true;
                    break;

                case 5d:
                    this.menuItemRightSize5.IsChecked = true;
                    break;
            }

            // Bottom side mapping. Like the top, it uses the unrotated picture.
            switch (ResultBorder.BottomSide.Style)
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

            // Loads the bottom side's color into its picker while the handler is still locked out.
            this.menuItemBottomColor.SelectedColor = ResultBorder.BottomSide.Color.ToWpfColor();

            // Checks the bottom width item only for an exact size of 1 to 5.
            switch (ResultBorder.BottomSide.Size)
            {
                case 1d:
                    this.menuItemBottomSize1.IsChecked = true;
                    break;

                case 2d:
                    this.menuItemBottomSize2.IsChecked = true;
                    break;

                case 3d:
                    this.menuItemBottomSize3.IsChecked = true;
                    break;

                case 4d:
                    this.menuItemBottomSize4.IsChecked = true;
                    break;

                case 5d:
                    this.menuItemBottomSize5.IsChecked = true;
                    break;
            }

            // The shadow controls read currentBorder, not ResultBorder. The values agree either
            // way, because ResultBorder is either that same object or a copy whose shadow fields
            // were taken from it.
            this.toggleButtonDropShadow_A.IsChecked = currentBorder.DropShadow;
            // The cast truncates toward zero, and any result outside 1 to 5 falls back to 1, so
            // the index always lands in 0 to 4. For example, ShadowSize 3.7 gives 3 and index 2,
            // while 0 or 8 gives 1 and index 0. The combo box is thus expected to list sizes 1 to
            // 5 in order, which matches the +1 in ComboBoxShadowSize_SelectionChanged.
            var borderSize = (int)currentBorder.ShadowSize;
            if (borderSize < 1 || borderSize > 5) borderSize = 1;
            this.comboBoxShadowSize_A.SelectedIndex = borderSize - 1;
            // StiBrush.ToColor reduces the shadow brush to a single System.Drawing color. Its A,
            // R, G and B bytes are then copied into a WPF color for the picker.
            var color = StiBrush.ToColor(currentBorder.ShadowBrush);
            this.colorPickerShadowColor_A.SelectedColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

            // Runs last, so the preview reflects ResultBorder after all four sides are settled.
            UpdateSample();
        }

        /// <summary>
        /// Decodes the style picture from its byte buffer and shows it turned a quarter turn, so a
        /// horizontal line sample reads as a vertical edge on the left button.
        /// </summary>
        private void SetButtonLeftImage(StiScaleImage scaleImage)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new System.IO.MemoryStream(scaleImage.StreamBuffer);
            // With OnLoad, the whole stream is decoded during EndInit, so the bitmap no longer
            // reads from the MemoryStream afterwards. Freeze then makes it unmodifiable before it
            // becomes the source of the rotated bitmap.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();

            var tb = new TransformedBitmap(image, new RotateTransform(90));
            tb.Freeze();
            // The 90 degree rotation swaps the picture's axes, so the Image takes the scale
            // image's width as its height and its height as its width, and Stretch.Fill fills that
            // swapped box. For example, a sample 30 wide and 10 tall is shown 10 wide and 30 tall.
            this.buttonLeft.Content = new Image()
            {
                Height = scaleImage.Width,
                Width = scaleImage.Height,
                Source = tb,
                Stretch = Stretch.Fill
            };
        }

        /// <summary>
        /// The top edge is horizontal, so the style picture is used as it is through ToImage,
        /// without decoding or rotation.
        /// </summary>
        private void SetButtonTopImage(StiScaleImage scaleImage)
        {
            this.buttonTop.Content = StiControlsWpfImages.ToImage(scaleImage);
        }

        /// <summary>
        /// Uses the same decode, freeze and rotate steps as SetButtonLeftImage, so both vertical
        /// sides show the same upright picture at the same swapped size.
        /// </summary>
        private void SetButtonRightImage(StiScaleImage scaleImage)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new System.IO.MemoryStream(scaleImage.StreamBuffer);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();

            var tb = new TransformedBitmap(image, new RotateTransform(90));
            tb.Freeze();
            this.buttonRight.Content = new Image()
            {
                Height = scaleImage.Width,
                Width = scaleImage.Height,
                Source = tb,
                Stretch = Stretch.Fill
            };
        }

        /// <summary>
        /// Like the top button, the bottom button shows the picture unrotated.
        /// </summary>
        private void SetButtonBottomImage(StiScaleImage scaleImage)
        {
            this.buttonBottom.Content = StiControlsWpfImages.ToImage(scaleImage);
        }

        /// <summary>
        /// Redraws the four preview lines from ResultBorder's side values. Each side's color
        /// becomes the stroke brush, its size becomes StrokeThickness directly, and its pen style
        /// becomes a dash array from StiPenStyleHelper. The shadow settings are not read here, so
        /// shadow edits leave the preview lines unchanged.
        /// </summary>
        private void UpdateSample()
        {
            this.lineLeft.Stroke = ResultBorder.LeftSide.Color.ToWpfBrush();
            this.lineLeft.StrokeThickness = ResultBorder.LeftSide.Size;
            this.lineLeft.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(ResultBorder.LeftSide.Style);

            this.lineTop.Stroke = ResultBorder.TopSide.Color.ToWpfBrush();
            this.lineTop.StrokeThickness = ResultBorder.TopSide.Size;
            this.lineTop.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(ResultBorder.TopSide.Style);

            this.lineRight.Stroke = ResultBorder.RightSide.Color.ToWpfBrush();
            this.lineRight.StrokeThickness = ResultBorder.RightSide.Size;
            this.lineRight.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(ResultBorder.RightSide.Style);

            this.lineBottom.Stroke = ResultBorder.BottomSide.Color.ToWpfBrush();
            this.lineBottom.StrokeThickness = ResultBorder.BottomSide.Size;
            this.lineBottom.StrokeDashArray = StiPenStyleHelper.GetStrokeDashArray(ResultBorder.BottomSide.Style);
        }

        #region Left Side
        /// <summary>
        /// Shared Click handler for the seven left style items. It clears every check and then
        /// checks the sender alone, so the menu acts like a radio group, and it matches the sender
        /// by reference to set both the button picture and the side style. The sender must be a
        /// StiMenuItem or the cast throws.
        /// </summary>
        private void MenuItemLeftSide_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemLeftSolid.IsChecked = false;
            this.menuItemLeftDash.IsChecked = false;
            this.menuItemLeftDashDot.IsChecked = false;
            this.menuItemLeftDashDotDot.IsChecked = false;
            this.menuItemLeftDot.IsChecked = false;
            this.menuItemLeftDouble.IsChecked = false;
            this.menuItemLeftNone.IsChecked = false;
            ((StiMenuItem)sender).IsChecked = true;

            // Each branch updates the picture and ResultBorder together, so the button keeps
            // showing the style that will be saved. A sender outside these seven leaves both
            // unchanged but still reaches the redraw.
            if (sender == this.menuItemLeftSolid)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Solid());
                ResultBorder.LeftSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemLeftDash)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dash());
                ResultBorder.LeftSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemLeftDashDot)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDot());
                ResultBorder.LeftSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemLeftDashDotDot)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                ResultBorder.LeftSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemLeftDot)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Dot());
                ResultBorder.LeftSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemLeftDouble)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.Double());
                ResultBorder.LeftSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemLeftNone)
            {
                SetButtonLeftImage(StiDesignerWpfImages.BorderStyle.None());
                ResultBorder.LeftSide.Style = StiPenStyle.None;
            }

            // Redraws after the model change, so the left preview line picks up the new dash
            // pattern.
            UpdateSample();
        }

        /// <summary>
        /// Handles a new color from the left color item. The lockChanged check drops changes made
        /// while Init fills the picker. Closing menuLeft hides the side menu once a color is
        /// picked, and ToGdiColor converts the WPF color into the color type the side stores.
        /// </summary>
        private void MenuItemLeftColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuLeft.IsSubmenuOpen = false;
            ResultBorder.LeftSide.Color = this.menuItemLeftColor.SelectedColor.ToGdiColor();
            UpdateSample();
        }

        /// <summary>
        /// Uses the same radio pattern as the style items for widths 1 to 5. For example,
        /// menuItemLeftSize3 sets LeftSide.Size to 3, which UpdateSample draws as a stroke 3 units
        /// thick. The sender must be a StiMenuItem or the cast throws.
        /// </summary>
        private void MenuItemLeftSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemLeftSize1.IsChecked = false;
            this.menuItemLeftSize2.IsChecked = false;
            this.menuItemLeftSize3.IsChecked = false;
            this.menuItemLeftSize4.IsChecked = false;
            this.menuItemLeftSize5.IsChecked = false;
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemLeftSize1)
            {
                ResultBorder.LeftSide.Size = 1;
            }
            else if (sender == this.menuItemLeftSize2)
            {
                ResultBorder.LeftSide.Size = 2;
            }
            else if (sender == this.menuItemLeftSize3)
            {
                ResultBorder.LeftSide.Size = 3;
            }
            else if (sender == this.menuItemLeftSize4)
            {
                ResultBorder.LeftSide.Size = 4;
            }
            else if (sender == this.menuItemLeftSize5)
            {
                ResultBorder.LeftSide.Size = 5;
            }

            UpdateSample();
        }
        #endregion

        #region Top Side
        /// <summary>
        /// Top side version of the style handler: it clears the seven top items, checks the sender,
        /// and sets the unrotated top picture and TopSide.Style to match.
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
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemTopSolid)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Solid());
                ResultBorder.TopSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemTopDash)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dash());
                ResultBorder.TopSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemTopDashDot)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDot());
                ResultBorder.TopSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemTopDashDotDot)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                ResultBorder.TopSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemTopDot)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Dot());
                ResultBorder.TopSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemTopDouble)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.Double());
                ResultBorder.TopSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemTopNone)
            {
                SetButtonTopImage(StiDesignerWpfImages.BorderStyle.None());
                ResultBorder.TopSide.Style = StiPenStyle.None;
            }

            UpdateSample();
        }

        /// <summary>
        /// Top color handler. It is ignored under lockChanged, closes menuTop, and stores the
        /// picked color on TopSide after converting it with ToGdiColor.
        /// </summary>
        private void MenuItemTopColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuTop.IsSubmenuOpen = false;
            ResultBorder.TopSide.Color = this.menuItemTopColor.SelectedColor.ToGdiColor();
            UpdateSample();
        }

        /// <summary>
        /// Sets TopSide.Size from the clicked item, 1 for menuItemTopSize1 up to 5 for
        /// menuItemTopSize5, leaving only that item checked.
        /// </summary>
        private void MenuItemTopSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemTopSize1.IsChecked = false;
            this.menuItemTopSize2.IsChecked = false;
            this.menuItemTopSize3.IsChecked = false;
            this.menuItemTopSize4.IsChecked = false;
            this.menuItemTopSize5.IsChecked = false;
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemTopSize1)
            {
                ResultBorder.TopSide.Size = 1;
            }
            else if (sender == this.menuItemTopSize2)
            {
                ResultBorder.TopSide.Size = 2;
            }
            else if (sender == this.menuItemTopSize3)
            {
                ResultBorder.TopSide.Size = 3;
            }
            else if (sender == this.menuItemTopSize4)
            {
                ResultBorder.TopSide.Size = 4;
            }
            else if (sender == this.menuItemTopSize5)
            {
                ResultBorder.TopSide.Size = 5;
            }

            UpdateSample();
        }
        #endregion

        #region Right Side
        /// <summary>
        /// Right side version of the style handler. Each branch passes the picture to
        /// SetButtonRightImage, which rotates it for the vertical edge.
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
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemRightSolid)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Solid());
                ResultBorder.RightSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemRightDash)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dash());
                ResultBorder.RightSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemRightDashDot)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDot());
                ResultBorder.RightSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemRightDashDotDot)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                ResultBorder.RightSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemRightDot)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Dot());
                ResultBorder.RightSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemRightDouble)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.Double());
                ResultBorder.RightSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemRightNone)
            {
                SetButtonRightImage(StiDesignerWpfImages.BorderStyle.None());
                ResultBorder.RightSide.Style = StiPenStyle.None;
            }

            UpdateSample();
        }

        /// <summary>
        /// Right color handler. It is ignored under lockChanged, closes menuRight, and writes the
        /// converted color to RightSide.
        /// </summary>
        private void MenuItemRightColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuRight.IsSubmenuOpen = false;
            ResultBorder.RightSide.Color = this.menuItemRightColor.SelectedColor.ToGdiColor();
            UpdateSample();
        }

        /// <summary>
        /// Sets RightSide.Size from the clicked item, 1 through 5, with a single item left checked.
        /// </summary>
        private void MenuItemRightSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemRightSize1.IsChecked = false;
            this.menuItemRightSize2.IsChecked = false;
            this.menuItemRightSize3.IsChecked = false;
            this.menuItemRightSize4.IsChecked = false;
            this.menuItemRightSize5.IsChecked = false;
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemRightSize1)
            {
                ResultBorder.RightSide.Size = 1;
            }
            else if (sender == this.menuItemRightSize2)
            {
                ResultBorder.RightSide.Size = 2;
            }
            else if (sender == this.menuItemRightSize3)
            {
                ResultBorder.RightSide.Size = 3;
            }
            else if (sender == this.menuItemRightSize4)
            {
                ResultBorder.RightSide.Size = 4;
            }
            else if (sender == this.menuItemRightSize5)
            {
                ResultBorder.RightSide.Size = 5;
            }

            UpdateSample();
        }
        #endregion

        #region Bottom Side
        /// <summary>
        /// Bottom side version of the style handler, using the unrotated picture like the top side.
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
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemBottomSolid)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Solid());
                ResultBorder.BottomSide.Style = StiPenStyle.Solid;
            }
            else if (sender == this.menuItemBottomDash)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dash());
                ResultBorder.BottomSide.Style = StiPenStyle.Dash;
            }
            else if (sender == this.menuItemBottomDashDot)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDot());
                ResultBorder.BottomSide.Style = StiPenStyle.DashDot;
            }
            else if (sender == this.menuItemBottomDashDotDot)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
                ResultBorder.BottomSide.Style = StiPenStyle.DashDotDot;
            }
            else if (sender == this.menuItemBottomDot)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Dot());
                ResultBorder.BottomSide.Style = StiPenStyle.Dot;
            }
            else if (sender == this.menuItemBottomDouble)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.Double());
                ResultBorder.BottomSide.Style = StiPenStyle.Double;
            }
            else if (sender == this.menuItemBottomNone)
            {
                SetButtonBottomImage(StiDesignerWpfImages.BorderStyle.None());
                ResultBorder.BottomSide.Style = StiPenStyle.None;
            }

            UpdateSample();
        }

        /// <summary>
        /// Bottom color handler. It is ignored under lockChanged, closes menuBottom, and writes the
        /// converted color to BottomSide.
        /// </summary>
        private void MenuItemBottomColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;

            this.menuBottom.IsSubmenuOpen = false;
            ResultBorder.BottomSide.Color = this.menuItemBottomColor.SelectedColor.ToGdiColor();
            UpdateSample();
        }

        /// <summary>
        /// Sets BottomSide.Size from the clicked item, 1 through 5, with a single item left
        /// checked.
        /// </summary>
        private void MenuItemBottomSize_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemBottomSize1.IsChecked = false;
            this.menuItemBottomSize2.IsChecked = false;
            this.menuItemBottomSize3.IsChecked = false;
            this.menuItemBottomSize4.IsChecked = false;
            this.menuItemBottomSize5.IsChecked = false;
            ((StiMenuItem)sender).IsChecked = true;

            if (sender == this.menuItemBottomSize1)
            {
                ResultBorder.BottomSide.Size = 1;
            }
            else if (sender == this.menuItemBottomSize2)
            {
                ResultBorder.BottomSide.Size = 2;
            }
            else if (sender == this.menuItemBottomSize3)
            {
                ResultBorder.BottomSide.Size = 3;
            }
            else if (sender == this.menuItemBottomSize4)
            {
                ResultBorder.BottomSide.Size = 4;
            }
            else if (sender == this.menuItemBottomSize5)
            {
                ResultBorder.BottomSide.Size = 5;
            }

            UpdateSample();
        }
        #endregion

        #region Shadow props
        /// <summary>
        /// IsChecked is a nullable bool, and GetValueOrDefault turns the indeterminate null state
        /// into false, so DropShadow is always stored as true or false.
        /// </summary>
        private void ToggleButtonDropShadow_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;
            ResultBorder.DropShadow = this.toggleButtonDropShadow_A.IsChecked.GetValueOrDefault();
            UpdateSample();
        }

        /// <summary>
        /// The index maps to a size by adding one: index 0 gives 1, and index 4 gives 5. When
        /// nothing is selected, SelectedIndex is -1, which stores 0.
        /// </summary>
        private void ComboBoxShadowSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.lockChanged) return;
            ResultBorder.ShadowSize = this.comboBoxShadowSize_A.SelectedIndex + 1;
            UpdateSample();
        }

        /// <summary>
        /// Builds a new StiSolidBrush from the picked color, via ToNetColor, on each change. This
        /// replaces the brush reference Init copied from the original border instead of changing
        /// that brush.
        /// </summary>
        private void ColorPickerShadowColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockChanged) return;
            ResultBorder.ShadowBrush = new StiSolidBrush(this.colorPickerShadowColor_A.SelectedColor.ToNetColor());
            UpdateSample();
        }
        #endregion
        /// <summary>
        /// InitializeComponent must run first, because it creates the named elements that Localize
        /// and DoScaling fill. No border is loaded here, so CurrentBorder must be assigned before
        /// the menus are used, since the handlers write into ResultBorder.
        /// </summary>
        public StiAdvancedBorderControl()
        {
            InitializeComponent();
            this.Localize();
            this.DoScaling();
        }
    }
}
