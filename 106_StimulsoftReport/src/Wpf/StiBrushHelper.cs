/*
 * Converts report brush objects into WPF brushes by testing the brush's runtime type against each
 * supported kind in turn and returning a matching WPF brush. Solid, gradient and glare brushes map
 * directly through the color helper. A hatch is drawn once into a small GDI+ bitmap and tiled. A
 * glass brush is painted into a visual from two rectangles, and when it draws hatching it calls
 * the hatch path again. A brush that matches none of the checks yields null.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Wpf
{
	public class StiBrushHelper
	{
        /// <summary>
        /// The checks run in a fixed order and the first match returns; a null argument fails every
        /// is test and falls through to the final null.
        /// </summary>
        public static System.Windows.Media.Brush BrushToWpfBrush(StiBrush brush)
		{
			// An empty brush becomes a solid brush with no color set, which WPF paints as
			// transparent.
			if (brush is StiEmptyBrush)
				return new SolidColorBrush();

			if (brush is StiSolidBrush)
				return new SolidColorBrush(StiColorHelper.ColorToWpfColor(((StiSolidBrush) brush).Color));

			if (brush is StiGradientBrush)
			{
				StiGradientBrush gBrush = brush as StiGradientBrush;
				System.Windows.Media.Color color1 = StiColorHelper.ColorToWpfColor(gBrush.StartColor);
				System.Windows.Media.Color color2 = StiColorHelper.ColorToWpfColor(gBrush.EndColor);
                // The WPF constructor reads the angle in degrees and runs the gradient from the
                // start color to the end color.
                return new LinearGradientBrush(color1, color2, gBrush.Angle);
			}

			if (brush is StiHatchBrush)
			{
				// The hatch pattern is drawn once into an 8 by 8 pixel bitmap using the GDI+ brush
				// from StiBrush.GetBrush, then converted to an image source.
				using (Bitmap hatchBitmap = new Bitmap(8, 8))
				{
					using (Graphics g = Graphics.FromImage(hatchBitmap))
					{
						using (System.Drawing.Brush b = StiBrush.GetBrush(brush, new RectangleF(0, 0, 8, 8)))
						{
							g.FillRectangle(b, 0, 0, 8, 8);

							ImageSource source = StiImageHelper.GetImageSource(hatchBitmap);


                            // An absolute 8 by 8 viewport with tiling repeats the bitmap at its
                            // drawn size across the filled area, instead of stretching one copy
                            // over all of it.
                            return new ImageBrush(source)
                            {
                                TileMode = TileMode.Tile,
                                Stretch = Stretch.Fill,
                                Viewport = new Rect(0, 0, 8, 8),
                                ViewportUnits = BrushMappingMode.Absolute
                            };
                        }
					}
				}				
			}

            if (brush is StiGlareBrush)
            {
                StiGlareBrush glareBrush = brush as StiGlareBrush;
                // The stops form a mirrored band, with the start color at both ends and the end
                // color at Focus; with Focus 0.5 the end color peaks in the middle and fades back
                // out.
                System.Windows.Media.LinearGradientBrush stopGradientBrush = new System.Windows.Media.LinearGradientBrush(
                    new System.Windows.Media.GradientStopCollection
                    {
                        new GradientStop(StiColorHelper.ColorToWpfColor(glareBrush.StartColor), 0),
                        new GradientStop(StiColorHelper.ColorToWpfColor(glareBrush.EndColor), glareBrush.Focus),            //focus
                        new GradientStop(StiColorHelper.ColorToWpfColor(glareBrush.StartColor), 1)
                    },
                    glareBrush.Angle);

                return stopGradientBrush;
            }

            if (brush is StiGlassBrush)
            {
                #region GLASSBRUSH
                StiGlassBrush glassBrush = brush as StiGlassBrush;
                // The glass surface is drawn into a visual in an 8 by 8 space, and the returned
                // VisualBrush stretches that drawing to fit the filled area.
                System.Windows.Media.DrawingVisual visual = new System.Windows.Media.DrawingVisual();
                System.Windows.Media.DrawingContext dc = visual.RenderOpen();

                int offs = 0;
                RectangleF rect = new RectangleF(0, 0, 8, 8);

                RectangleF topRect = glassBrush.GetTopRectangle(rect);
                RectangleF bottomRect = glassBrush.GetBottomRectangle(rect);

                System.Windows.Media.Color topColor = StiColorHelper.ColorToWpfColor(glassBrush.GetTopColor());
                System.Windows.Media.Color topColorLight = StiColorHelper.ColorToWpfColor(glassBrush.GetTopColorLight());
                System.Windows.Media.Color bottomColor = StiColorHelper.ColorToWpfColor(glassBrush.GetBottomColor());
                System.Windows.Media.Color bottomColorLight = StiColorHelper.ColorToWpfColor(glassBrush.GetBottomColorLight());

                if (glassBrush.DrawHatch)
                {
                    // With hatching, each half gets a diagonal hatch between its base and light
                    // colors, converted by a recursive call to this method.
                    var topHatch = new StiHatchBrush(System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal, glassBrush.GetTopColor(), glassBrush.GetTopColorLight());
                    var bottomHatch = new StiHatchBrush(System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal, glassBrush.GetBottomColor(), glassBrush.GetBottomColorLight());
                    var topWpfBrush = BrushToWpfBrush(topHatch);
                    var bottomWpfBrush = BrushToWpfBrush(bottomHatch);
                    // Scaling by 0.1 shrinks each 8 pixel hatch tile to 0.8 units, so the hatch
                    // stays fine once the 8 unit visual is enlarged.
                    topWpfBrush.Transform = new ScaleTransform(0.1, 0.1);
                    bottomWpfBrush.Transform = new ScaleTransform(0.1, 0.1);
                    StiWpfDrawing.DrawRectangle(dc, topWpfBrush, null, new Rect(topRect.Left + offs, topRect.Top + offs, topRect.Width - 2 * offs, topRect.Height));
                    StiWpfDrawing.DrawRectangle(dc, bottomWpfBrush, null, new Rect(bottomRect.Left + offs, bottomRect.Top + offs, bottomRect.Width - 2 * offs, bottomRect.Height));
                }
                else
                {
                    StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(topColor),    null, new Rect(topRect.Left + offs, topRect.Top + offs, topRect.Width - 2 * offs, topRect.Height));
                    StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(bottomColor), null, new Rect(bottomRect.Left + offs, bottomRect.Top + offs, bottomRect.Width - 2 * offs, bottomRect.Height));
                }
                // Closing the context commits the drawing commands to the visual, and they must be
                // complete before the visual is used as a brush.
                dc.Close();

                return new System.Windows.Media.VisualBrush(visual);
                #endregion
            }
            return null;
		}
	}
}
