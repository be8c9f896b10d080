/*
 * Renders a preview of a page watermark: a fixed grid drawn on a canvas stands for the page, with
 * a sample image and a text block layered over or under it. Most setters push values straight onto
 * the text block or image. Tiling, stretch and the two behind flags are stored, and each one
 * triggers RefreshImage, which reapplies tiling, stretch and layer order in that sequence. The
 * behind flags are nullable, so layering is skipped until both have been set once. The picture
 * shown is always the toolbox icon; the Image property only decides whether it is visible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiWatermarkControl.xaml
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiWatermarkControl : UserControl
	{
		#region Methods
		private void RefreshImage()
		{
			RefreshTitling();
			RefreshStretch();
			RefreshLayout();
		}

		private void RefreshTitling()
		{
			// A null flag counts as off. With tiling on, the default relative viewport of 0.25 by
			// 0.25 repeats the icon 4 times across and 4 times down.
			if (imageTiling == true)
			{
				imageBrush.TileMode = TileMode.Tile;
				imageBrush.Viewport = new Rect(0, 0, 0.25, 0.25);
			}
			else
			{
				imageBrush.TileMode = TileMode.None;
				imageBrush.Viewport = new Rect(0, 0, 1, 1);
			}
		}

		private void RefreshStretch()
		{
			// Tiling also forces Fill at the full 148 by 208 size, so tiles cover the whole
			// preview. Otherwise the icon is shown unscaled in a 75 by 65 box.
			if (imageStretch == true || imageTiling == true)
			{
				imageBrush.Stretch = Stretch.Fill;
				image.Width = 148;
				image.Height = 208;
			}
			else
			{
				imageBrush.Stretch = Stretch.None;
				image.Width = 75;
				image.Height = 65;
			}
		}

		private void RefreshLayout()
		{
			// Runs only once both behind flags have been set, since layering needs each of them as
			// true or false.
			if (imageBehind != null && textBehind != null && image != null && canvasTemplate != null && textWatermark != null)
			{
				// Removes the three layers and re-adds them, because a later child draws on top.
				// For example, imageBehind true and textBehind false gives image, canvas, text, so
				// the image sits under the grid and the text sits over it.
				gridTemplate.Children.Remove(image);
				gridTemplate.Children.Remove(canvasTemplate);
				gridTemplate.Children.Remove(textWatermark);

				if (imageBehind == true)
				{
					gridTemplate.Children.Add(image);
				}
				if (textBehind == true)
				{
					gridTemplate.Children.Add(textWatermark);
				}

				gridTemplate.Children.Add(canvasTemplate);

				if (imageBehind == false)
				{
					gridTemplate.Children.Add(image);
				}
				if (textBehind == false)
				{
					gridTemplate.Children.Add(textWatermark);
				}
			}
		}

		private void DrawGridTemplate()
		{
			var blackBrushText = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));

			// Draws 14 vertical lines at x = 10 to 140 spanning y = 10 to 200, and then 20
			// horizontal lines at y = 10 to 200 spanning x = 10 to 140.
			for (int index = 1; index < 15; index++)
			{
				var verticalGridLine = new Line
				{
					X1 = 10 * index,
					X2 = 10 * index,
					Y1 = 10,
					Y2 = 200,
					Stroke = blackBrushText,
					StrokeThickness = StiWpfV3Helper.SeparatorLine
				};

				// Aliased edges keep the thin grid lines sharp instead of blurred across pixels.
				verticalGridLine.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
				this.canvasTemplate.Children.Add(verticalGridLine);
			}

			for (int index = 1; index < 21; index++)
			{
				var horicontalGridLine = new Line
				{
					X1 = 10,
					X2 = 140,
					Y1 = 10 * index,
					Y2 = 10 * index,
					Stroke = blackBrushText,
					StrokeThickness = StiWpfV3Helper.SeparatorLine
				};

				horicontalGridLine.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
				this.canvasTemplate.Children.Add(horicontalGridLine);
			}
		}
		#endregion

		#region Properties.Set

		private string textValue;
		public string Text
		{
			get
			{
				return textValue;
			}
			set
			{
				this.textValue = value;
				this.textWatermark.Text = value;
				// Null or empty text hides the text block.
				this.textWatermark.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
			}
		}

		/// <summary>
		/// Copies only the style flags, with bold shown as SemiBold; the font's size and family are
		/// ignored. A fresh decoration collection drops any earlier underline or strikeout.
		/// </summary>
		public System.Drawing.Font Font
		{
			set
			{
				this.textWatermark.FontWeight = value.Bold ? FontWeights.SemiBold : FontWeights.Normal;
				this.textWatermark.FontStyle = value.Italic ? FontStyles.Italic : FontStyles.Normal;
				this.textWatermark.TextDecorations = new TextDecorationCollection();
				if (value.Underline)
					this.textWatermark.TextDecorations.Add(TextDecorations.Underline);
				if (value.Strikeout)
					this.textWatermark.TextDecorations.Add(TextDecorations.Strikethrough);
			}
		}

		public double TextAngle
		{
			set
			{
				// Inverts the angle for WPF's clockwise rotation: an angle of 45 becomes 315.
				var transform = new RotateTransform(360 - value);
				this.textWatermark.RenderTransform = transform;
			}
		}

		public Brush TextBrush
		{
			set
			{
				this.textWatermark.Foreground = value;
			}
		}

		private bool? textBehind;
		public bool TextBehind
		{
			set
			{
				this.textBehind = value;
				RefreshImage();
			}
		}

		private System.Drawing.Image imageValue;
		public System.Drawing.Image Image
		{
			get
			{
				return imageValue;
			}
			set
			{
				imageValue = value;
				// Shows or hides the image for null or not-null; the bitmap itself comes from the
				// constructor, not from this value.
				this.image.Visibility = value != null ? Visibility.Visible : Visibility.Collapsed;
				RefreshImage();
			}
		}

		public double ImageTransparent
		{
			set
			{
				// Maps a 0 to 255 transparency to opacity via a rounded percent: 128 / 2.55 =
				// 50.2, which rounds to 50 and gives opacity 0.5. A value of 255 gives opacity 0.
				this.image.Opacity = 1 - System.Math.Round((value / 2.55f), 0) / 100;
			}
		}

		public string ImageAlignment
		{
			set
			{
				// Compares against localized enum captions, so callers pass display text; an
				// unmatched value leaves the alignment unchanged.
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

		private bool? imageStretch;
		public bool ImageStretch
		{
			set
			{
				this.imageStretch = value;
				RefreshImage();
			}
		}

		private bool? imageTiling;
		public bool ImageTiling
		{
			set
			{
				this.imageTiling = value;
				RefreshImage();
			}
		}

		private bool? imageBehind;
		public bool ImageBehind
		{
			set
			{
				this.imageBehind = value;
				RefreshImage();
			}
		}

		public bool WatermarkEnable
		{
			set
			{
				// Enabling shows each layer only if it has content; disabling hides both.
				this.image.Visibility = value && (Image != null) ? Visibility.Visible : Visibility.Collapsed;
				this.textWatermark.Visibility = value && !string.IsNullOrEmpty(Text) ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		#endregion

		#region Constructors
		public StiWatermarkControl()
		{
			InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			// The image stays hidden until a non-null Image is assigned.
			this.image.Visibility = Visibility.Collapsed;
			DrawGridTemplate();
            
            // The preview brush always uses the small toolbox icon.
            this.imageBrush.ImageSource = StiControlsWpfImages.Toolbox.Image(StiImageSize.Small).ToBitmapImage();
        }
		#endregion
	}
}
