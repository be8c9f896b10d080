/*
 * Draws StiRichText components under WPF in three ways: Measure finds the height of the text,
 * GetImage rasterizes it to a GDI+ image, and Paint draws it onto a WPF DrawingContext. When
 * StiOptions.Engine.UseNewRtfEngine is set, RTF is drawn by StiRtfHelper or StiRtfWpfHelper.
 * Otherwise a WPF RichTextBox is filled, laid out by hand and rendered or used as a VisualBrush.
 * Each RichTextBox path hooks SetZero to the document's PagePadding before layout and unhooks it
 * afterwards, so the text starts at the control's edge.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Render.Rtf;
using DrawingPixelFormat = System.Drawing.Imaging.PixelFormat;
using Stimulsoft.Report.Wpf.Helpers;
using Image = System.Drawing.Image;
using Color = System.Drawing.Color;
using Size = System.Windows.Size;

namespace Stimulsoft.Report.Painters
{
	public class StiRichTextWpfPainter : StiComponentWpfPainter
	{
		/// <summary>
		/// Expects a StiRichText. Horizontal margins are taken from the given width, which is
		/// clamped at 0; for example 200 with margins 10 and 10 gives 180. The returned width is
		/// that reduced width, and the height is the laid-out content height plus the top and
		/// bottom margins.
		/// </summary>
		public override SizeD Measure(double width, StiComponent comp)
		{
			var richText = comp as StiRichText;
			width = Math.Max(width - richText.Margins.Left - richText.Margins.Right, 0);
			var richTextBox = new RichTextBox { Width = width };
			Wpf.StiRtfHelper.SetRtf(richTextBox, richText.RtfText);
			richTextBox.InvalidateMeasure();
			// An unbounded height lets DesiredSize.Height report the full height of the content
			// instead of a clipped height.
			richTextBox.Measure(new Size(width, double.PositiveInfinity));
			return new SizeD(width, richTextBox.DesiredSize.Height + richText.Margins.Top + richText.Margins.Bottom);
		}

		/// <summary>
		/// Returns null when the paint rectangle has no area. Otherwise it returns a new image of
		/// the text area, whose pixel size is the text size rounded up and multiplied by zoom.
		/// </summary>
		public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{
			var richText = component as StiRichText;

			RectangleD rect1 = richText.GetPaintRectangle(true, false);
			RectangleD rect2 = richText.ConvertTextMargins(rect1, false);

			var rect = new Rect(rect1.X, rect1.Y, rect1.Width, rect1.Height);
			var rectText = new Rect(rect2.X, rect2.Y, Math.Max(rect2.Width, 0), Math.Max(rect2.Height, 0));

			if (rect1.Width <= 0 || rect1.Height <= 0) return null;

			Color backgroundColor = richText.BackColor;
			#region New RTF Engine
			// A transparent back color is replaced before rasterizing. Pdf and Image exports get
			// white with alpha 1, and other formats get opaque white.
			if (backgroundColor.A == 0)
			{
				if (format == StiExportFormat.Pdf || format == StiExportFormat.Image)
					backgroundColor = Color.FromArgb(1, 255, 255, 255);
				else				
					backgroundColor = Color.White;				
			}

			// Round followed by an increment rounds up to whole pixels. For example 10.3 rounds to
			// 10, which is below 10.3, so the result is 11; 10.5 rounds to 10 and is raised to 11;
			// 10.0 stays 10.
			int widthBitmap = (int)Math.Round(rectText.Width, 0);
			if (widthBitmap < rectText.Width)
				widthBitmap++;

			int heightBitmap = (int)Math.Round(rectText.Height, 0);
			if (heightBitmap < rectText.Height)
				heightBitmap++;

			if (StiOptions.Engine.UseNewRtfEngine)
			{
				using (StiRichTextBox richTextBox = new StiRichTextBox(false))
				{
					// The bitmap is sized in device pixels, so an 11 by 5 text area at zoom 2
					// gives 22 by 10. The caller owns the returned bitmap, which outlives the
					// disposed StiRichTextBox.
					var bmp = new Bitmap((int)(widthBitmap * zoom), (int)(heightBitmap * zoom), DrawingPixelFormat.Format32bppArgb);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(backgroundColor);

						var rtfText = richText.GetPreparedText(richTextBox);
						// The text is drawn at the bitmap origin in unzoomed units, and
						// StiRtfHelper.Draw scales it by zoom.
						var rectD = new RectangleD(0, 0, rectText.Width, rectText.Height);
						var r = rectD.ToRectangleF();
						StiRtfHelper.Draw(rtfText, r, g, zoom, richText.WordWrap);
					}
					return bmp;
				}
			}
			#endregion

			var control = new RichTextBox()
			{
				Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(backgroundColor)),
				BorderBrush = null,
				BorderThickness = new Thickness(0)
			};
			DependencyPropertyDescriptor pdPdScroll = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
			pdPdScroll.AddValueChanged(control.Document, SetZero);
			// A very large PageWidth keeps lines from breaking when WordWrap is off.
			if (!richText.WordWrap)
				control.Document.PageWidth = 1000000;

			if (richText.RightToLeft) control.FlowDirection = System.Windows.FlowDirection.RightToLeft;
			Wpf.StiRtfHelper.SetRtf(control, richText.RtfText);
			control.Width = rectText.Width;
			control.Height = rectText.Height;

			//need update view control;
			control.Measure(new Size(rectText.Width, rectText.Height));
			control.Arrange(new Rect(0, 0, rectText.Width, rectText.Height));
			#region New RTF Engine
			// A DPI of 96 times zoom maps the control's device-independent size onto widthBitmap
			// times zoom pixels. For example, zoom 2 gives 192 DPI.
			var render = new RenderTargetBitmap((int)(widthBitmap * zoom), (int)(heightBitmap * zoom), 96 * zoom, 96 * zoom, PixelFormats.Pbgra32);
			render.Render(control);
			pdPdScroll.RemoveValueChanged(control.Document, SetZero);

			var pngEncoder = new PngBitmapEncoder();
			pngEncoder.Frames.Add(BitmapFrame.Create(render));
			// Image.FromStream needs its stream to stay open for the life of the image, so this
			// MemoryStream is not disposed here.
			var memoryStreamNew = new MemoryStream();
			pngEncoder.Save(memoryStreamNew);
			// Save leaves the stream position at the end, so it must be rewound before the image
			// is read back.
			memoryStreamNew.Seek(0, SeekOrigin.Begin);
			return Image.FromStream(memoryStreamNew);
			#endregion
		}

		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			var richText = component as StiRichText;
			// On the pass that draws only topmost border sides, a component whose border is not
			// topmost draws nothing.
			if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !richText.Border.Topmost) return;

			if (!(e.Context is System.Windows.Media.DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			// Painting is raised only on the border-formatting pass, paired with Painted at the
			// end. A handler can set e.Cancel to skip all drawing.
			if (e.DrawBorderFormatting) richText.InvokePainting(richText, e);

			if (!e.Cancel && (richText.Enabled || richText.IsDesigning))
			{
				var dc = e.Context as System.Windows.Media.DrawingContext;

				RectangleD rect1 = richText.GetPaintRectangle(true, false);
				RectangleD rect2 = richText.ConvertTextMargins(rect1, false);

				// An empty rectangle skips drawing, but Cancel is still reset and Painted is still
				// raised.
				if (rect1.Width > 0 && rect1.Height > 0)
				{
					Rect rect = new Rect(rect1.X, rect1.Y, rect1.Width, rect1.Height);
					Rect rectText = new Rect(rect2.X, rect2.Y, Math.Max(rect2.Width, 0), Math.Max(rect2.Height, 0));

					#region draw background
					if (e.DrawBorderFormatting)
					{
						var clr = richText.BackColor.ToWpfColor();
						// In the designer a transparent background is shown as half-transparent
						// white (alpha 150).
						if (richText.BackColor == Color.Transparent && richText.IsDesigning)
							clr = System.Windows.Media.Color.FromArgb(150, 255, 255, 255);
						StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(clr), null, rect);
					}
					#endregion

					#region Paint Text

					bool enablePaintText = e.DrawBorderFormatting;
					if (enablePaintText)
					{
						// In the designer, a component bound to a data column or URL shows the RTF
						// from that source, or a gray label naming the source if nothing can be
						// rendered.
						if ((!string.IsNullOrEmpty(richText.DataColumn) || !string.IsNullOrEmpty(richText.DataUrl.Value)) && richText.IsDesigning)
						{
							#region draw image

							if (richText.Image == null)
							{
								richText.RenderMetafile();
							}

							// The URL takes priority over the data column for the label text.
							if (richText.Image == null)
							{
								string dataSourcesStr = null;

								var value = richText.DataUrl?.Value;
								if (!string.IsNullOrEmpty(value))
								{
									dataSourcesStr = StiHyperlinkProcessor.HyperlinkToString(value);
								}
								else if (!string.IsNullOrEmpty(richText.DataColumn))
								{
									dataSourcesStr = string.Format("{0} {1}", StiLocalization.Get("Report", "LabelDataColumn"), richText.DataColumn);
								}

								// The 10pt gray label is limited to the component rectangle by
								// MaxTextWidth and MaxTextHeight.
								var formattedText = new FormattedText(
										dataSourcesStr,
										CultureInfo.InvariantCulture,
										System.Windows.FlowDirection.LeftToRight,
										new Typeface("Segoe UI"),
										10,
										new SolidColorBrush(System.Windows.Media.Color.FromRgb(146, 146, 146)),
										StiScaleUI.Factor)
								{
									MaxTextWidth = rect.Width,
									MaxTextHeight = rect.Height
								};

								dc.DrawText(formattedText, rect.Location);
							}
							else
							{
								dc.PushClip(new RectangleGeometry(rect));
								var control = new RichTextBox()
								{
									Background = new SolidColorBrush(richText.BackColor.ColorToWpfColor()),
									BorderBrush = null
								};
								DependencyPropertyDescriptor pdPdScroll = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
								pdPdScroll.AddValueChanged(control.Document, SetZero);
								if (!richText.WordWrap)
									control.Document.PageWidth = 1000000;
								control.Width = rectText.Width;
								control.Height = rectText.Height;
								if (richText.RightToLeft) control.FlowDirection = System.Windows.FlowDirection.RightToLeft;
								var rtf = richText.GetRtfFromSource(richText.DataUrl?.Value, richText.DataColumn);
								Wpf.StiRtfHelper.SetRtf(control, rtf);
								control.Measure(new Size(rectText.Width, rectText.Height));
								control.Arrange(new Rect(0, 0, rectText.Width, rectText.Height));
								pdPdScroll.RemoveValueChanged(control.Document, SetZero);

								// A VisualBrush with Stretch.None draws the laid-out control at
								// its natural size inside rectText.
								StiWpfDrawing.DrawRectangle(dc, new VisualBrush(control) { Stretch = Stretch.None }, null, rectText);

								dc.Pop();
							}

							#endregion
						}
						else
						{
							PaintEvents(richText, dc, rect);
							PaintConditions(richText, dc, rect);

							#region Render RichText

							// Interactive drawing uses vector output or a VisualBrush. Printing
							// and exporting rasterize the text at four times its size.
							if (!component.IsPrinting && !component.IsExporting)
							{
								//render rich text
								dc.PushClip(new RectangleGeometry(rectText));

								#region New RTF Engine
								if (StiOptions.Engine.UseNewRtfEngine)
								{
									RectangleD textRect = richText.GetPaintRectangle(true, false);
									textRect = richText.ConvertTextMargins(textRect, false);

									// The size comes from the component's Width and Height
									// converted with ConvertToHInches, less the border size,
									// truncated and clamped to at least 1. For example, 250.7 less
									// a border of 1 becomes 249. Only the position of textRect is
									// kept from the margin rectangle.
									int width = (int)(richText.Report.Unit.ConvertToHInches(richText.Width) - richText.Border.Size);
									int height = (int)(richText.Report.Unit.ConvertToHInches(richText.Height) - richText.Border.Size);

									textRect.Width = (double)Math.Max(width, 1);
									textRect.Height = (double)Math.Max(height, 1);
									// The scale is StiOptions.Engine.RichTextScale relative to 96
									// DPI.
									float zoom = (float)(StiOptions.Engine.RichTextScale / 96.0f);
									StiRtfWpfHelper.Draw(richText.RtfText, textRect.ToRectangleF(), dc, zoom, richText.WordWrap);
								}
								else
								{
									var control = new RichTextBox()
									{
										Background = new SolidColorBrush(richText.BackColor.ColorToWpfColor()),
										BorderBrush = null
									};
									DependencyPropertyDescriptor pdPdScroll = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
									pdPdScroll.AddValueChanged(control.Document, SetZero);
									if (!richText.WordWrap) control.Document.PageWidth = 1000000;
									if (richText.RightToLeft) control.FlowDirection = System.Windows.FlowDirection.RightToLeft;
									Wpf.StiRtfHelper.SetRtf(control, richText.RtfText);

									control.Width = rectText.Width;
									control.Height = rectText.Height;
									control.Measure(new Size(rectText.Width, rectText.Height));
									control.Arrange(new Rect(0, 0, rectText.Width, rectText.Height));
									pdPdScroll.RemoveValueChanged(control.Document, SetZero);

									StiWpfDrawing.DrawRectangle(dc, new VisualBrush(control) { Stretch = Stretch.None }, null, rectText);
								}
								#endregion

								dc.Pop();
							}
							else
							{
								#region New RTF Engine
								if (StiOptions.Engine.UseNewRtfEngine)
								{
									var widthBitmap = (int)Math.Round(rectText.Width, 0);
									if (widthBitmap < rectText.Width) widthBitmap++;
									var heightBitmap = (int)Math.Round(rectText.Height, 0);
									if (heightBitmap < rectText.Height) heightBitmap++;

									#region Export Scale
									// A fixed factor of 4 means a 50.2 by 20 text area becomes a
									// 51 by 20 size and a 204 by 80 bitmap.
									var zoom = 4.0f;
									#endregion

									using (var bmp = new Bitmap((int)(widthBitmap * zoom), (int)(heightBitmap * zoom), DrawingPixelFormat.Format32bppArgb))
									{
										using (Graphics g = Graphics.FromImage(bmp))
										{
											// Unlike GetImage, the raw BackColor is used here,
											// including a transparent one.
											g.Clear(richText.BackColor);

											var r = new RectangleD(0, 0, rectText.Width, rectText.Height).ToRectangleF();
											StiRtfHelper.Draw(richText.RtfText, r, g, zoom, richText.WordWrap);
										}

										var render = StiWpfControlsImageHelper.GetImageSource(bmp);
										// The high-resolution bitmap is drawn scaled down into
										// rectText. It is disposed when the using block ends.
										dc.DrawImage(render, rectText);
									}
								}
								else
								{
									var control = new RichTextBox()
									{
										Background = new SolidColorBrush(richText.BackColor.ColorToWpfColor()),
										BorderBrush = null
									};
									DependencyPropertyDescriptor pdPdScroll = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
									pdPdScroll.AddValueChanged(control.Document, SetZero);
									if (!richText.WordWrap)
										control.Document.PageWidth = 1000000;

									if (richText.RightToLeft) control.FlowDirection = System.Windows.FlowDirection.RightToLeft;
									Wpf.StiRtfHelper.SetRtf(control, richText.RtfText);
									control.Width = rectText.Width;
									control.Height = rectText.Height;

									//need update view control;
									control.Measure(new Size(rectText.Width, rectText.Height));
									control.Arrange(new Rect(0, 0, rectText.Width, rectText.Height));

									var widthBitmap = (int)Math.Round(rectText.Width, 0);
									if (widthBitmap < rectText.Width)
										widthBitmap++;

									var heightBitmap = (int)Math.Round(rectText.Height, 0);
									if (heightBitmap < rectText.Height)
										heightBitmap++;

									#region Export Scale
									var zoom = 4f;
									#endregion

									// At zoom 4 the render target uses 384 DPI.
									var render = new RenderTargetBitmap((int)(widthBitmap * zoom), (int)(heightBitmap * zoom), 96 * zoom, 96 * zoom, PixelFormats.Pbgra32);
									render.Render(control);
									pdPdScroll.RemoveValueChanged(control.Document, SetZero);

									dc.DrawImage(render, rectText);
								}
								#endregion
							}
							#endregion
						}
					}
					#endregion

					if (e.DrawBorderFormatting) PaintMarkers(richText, dc, rect);

					// The border is drawn only when the component is not highlighted. The last
					// argument is true on the topmost pass or when the border is not topmost.
					if (richText.HighlightState == StiHighlightState.Hide)
						PaintBorder(richText, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !richText.Border.Topmost);
				}
			}

			// Cancel is reset so a cancel set by a Painting handler does not carry over to later
			// paint calls.
			e.Cancel = false;
			if (e.DrawBorderFormatting) richText.InvokePainted(richText, e);
		}

		/// <summary>
		/// Resets a FlowDocument's page padding to zero each time it changes. The comparison skips
		/// the assignment when the padding is already zero.
		/// </summary>
		void SetZero(object sender, EventArgs e)
		{
			var control = (FlowDocument)sender;
			if (control.PagePadding != new Thickness(0))
				control.PagePadding = new Thickness(0);
		}
	}
}
