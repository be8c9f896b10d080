/*
 * Paints an electronic signature field onto a WPF DrawingContext. Paint checks the context, moves
 * the origin to the component's paint rectangle and clips to it. When printing, it draws a bitmap
 * from the GDI painter; otherwise DrawSignature renders the field in local coordinates. It then
 * pops both states and draws markers, border, events and conditions in page coordinates.
 * DrawSignature splits the field into thirds, with a baseline at two thirds, a description in the
 * bottom third, and mode-dependent content above, followed by an optional icon.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.IO;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Newtonsoft.Json;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.TextFormats;
using FormattedText = System.Windows.Media.FormattedText;
using Image = System.Drawing.Image;
using Brush = System.Windows.Media.Brush;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiBrushHelper = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// The marker, border, event and condition helpers that Paint calls after the signature itself
	/// are not declared here, so they come from the WPF component painter base.
	/// </summary>
	public class StiElectronicSignatureWpfPainter : StiComponentWpfPainter
	{
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			// Every signature-specific property read below, such as IsPrinting, Mode, Icon or
			// HighlightState, goes through this reference.
			var signature = component as StiElectronicSignature;
			// The context type is checked before e.Cancel, so a wrong context throws even for a
			// cancelled paint.
			if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			// Disabled components are still painted while designing, so they stay visible in the
			// designer; a cancelled paint draws nothing.
			if (!e.Cancel && (component.Enabled || component.IsDesigning))
			{
				var dc = e.Context as DrawingContext;
				var paintRect = component.GetPaintRectangle(true, false);

				var rect = StiRectangleHelper.RectangleDToRect(paintRect);
				// This return comes before any Push, so an empty or negative rectangle leaves the
				// push/pop stack balanced.
				if (rect.Width <= 0 || rect.Height <= 0) return;

                // The translation lets DrawSignature and the printed bitmap work from a local
                // origin of 0,0. The clip keeps everything inside the component; both pushes are
                // undone by the two Pops below.
                dc.PushTransform(new TranslateTransform(paintRect.X, paintRect.Y));                
                dc.PushClip(new RectangleGeometry(new Rect(0, 0, paintRect.Width, paintRect.Height)));

                if (signature.IsPrinting)
                {
                    float zoom = 1;

                    // A zoom of 1 asks the GDI painter for an unscaled bitmap. The image is then
                    // stretched into the local component rectangle.
                    using (var image = this.GetImage(signature, ref zoom, StiExportFormat.None))
                    {
                        // The bitmap comes from GetImage, which uses the GDI painter, so a printed
                        // signature matches the GDI output rather than the WPF drawing below.
                        dc.DrawImage(StiWpfControlsImageHelper.GetImageSource(image), new Rect(0, 0, rect.Width, rect.Height));
                    }
                }
                else
                {                    
                    // DrawTopmostBorderSides is passed as drawBorder and DrawBorderFormatting as
                    // drawFormatting; DrawSignature uses the pair to decide whether this pass
                    // draws the background and which border.
                    DrawSignature(
                        signature, dc, 
                        new Rect(0, 0, rect.Width, rect.Height),
                        e.DrawTopmostBorderSides,
                        e.DrawBorderFormatting);
                }

                // The first Pop removes the clip and the second the translation, so the calls that
                // follow use rect in page coordinates again.
                dc.Pop();
                dc.Pop();

                if (e.DrawBorderFormatting)
                    PaintMarkers(signature, dc, rect);

                // A border that is not Topmost is drawn in every pass here; a Topmost border is
                // drawn only in the pass that asks for topmost sides.
                if (signature.HighlightState == StiHighlightState.Hide)
                {                    
                    PaintBorder(
                        component, dc, rect,
                        component.Page.Zoom,
                        e.DrawBorderFormatting,
                        e.DrawTopmostBorderSides || !signature.Border.Topmost);
                }

                if (e.DrawBorderFormatting)
                {
                    // These indicators are drawn only in the formatting pass, on top of the
                    // border.
                    PaintEvents(signature, dc, rect);
                    PaintConditions(signature, dc, rect);                    
                }
			}
		}

		/// <summary>
		/// Looks up the painter registered for StiElectronicSignature in GDI mode and delegates to
		/// it. zoom is passed by reference, so the caller sees any change the GDI painter makes.
		/// </summary>
		public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{            
            var painter = StiPainter.GetPainter(typeof(StiElectronicSignature), StiGuiMode.Gdi) as StiGdiPainter;

            return painter.GetImage(component, ref zoom, format);
		}
        
        /// <summary>
        /// rect is in local coordinates, since Paint has already translated the origin. All
        /// positions below are offsets from rect.X and rect.Y.
        /// </summary>
        private void DrawSignature(
            StiElectronicSignature signature,
            DrawingContext dc, Rect rect,
            bool drawBorder,
            bool drawFormatting)
        {
            // This clip is removed by the Pop at the end of the method, so the icon and every
            // image stay inside rect.
            dc.PushClip(new RectangleGeometry(rect));

            // Draw background
            if (drawFormatting)
            {
                // In the designer, a transparent solid background is replaced by a translucent
                // blue so that an empty field is still visible. In every other case the component
                // brush is converted as is.
                var brush = signature.Brush is StiSolidBrush brushColor &&
                    brushColor.Color == System.Drawing.Color.Transparent &&
                    signature.IsDesigning
                    ? new SolidColorBrush(Color.FromArgb(50, 84, 175, 220))
                    : StiBrushHelper.ToWpfBrush(signature.Brush, false);

                dc.DrawRectangle(brush, null, rect);
            }
            
            // Draw border
            if ((drawBorder && signature.Border.Topmost) ||
                (drawFormatting && !signature.Border.Topmost))
            {
                // With no border sides, the designer shows a gray dashed outline so the field
                // bounds can still be seen.
                if (signature.Border.Side == StiBorderSides.None && signature.IsDesigning)
                {
                    var pen = new Pen(Brushes.Gray, 1d)
                    {
                        DashStyle = StiPenHelper.GetPenStyle(StiPenStyle.Dash)
                    };

                    dc.DrawRectangle(null, pen, rect);
                }

                if (signature.HighlightState == StiHighlightState.Hide)
                {
                    PaintBorder(
                        signature, dc, rect, true, true);
                }
            }

            // leftPos is the x where typed signature text starts. It begins 12 units in from the
            // left edge and moves right past the icon and past the full name.
            double leftPos = rect.X + 12;

            // For a height of 90, oneThird is 30 and the baseline sits at y 60. The bottom 30
            // units hold the description.
            var oneThird = rect.Height / 3;
            var twoThird = oneThird * 2;
                        
			// One theme-dependent gray is used for both the description text and the baseline.
			SolidColorBrush brushBaseline = StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark
				? new SolidColorBrush(Color.FromRgb(167, 167, 167))
				: new SolidColorBrush(Color.FromRgb(118, 118, 118));

            // The icon is 40 wide at x 12, so it ends at 52. Moving leftPos to 60 leaves an 8-unit
            // gap before the typed name.
            if (signature.Icon.Visible && !signature.AlreadySigned) 
                leftPos += 48;

            if (signature.Description.Visible &&
                !string.IsNullOrEmpty(signature.Description.Text))
            {
				// The description uses a fixed typeface but takes its size from the signature text
				// font. Multiplying by 4/3 turns points into WPF device-independent units at 96
				// DPI. MaxTextWidth wraps the text to the field width.
				var formattedText = new FormattedText(
					signature.Description.Text,
					CultureInfo.CurrentCulture,
					FlowDirection.LeftToRight,
					new Typeface("Microsoft Sans Serif"),
					signature.Text.Font.Size * 4 / 3,
					brushBaseline,
					StiScaleUI.Factor) { MaxTextWidth = rect.Width };

                // The text is centered vertically in the bottom third. With a height of 90 and a
                // text height of 18, y = 90 - 30 + (30 - 18) / 2 = 66. x stays at 12 whether or
                // not the icon is shown.
                dc.DrawText(formattedText, new Point(rect.X + 12, rect.Bottom - oneThird + ((oneThird - formattedText.Height) / 2)));
            }

			// The baseline spans the full field width at two thirds of the height.
			StiWpfDrawing.DrawLine(dc, new Pen(brushBaseline, StiWpfV3Helper.SeparatorLine),
				new Point(rect.X, rect.Y + twoThird),
				new Point(rect.Right, rect.Y + twoThird));
			

            // Images and text in Draw mode are laid out against the whole field, not only the area
            // above the baseline, so they can cover the line and the description.
            var signRect = rect;
            switch (signature.Mode)
            {
                case StiSignatureMode.Type:
                {
                    // If no font is found for the chosen style, Type mode draws neither the name
                    // nor the initials.
                    var fontFamily = StiWpfSignatureHelper.GetFont(signature.Type.Style);

                    if (fontFamily != null)
                    {
                        if (!string.IsNullOrEmpty(signature.Type.FullName))
                        {
                            var formattedText = new FormattedText(
                                signature.Type.FullName,
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                                24,
                                Brushes.Black,
                                StiScaleUI.Factor);

                            // Both names use a fixed size of 24. Their layout box ends 10 units
                            // below the baseline, so the letters sit on or across the line.
                            dc.DrawText(formattedText, new Point(leftPos, rect.Y + twoThird - formattedText.Height + 10));

                            // The initials follow the full name after a 12-unit gap. Without a
                            // full name, they start at leftPos.
                            leftPos += formattedText.Width + 12;
                        }

                        if (!string.IsNullOrEmpty(signature.Type.Initials))
                        {
                            var formattedText = new FormattedText(
                                signature.Type.Initials,
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                                24,
                                Brushes.Black,
                                StiScaleUI.Factor);

                            dc.DrawText(formattedText, new Point(leftPos, rect.Y + twoThird - formattedText.Height + 10));
                        }
                    }
                }
                    break;

                // Draw mode paints three layers in order, the uploaded image, then the text, then
                // the hand-drawn strokes, so each later layer covers the earlier ones.
                case StiSignatureMode.Draw:
                {
                    #region Image
                    if (signature.Image != null && signature.Image.Image != null)
                    {
                        var imgSource = new BitmapImage();

                        // EndInit decodes the stored bytes, which gives PixelWidth and PixelHeight
                        // for the sizing below.
                        imgSource.BeginInit();
                        imgSource.StreamSource = new MemoryStream(signature.Image.Image);
                        imgSource.EndInit();

                        // Stretch without aspect ratio fills the whole field and may distort the
                        // image.
                        if (signature.Image.Stretch && !signature.Image.AspectRatio)
                        {
                            dc.DrawImage(imgSource, signRect);
                        }
                        else
                        {
                            var x = signRect.X;
                            var y = signRect.Y;

                            // Without Stretch, the image keeps its pixel dimensions, used directly
                            // as device-independent units.
                            var size = new Size(imgSource.PixelWidth, imgSource.PixelHeight);

                            if (signature.Image.Stretch && signature.Image.AspectRatio)
                            {
                                // With stretch and aspect ratio both on, the image is scaled by
                                // the smaller ratio, so it fits the field and keeps its
                                // proportions.
                                var scale = Math.Min(rect.Width / imgSource.PixelWidth, rect.Height / imgSource.PixelHeight);
                                // For a 200 by 90 field and a 400 by 100 image, the ratios are 0.5
                                // and 0.9. The smaller one, 0.5, gives a 200 by 50 image.
                                size = new Size(imgSource.PixelWidth * scale, imgSource.PixelHeight * scale);
                            }

                            // An alignment value not listed here keeps x at the left edge, and the
                            // vertical switch likewise keeps y at the top.
                            switch (signature.Image.HorAlignment)
                            {
                                case StiHorAlignment.Left:
                                    x = signRect.X; break;

                                case StiHorAlignment.Center:
                                    x = signRect.X + (signRect.Width - size.Width) / 2; break;

                                case StiHorAlignment.Right:
                                    x = signRect.Right - size.Width; break;
                            }
                            

                            switch (signature.Image.VertAlignment)
                            {
                                case StiVertAlignment.Top: y = signRect.Y; break;
                                // Continuing the 200 by 50 example in a 90-high field, centering
                                // gives y = (90 - 50) / 2 = 20.
                                case StiVertAlignment.Center: y = signRect.Y + (signRect.Height - size.Height) / 2; break;
                                case StiVertAlignment.Bottom: y = signRect.Bottom - size.Height; break;
                            }
                            
                            dc.DrawImage(imgSource, new Rect(x, y, size.Width, size.Height));
                        }
                    }
                    #endregion

                    #region Text
                    // The overlay text uses its own font name, size and color, unlike the
                    // description, which has a fixed typeface and theme gray.
                    if (!string.IsNullOrEmpty(signature.Text.Text))
                    {
                        var formattedText = new FormattedText(
                            signature.Text.Text,
                            CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight,
                            new Typeface(signature.Text.Font.Name),
                            signature.Text.Font.Size * 4 / 3,
                            signature.Text.Color.ToWpfBrush(),
                            StiScaleUI.Factor);

                        // Wrapping to the field width keeps the measured Width no larger than the
                        // field, except for a single word that is too long to wrap. Center and
                        // Right alignment rely on that measured width.
                        formattedText.MaxTextWidth = signRect.Width;

                        // Bold is drawn with a SemiBold weight.
                        if (signature.Text.Font.Style.HasFlag(System.Drawing.FontStyle.Bold))
                            formattedText.SetFontWeight(FontWeights.SemiBold);
                        
                        if (signature.Text.Font.Style.HasFlag(System.Drawing.FontStyle.Italic))
                            formattedText.SetFontStyle(FontStyles.Italic);

                        // Width alignment justifies the wrapped lines and anchors the block at the
                        // left edge, as the switch below shows.
                        if (signature.Text.HorAlignment == StiTextHorAlignment.Width)
                            formattedText.TextAlignment = TextAlignment.Justify;
                        
                        double x = 0;
                        double y = 0;

                        switch (signature.Text.HorAlignment)
                        {
                            case StiTextHorAlignment.Left:
                            case StiTextHorAlignment.Width:
                                x = signRect.Left;
                                break;

                            case StiTextHorAlignment.Center:
                                // formattedText.Width is the width of the laid-out text, so the
                                // centered x may move left of signRect.Left if that width is
                                // larger than the field.
                                x = signRect.Left + (signRect.Width - formattedText.Width) / 2;
                                break;

                            case StiTextHorAlignment.Right:
                                x = signRect.Right - formattedText.Width;
                                break;
                        }

                        switch (signature.Text.VertAlignment)
                        {
                            case StiVertAlignment.Top:
                                y = signRect.Top;
                                break;

                            case StiVertAlignment.Center:
                                y = signRect.Top + (signRect.Height - formattedText.Height) / 2;
                                break;

                            case StiVertAlignment.Bottom:
                                y = signRect.Bottom - formattedText.Height;
                                break;
                        }
                        
                        dc.DrawText(formattedText, new Point(x, y));
                    }
                    #endregion

                    #region Draw
                    // The strokes image is sized and aligned by the Draw settings, independently
                    // of the Image settings above.
                    if (signature.Draw.Image != null)
                    {
                        var imgSource = new BitmapImage();

                        imgSource.BeginInit();
                        imgSource.StreamSource = new MemoryStream(signature.Draw.Image);
                        imgSource.EndInit();

                        if (signature.Draw.Stretch && !signature.Draw.AspectRatio)
                        {
                            dc.DrawImage(imgSource, signRect);
                        }
                        else
                        {
                            var x = signRect.X;
                            var y = signRect.Y;

                            var size = new Size(imgSource.PixelWidth, imgSource.PixelHeight);

                            if (signature.Draw.Stretch && signature.Draw.AspectRatio)
                            {
                                var s = Math.Min(rect.Width, rect.Height);
                                size = new Size(s, s);

                                // Like the uploaded image, the strokes are scaled by the smaller
                                // ratio. A 300 by 150 image in a 200 by 90 field gives ratios
                                // 0.667 and 0.6, so the size is 180 by 90. The cast truncates each
                                // side to whole units.
                                double scaleX = rect.Width / imgSource.PixelWidth;
                                double scaleY = rect.Height / imgSource.PixelHeight;
                                var scale = Math.Min(scaleX, scaleY);

                                size = new Size(
                                    (int)(imgSource.PixelWidth * scale),
                                    (int)(imgSource.PixelHeight * scale));
                            }

                            switch (signature.Draw.HorAlignment)
                            {
                                case StiHorAlignment.Left:
                                    x = signRect.X; break;

                                case StiHorAlignment.Center:
                                    x = signRect.X + (signRect.Width - size.Width) / 2; break;

                                case StiHorAlignment.Right:
                                    x = signRect.Right - size.Width; break;
                            }
                            
                            switch (signature.Draw.VertAlignment)
                            {
                                case StiVertAlignment.Top: y = signRect.Y; break;
                                case StiVertAlignment.Center: y = signRect.Y + (signRect.Height - size.Height) / 2; break;
                                case StiVertAlignment.Bottom: y = signRect.Bottom - size.Height; break;
                            }
                            
                            dc.DrawImage(imgSource, new Rect(x, y, size.Width, size.Height));
                        }
                    }
                    #endregion
                }
                    break;
            }
            
            // The icon is drawn last, so it covers any overlay content in its area. Its 40 by 40
            // box rests on the baseline at x 12.
            if (signature.Icon.Visible && !signature.AlreadySigned)
            {
                var iconRect = new Rect(rect.X + 12, rect.Y + twoThird - 40, 40, 40);

                dc.DrawRectangle(signature.Icon.Background.ToWpfBrush(), null, iconRect);

                var foreBrush = signature.Icon.Foreground.ToWpfBrush();

                // The foreground bar is 24 by 4 and inset 8 units from the icon's left and 12 from
                // its bottom.
                dc.DrawRectangle(foreBrush, null, new Rect(
                    iconRect.X + 8, iconRect.Bottom - 12, 24, 4));

                // The points outline a downward arrow, with its shaft from x 18 to 21.5 and its
                // tip at y 26, pointing toward the bar below. The same foreground brush fills it.
                var figurePath = new PathFigure();
                figurePath.StartPoint = new Point(iconRect.X + 18, iconRect.Y + 8);

                figurePath.Segments.Add(new PolyLineSegment(
                    new []
                    {
                        new Point(iconRect.X + 18, iconRect.Y + 8),
                        new Point(iconRect.X + 18, iconRect.Y + 19),
                        new Point(iconRect.X + 13.5, iconRect.Y + 15),
                        new Point(iconRect.X + 11.5, iconRect.Y + 17.5),
                        new Point(iconRect.X + 19.5, iconRect.Y + 26),
                        new Point(iconRect.X + 28, iconRect.Y + 17.5),
                        new Point(iconRect.X + 25.5, iconRect.Y + 15),
                        new Point(iconRect.X + 21.5, iconRect.Y + 19),
                        new Point(iconRect.X + 21.5, iconRect.Y + 8),
                    }, true));

                var geometry = new PathGeometry(new List<PathFigure> { figurePath });
                dc.DrawGeometry(foreBrush, null, geometry);
            }

            // This Pop removes the clip pushed at the start of DrawSignature and leaves Paint's
            // translation and clip in place for Paint to remove.
            dc.Pop();
        }
	}
}
