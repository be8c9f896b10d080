/*
 * Lets the user pick a square region of an image held as bytes and turns it into a 100×100 PNG
 * avatar. The constructor decodes the buffer, scales the view so its shorter side is 400 units,
 * and makes the crop ellipse that size. Dragging, the slider and the wheel move or zoom the image
 * under the ellipse through translateTransform, kept within ±moveXOffset/±moveYOffset. OK maps the
 * ellipse back to source pixels, crops, scales, encodes into ResultBuffer and closes with
 * DialogResult true.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Profile
{
	public partial class StiEditAvatarWindow : StiWindow
	{
		/// <summary>
		/// Crop circle diameter in unzoomed view units; set once in the constructor and used by
		/// every offset and crop calculation.
		/// </summary>
		private double ellipseSize;

		/// <summary>
		/// Largest allowed absolute X translation, half the slack between the zoomed image width
		/// and the ellipse; recomputed on each zoom change.
		/// </summary>
		private double moveXOffset;

		private double moveYOffset;

		private Point? lastMovePoint;

		private byte[] buffer;

		public StiEditAvatarWindow(byte[] buffer)
		{
			InitializeComponent();
			Localize();
			this.buffer = buffer;
			try
			{
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.StreamSource = new MemoryStream(buffer);
				bitmapImage.EndInit();
				image.Source = bitmapImage;
				// Scale that makes the shorter side 400: an 800×600 image gives 400/600, a
				// 533.3×400 view, a 400 ellipse, moveXOffset 66.7 and moveYOffset 0.
				double num = 400.0 / ((double)Math.Min(bitmapImage.PixelWidth, bitmapImage.PixelHeight));
				int num2 = Math.Min(bitmapImage.PixelWidth, bitmapImage.PixelHeight);
				int num3 = Math.Min(bitmapImage.PixelWidth, bitmapImage.PixelHeight);
				double num4 = ((double)bitmapImage.PixelWidth * num) / ((double)bitmapImage.PixelHeight * num);
				panelView.Width = (double)bitmapImage.PixelWidth * num;
				panelView.Height = (double)bitmapImage.PixelHeight * num;
				ellipseSize = (int)Math.Min(panelView.Width, panelView.Height);
				ellipseArea.Width = ellipseSize;
				ellipseArea.Height = ellipseSize;
				moveXOffset = (panelView.Width - ellipseSize) / 2.0;
				moveYOffset = (panelView.Height - ellipseSize) / 2.0;
			}
			catch
			{
				// If decoding or sizing throws, OK is disabled so the crop in ButtonOk_Click
				// cannot run on an unusable image source.
				buttonOk.IsEnabled = false;
			}
			Loaded += This_Loaded;
			KeyDown += This_KeyDown;
		}

		public byte[] ResultBuffer { get; private set; }

		private void Localize()
		{
			Title = Loc.GetCleaned("Cloud", "LabelPicture");
			labelDragToReposition.Text = "Drag to Reposition";
			buttonOk.Content = Loc.GetCleaned("Buttons", "Ok");
			buttonCancel.Content = Loc.GetCleaned("Buttons", "Cancel");
		}

		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			Loaded -= This_Loaded;
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			Close();
		}

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			double value = sliderZoom.Value;
			BitmapImage bitmapImage = (BitmapImage)image.Source;
			double num = panelView.Width * value;
			double num2 = panelView.Height * value;
			// Ellipse rectangle in zoomed view coordinates: centered, then shifted against the
			// translation. At zoom 1 with no drag, the 800×600 example gives (66.7, 0, 400, 400).
			Rect rect = new Rect((num - ellipseSize) / 2.0 - translateTransform.X, (num2 - ellipseSize) / 2.0 - translateTransform.Y, ellipseSize, ellipseSize);
			double num3 = rect.X / num;
			double num4 = rect.Y / num2;
			double num5 = rect.Width / num;
			// Continuing the example, 66.7/533.3 = 0.125 and 400/533.3 = 0.75, so the pixel
			// rectangle is (100, 0, 600, 600); one size is used for both sides to keep it square.
			int num6 = (int)((double)bitmapImage.PixelWidth * num5);
			Int32Rect rectangle = new Int32Rect((int)((double)bitmapImage.PixelWidth * num3), (int)((double)bitmapImage.PixelHeight * num4), num6, num6);
			CroppedBitmap source = new CroppedBitmap(bitmapImage, rectangle);
			// Scales the crop to 100×100 pixels, e.g. by 100/600 in the example.
			TransformedBitmap transformedBitmap = new TransformedBitmap(source, new ScaleTransform(100.0 / rectangle.Width, 100.0 / rectangle.Height));
			using (MemoryStream memoryStream = new MemoryStream())
			{
				PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
				pngBitmapEncoder.Frames.Add(BitmapFrame.Create(transformedBitmap));
				pngBitmapEncoder.Save(memoryStream);
				memoryStream.Flush();
				ResultBuffer = memoryStream.ToArray();
			}
			base.DialogResult = new bool?(true);
		}

		private void SliderZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			double value = sliderZoom.Value;
			moveXOffset = (panelView.Width * value - ellipseSize) / 2.0;
			moveYOffset = (panelView.Height * value - ellipseSize) / 2.0;
			// Zooming out shrinks the allowed range, so an existing translation is pulled back
			// inside it and the ellipse stays over the image.
			if (translateTransform.X > moveXOffset)
			{
				translateTransform.X = moveXOffset;
			}
			else if (translateTransform.X < -moveXOffset)
			{
				translateTransform.X = -moveXOffset;
			}
			if (translateTransform.Y > moveYOffset)
			{
				translateTransform.Y = moveYOffset;
				return;
			}
			if (translateTransform.Y < -moveYOffset)
			{
				translateTransform.Y = -moveYOffset;
			}
		}

		private void Image_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				e.Handled = true;
				Point position = e.GetPosition(panelRoot);
				// The first move of a drag only records an anchor; later moves apply the
				// difference from the previous point.
				if (lastMovePoint == null)
				{
					lastMovePoint = new Point?(position);
					return;
				}
				double num = translateTransform.X + position.X - lastMovePoint.Value.X;
				double num2 = translateTransform.Y + position.Y - lastMovePoint.Value.Y;
				lastMovePoint = new Point?(position);
				// Clamps the new translation so the ellipse never leaves the image.
				if (num > moveXOffset)
				{
					num = moveXOffset;
				}
				if (num < -moveXOffset)
				{
					num = -moveXOffset;
				}
				if (num2 > moveYOffset)
				{
					num2 = moveYOffset;
				}
				if (num2 < -moveYOffset)
				{
					num2 = -moveYOffset;
				}
				translateTransform.X = num;
				translateTransform.Y = num2;
			}
		}

		private void Image_MouseClick(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
			// Clearing the anchor makes the next drag start fresh instead of jumping by the
			// distance moved while released.
			lastMovePoint = null;
			panelDragInfo.Visibility = Visibility.Collapsed;
		}

		private void Image_MouseLeave(object sender, MouseEventArgs e)
		{
			e.Handled = true;
			lastMovePoint = null;
			panelDragInfo.Visibility = Visibility.Collapsed;
		}

		private void Image_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Integer division: a 120 wheel notch adds 1 to the zoom, and deltas under 100 in
			// magnitude add nothing.
			sliderZoom.Value += (double)(e.Delta / 100);
		}
	}
}
