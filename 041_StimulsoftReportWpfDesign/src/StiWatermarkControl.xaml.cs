/*
 * Shows a small live preview of a watermark: a text block and an image placed over a canvas of
 * light-gray grid lines. Callers push settings through properties that are mostly write-only. Text
 * appearance is applied to the elements at once. The stretch, tiling and behind flags are stored
 * and then RefreshImage reapplies tiling, then stretch, then stacking order, in that sequence. The
 * stacking step waits until both TextBehind and ImageBehind have been assigned at least once, so
 * the XAML order stays in place until then.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiWatermarkControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiWatermarkControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Kept so Text can be read back and so WatermarkEnable can tell whether there is any text
        /// to show.
        /// </summary>
        private string textValue = null;
        /// <summary>
        /// Null means TextBehind has never been set; RefreshLayout leaves the element order alone
        /// while this or imageBehind is null.
        /// </summary>
        private bool? textBehind = null;

        /// <summary>
        /// Only read back by the Image getter and checked for null when deciding visibility; the
        /// brush picture comes from DoScaling, not from this value.
        /// </summary>
        private System.Drawing.Image imageValue = null;
        /// <summary>
        /// Null and false act the same in RefreshStretch, since only an explicit true selects the
        /// filled, larger layout.
        /// </summary>
        private bool? imageStretch = null;
        private bool? imageTiling = null;
        private bool? imageBehind = null;
        #endregion

        #region Properties
        /// <summary>
        /// An empty or null value hides the text block, so the preview never shows an empty label.
        /// </summary>
        public string Text
        {
            get
            {
                return this.textValue;
            }
            set
            {
                this.textValue = value;
                this.textWatermark.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible; ;
            }
        }

        /// <summary>
        /// Write-only; WPF RotateTransform turns clockwise for positive angles, so 360 - value
        /// makes a value of 45 become 315, a 45-degree turn the other way.
        /// </summary>
        public double TextAngle
        {
            set
            {
                RotateTransform rotateTransform1 = new RotateTransform(360 - value);
                this.textWatermark.RenderTransform = rotateTransform1;
            }
        }

        public System.Windows.Media.Brush TextBrush
        {
            set
            {
                this.textWatermark.Foreground = value;
            }
        }

        /// <summary>
        /// Stores the flag and rebuilds the whole image state, because the stacking order in
        /// RefreshLayout depends on both behind flags.
        /// </summary>
        public bool TextBehind
        {
            set
            {
                this.textBehind = value;
                this.RefreshImage();
            }
        }

        /// <summary>
        /// Assigning null collapses the image element; any non-null value makes it visible,
        /// whatever the brush currently shows.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return this.imageValue;
            }
            set
            {
                this.imageValue = value;
                this.image.Visibility = value == null ? Visibility.Collapsed : Visibility.Visible;
                this.RefreshImage();
            }
        }

        /// <summary>
        /// Maps the value onto opacity by way of a rounded percent: 255 gives 255 / 2.55 = 100, so
        /// opacity 0; 128 gives 50.196, rounded to 50, so opacity 0.5; 0 gives fully opaque.
        /// </summary>
        public double ImageTransparent
        {
            set
            {
                this.image.Opacity = 1 - Math.Round(value / 2.55f, 0) / 100;
            }
        }

        /// <summary>
        /// Matches the incoming text against the localized names of the nine ContentAlignment
        /// values, so the caller must pass the display text in the current UI language; a string
        /// that matches none leaves the current alignment unchanged.
        /// </summary>
        public string ImageAlignment
        {
            set
            {
                if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Center;
                    this.image.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Left;
                    this.image.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Right;
                    this.image.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Center;
                    this.image.VerticalAlignment = VerticalAlignment.Center;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Left;
                    this.image.VerticalAlignment = VerticalAlignment.Center;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Right;
                    this.image.VerticalAlignment = VerticalAlignment.Center;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Center;
                    this.image.VerticalAlignment = VerticalAlignment.Top;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Left;
                    this.image.VerticalAlignment = VerticalAlignment.Top;
                }
                else if (value == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
                {
                    this.image.HorizontalAlignment = HorizontalAlignment.Right;
                    this.image.VerticalAlignment = VerticalAlignment.Top;
                }
            }
        }

        public bool ImageStretch
        {
            set
            {
                this.imageStretch = value;
                this.RefreshImage();
            }
        }

        public bool ImageTiling
        {
            set
            {
                this.imageTiling = value;
                this.RefreshImage();
            }
        }

        public bool ImageBehind
        {
            set
            {
                this.imageBehind = value;
                this.RefreshImage();
            }
        }

        /// <summary>
        /// Shows each part only when it is enabled and also has content: the image needs a non-null
        /// Image and the text needs a non-empty Text.
        /// </summary>
        public bool WatermarkEnable
        {
            set
            {
                this.image.Visibility = value && this.Image != null ? Visibility.Visible : Visibility.Collapsed;
                this.textWatermark.Visibility = value && !string.IsNullOrEmpty(this.Text) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// The grid must be drawn after InitializeComponent, because canvasTemplate exists only
        /// once the XAML has been loaded.
        /// </summary>
        public StiWatermarkControl()
        {
            this.InitializeComponent();

            this.DrawGridTamplate();
            this.DoScaling();
        }

        #region Methods
        /// <summary>
        /// Loads the brush picture once from the toolbox image in the control image library and
        /// converts it to a WPF BitmapImage.
        /// </summary>
        private void DoScaling()
        {
            this.imageBrush.ImageSource = StiControlsWpfImages.Toolbox.Image().ToBitmapImage();
        }

        /// <summary>
        /// Tiling is applied before stretch because RefreshStretch also reads imageTiling; layout
        /// comes last so that the element order is settled after sizing.
        /// </summary>
        private void RefreshImage()
        {
            this.RefreshTitling();
            this.RefreshStretch();

            this.RefreshLayout();
        }

        /// <summary>
        /// With tiling, the relative 0.25 viewport repeats the picture in a 4 by 4 pattern over the
        /// element; without it, one copy fills the whole 0 to 1 box.
        /// </summary>
        private void RefreshTitling()
        {
            if (this.imageTiling == true)
            {
                this.imageBrush.TileMode = TileMode.Tile;
                this.imageBrush.Viewport = new Rect(0, 0, 0.25, 0.25);
            }
            else
            {
                this.imageBrush.TileMode = TileMode.None;
                this.imageBrush.Viewport = new Rect(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// Either stretch or tiling makes the brush fill a 148 by 208 element; otherwise the
        /// picture keeps its natural size inside a 75 by 65 element.
        /// </summary>
        private void RefreshStretch()
        {
            if ((this.imageStretch == true) || (this.imageTiling == true))
            {
                this.imageBrush.Stretch = Stretch.Fill;
                this.image.Width = 148;
                this.image.Height = 208;
            }
            else
            {
                this.imageBrush.Stretch = Stretch.None;
                this.image.Width = 75;
                this.image.Height = 65;
            }
        }

        /// <summary>
        /// Rebuilds the z-order of gridTemplate, where children added later draw on top: items
        /// marked behind go first, then the grid canvas, then items in front. For example,
        /// imageBehind true and textBehind false gives image, canvas, text.
        /// </summary>
        private void RefreshLayout()
        {
            // Skips the reordering until both behind flags have been set, so a single setter call
            // never leaves an element removed and not re-added.
            if (this.imageBehind != null && this.textBehind != null && this.image != null && this.canvasTemplate != null && this.textWatermark != null)
            {
                // All three elements are removed first so that each Add below puts it at a known
                // position and none is added twice.
                this.gridTemplate.Children.Remove(this.image);
                this.gridTemplate.Children.Remove(this.canvasTemplate);
                this.gridTemplate.Children.Remove(this.textWatermark);

                if (this.imageBehind == true)
                {
                    this.gridTemplate.Children.Add(this.image);
                }

                if (this.textBehind == true)
                {
                    this.gridTemplate.Children.Add(this.textWatermark);
                }

                this.gridTemplate.Children.Add(this.canvasTemplate);

                if (this.imageBehind != true)
                {
                    this.gridTemplate.Children.Add(this.image);
                }

                if (this.textBehind != true)
                {
                    this.gridTemplate.Children.Add(this.textWatermark);
                }
            }
        }

        /// <summary>
        /// Draws a lattice of 10-unit cells from 10 to 140 across and 10 to 200 down, using
        /// aliased, pixel-snapped 1-unit lines so they stay sharp.
        /// </summary>
        private void DrawGridTamplate()
        {
            // Indexes 1 to 14 give vertical lines at X = 10, 20, ..., 140, each running from Y =
            // 10 to Y = 200.
            for (int index = 1; index < 15; index++)
            {
                var line = new Line();
                line.Stroke = System.Windows.Media.Brushes.LightGray;

                line.X1 = 10 * index;
                line.X2 = 10 * index;
                line.Y1 = 10;
                line.Y2 = 200;

                line.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
                line.StrokeThickness = 1;
                line.SnapsToDevicePixels = true;

                this.canvasTemplate.Children.Add(line);
            }

            // Indexes 1 to 20 give horizontal lines at Y = 10, 20, ..., 200, each running from X =
            // 10 to X = 140.
            for (int index = 1; index < 21; index++)
            {
                var line = new Line();
                line.Stroke = System.Windows.Media.Brushes.LightGray;
                
                line.X1 = 10;
                line.X2 = 140;
                line.Y1 = 10 * index;
                line.Y2 = 10 * index;
                
                line.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
                line.StrokeThickness = 1;
                line.SnapsToDevicePixels = true;

                this.canvasTemplate.Children.Add(line);
            }
        }
        #endregion
    }
}
