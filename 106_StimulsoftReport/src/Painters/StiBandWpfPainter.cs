/*
 * Draws report bands for the WPF designer, either into a standalone bitmap or onto a
 * DrawingContext supplied by the caller. GetImage sizes an image from the band's paint rectangle
 * and shifts drawing so the band's corner lands at the image origin. It then paints the fill,
 * frame and header, and converts the recorded visual into a System.Drawing image. Paint raises the
 * band's painting event and, unless a handler cancels it, paints a design-time frame, a gradient
 * header with its title and master name, band-specific content, column dividers, a move preview
 * and event marks. It then raises the painted event and paints the child components. Nearly all of
 * the band's own drawing happens only while the component is in design mode.
 */
using System;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Events;

using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Localization;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Paints a band's body, header strip and designer guides; the child components are painted
	/// through the base container painter.
	/// </summary>
	public class StiBandWpfPainter : StiContainerWpfPainter
	{
		#region Methods
		
		/// <summary>
		/// Renders the band alone into a bitmap whose size is the paint rectangle rounded up. The
		/// zoom and format arguments are not read here.
		/// </summary>
		public override System.Drawing.Image GetImage(Stimulsoft.Report.Components.StiComponent component, ref float zoom, StiExportFormat format)
		{
			#region StiBand
			StiBand band = component as StiBand;

            #region Calculate imageSize

            // The shared UseCurrentZoomForDrawDrop flag is passed straight into GetPaintRectangle,
            // so the same band can give different image sizes depending on that setting.
            bool useCurrentZoomForDrawDrop = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;

            RectangleD aRect = component.GetPaintRectangle(true, useCurrentZoomForDrawDrop);

            Rect rect;
            // With headers shown, the image is half again as tall as the band so the header strip
            // fits; a band 40 high gives an image 60 high.
            if (component.Report.Info.ShowHeaders)
            {
                rect = new Rect(aRect.X, aRect.Y, aRect.Width, aRect.Height * 1.5);
            }
            else
            {
                rect = new Rect(aRect.X, aRect.Y, aRect.Width, aRect.Height);
            }

			// Rounds each size up rather than truncating: 100.3 becomes 100, then 101, so a
			// fractional edge is not cut off.
			int width = (int)rect.Width;
			int height = (int)rect.Height;
            if (width < rect.Width) width++;
            if (height < rect.Height) height++;
            #endregion
			
			DrawingVisual drawingVisual = new DrawingVisual();
			DrawingContext drawingContext = drawingVisual.RenderOpen();
            // Moves page coordinates into image coordinates; a band at (50, 120) draws at (0, 0).
            // The pop before Close balances this push.
            drawingContext.PushTransform(new System.Windows.Media.TranslateTransform(-rect.Left, -rect.Top));
			if (component.IsDesigning)
			{
				// In the image the header strip starts at the band's top and is HeaderSize tall,
				// inside the enlarged image. Paint instead places it above the band.
				Rect headerRect = new Rect(rect.Left, rect.Top, rect.Width, band.HeaderSize);				
				Rect recordRect = headerRect;
                recordRect.Height += rect.Height + band.HeaderSize;

				// A band with no width or no height gets no fill, frame or header, and the result
				// is an empty image of the computed size.
				if (recordRect.Width > 0 && recordRect.Height > 0)
				{									
					Brush brush = null;					
					// A transparent solid brush would leave the band invisible, so when
					// FillComponent is on, the fill colour comes from the report info's
					// GetFillColor for HeaderEndColor. Any other brush is converted as is.
					if (band.Brush is StiSolidBrush && (band.Brush as StiSolidBrush).Color == System.Drawing.Color.Transparent && component.Report.Info.FillComponent && component.IsDesigning)
					{
						Color bColor = StiColorHelper.ColorToWpfColor(component.Report.Info.GetFillColor(band.HeaderEndColor));
                        brush = new SolidColorBrush(bColor);
					}
					else 
					{
						brush = StiBrushHelper.BrushToWpfBrush(band.Brush);
					}
					
					if (component.Report.Info.ShowHeaders)
					{
						// The angle of 90 makes the gradient run vertically, from HeaderStartColor
						// at the top of the header to HeaderEndColor at the bottom.
						LinearGradientBrush gradientBrush = new LinearGradientBrush(StiColorHelper.ColorToWpfColor(band.HeaderStartColor), StiColorHelper.ColorToWpfColor(band.HeaderEndColor), 90);
						// rect2 is the body stretched upward by the header height, so the dashed
						// frame encloses header and body together.
						Rect rect2 = rect;
						rect2.Y -= headerRect.Height;
						rect2.Height += headerRect.Height;
						Pen pen;
						// A band with no border sides gets a dashed dim-gray outline so it stays
						// visible. Otherwise its real border is drawn, but only when it is not
						// highlighted.
						if (band.Border.Side == StiBorderSides.None && component.IsDesigning)
						{
							pen = new Pen(Brushes.DimGray, 1);
							pen.DashStyle = System.Windows.Media.DashStyles.Dash;
							StiWpfDrawing.DrawRectangle(drawingContext, brush, pen, rect2);
						}
						else if (component.HighlightState == StiHighlightState.None)						
							PaintBorder(band, drawingContext, rect);
						
						// The header is drawn after the body so its gradient and solid outline lie
						// on top of the frame.
						Pen pen2 = new Pen(Brushes.DimGray, 1);						
						StiWpfDrawing.DrawRectangle(drawingContext, gradientBrush, pen2, headerRect);

                        #region Text
                        string text = band.GetHeaderText();

					    var formattedText = new FormattedText(
                            text,
                            System.Globalization.CultureInfo.InvariantCulture,
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface("Arial"),
                            10,
                            Brushes.Black);

                        double width2 = formattedText.Width;

                        // The title starts 4 units in and is centred vertically: a 20-high header
                        // with 13-high text puts it 3.5 units down.
                        Point point = new Point(headerRect.X + 4, headerRect.Y + (headerRect.Height - formattedText.Height) / 2);
                        drawingContext.DrawText(formattedText, point);

                        StiDataBand dataBand = band as StiDataBand;
                        // For a data band bound to a master, a second label with the localized
                        // "MasterComponent" caption and the master's name fills the space right of
                        // the title. It is drawn only if the title has width and space remains.
                        if (dataBand != null && dataBand.MasterComponent != null && width2 > 0 && headerRect.Width - width2 > 0)
                        {
                            // The label box begins 4 units before the title's end and is as wide
                            // as the header minus the title. For a 300-wide header and an 80-wide
                            // title, it starts at Left + 76 and is 220 wide.
                            Rect textRect = new Rect(headerRect.Left + width2 - 4, headerRect.Y + (headerRect.Height - formattedText.Height) / 2, headerRect.Width - width2, headerRect.Height);

                            formattedText = new FormattedText(
                                Base.Localization.StiLocalization.Get("PropertyMain", "MasterComponent") + ": " + dataBand.MasterComponent.Name,
                                System.Globalization.CultureInfo.InvariantCulture,
                                System.Windows.FlowDirection.LeftToRight,
                                new Typeface("Arial"),
                                10,
                                Brushes.Black);

                            // Right alignment within MaxTextWidth pushes the label against the
                            // header's right edge. Character ellipsis shortens a long master name
                            // instead of letting it run past the box.
                            formattedText.Trimming = TextTrimming.CharacterEllipsis;
                            formattedText.TextAlignment = TextAlignment.Right;

                            formattedText.MaxTextWidth = textRect.Width;
                            formattedText.MaxTextHeight = textRect.Height;

                            drawingContext.DrawText(formattedText, textRect.Location);
                        }
                        #endregion
                    }
					else
					{
						if (band.Border.Side == StiBorderSides.None && component.IsDesigning)
						{
							Pen pen = new Pen(Brushes.DimGray, 1);
							pen.DashStyle = System.Windows.Media.DashStyles.Dash;
							StiWpfDrawing.DrawRectangle(drawingContext, brush, pen, rect);
						}
						else
						{
							StiWpfDrawing.DrawRectangle(drawingContext, brush, null, rect);
							if (component.HighlightState == StiHighlightState.None)
								PaintBorder(band, drawingContext, rect);
						}
					}
				}
			}

			#region Script
            // The translate moves page coordinates to image coordinates and is popped once drawing
            // is done. It must be popped before Close so the push and pop calls stay balanced.
            var e = new StiPaintEventArgs(drawingContext, RectangleD.Empty);
            drawingContext.Pop();
			#endregion						
            
            drawingContext.Close();

			// Turns the recorded visual into a bitmap of exactly the rounded width and height
			// computed above.
			return Stimulsoft.Report.Wpf.StiImageHelper.GetImage(drawingVisual, width, height);
			#endregion
		}

        /// <summary>
        /// Paints what a kind of band shows inside its body on the designer surface (the table of contents its styles);
        /// the plain band shows nothing.
        /// </summary>
        public virtual void PaintBandContent(StiBand band, DrawingContext dc, Rect rect)
        {
        }

        /// <summary>
        /// Draws the band onto the caller's DrawingContext in page coordinates. Only the band
        /// itself depends on e.Cancel and design mode; the child components are painted in every
        /// case.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            #region StiBand
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiBand band = component as StiBand;
            // The painting event fires before any drawing so that a handler can set e.Cancel and
            // skip the band's own painting.
            band.InvokePainting(band, e);

            DrawingContext context = e.Context as DrawingContext;

            if (!e.Cancel)
            {                
                if (component.IsDesigning)
                {
                    RectangleD rectOrigin = component.GetPaintRectangle(true, false);
                    Rect rect = new Rect(rectOrigin.X, rectOrigin.Y, rectOrigin.Width, rectOrigin.Height);

                    #region HeaderRect
                    // Here the header sits directly above the band: a band whose top is 200 with
                    // HeaderSize 20 gets a header spanning 180 to 200.
                    Rect headerRect = new Rect(rect.Left, rect.Top - band.HeaderSize, rect.Width, band.HeaderSize);
                    #endregion

                    #region RecordRect
                    // recordRect spans header plus body. It gates all drawing below and is the
                    // origin used for the move preview.
                    Rect recordRect = headerRect;
                    recordRect.Height += rect.Height;
                    #endregion

                    if (recordRect.Width > 0 && recordRect.Height > 0)
                    {
                        if (recordRect.Height > 0)
                        {
                            Brush brush = null;
                            if (band.Brush is StiSolidBrush && (band.Brush as StiSolidBrush).Color == System.Drawing.Color.Transparent && 
                                component.Report.Info.FillComponent && component.IsDesigning)
                            {
                                Color bColor = StiColorHelper.ColorToWpfColor(component.Report.Info.GetFillColor(band.HeaderEndColor));
                                brush = new SolidColorBrush(bColor);
                            }
                            else
                            {
                                brush = StiBrushHelper.BrushToWpfBrush(band.Brush);
                            }
                            
                            if (component.Report.Info.ShowHeaders)
                            {
                                LinearGradientBrush gradientBrush = new LinearGradientBrush(StiColorHelper.ColorToWpfColor(band.HeaderStartColor), StiColorHelper.ColorToWpfColor(band.HeaderEndColor), 90);
                                Rect rect2 = rect;
                                rect2.Y -= headerRect.Height;
                                rect2.Height += headerRect.Height;
                                Pen pen;
                                if (band.Border.Side == StiBorderSides.None && component.IsDesigning)
                                {
                                    pen = new Pen(Brushes.DimGray, 1);
                                    pen.DashStyle = System.Windows.Media.DashStyles.Dash;
                                    StiWpfDrawing.DrawRectangle(context, brush, pen, rect2);
                                }
                                else if (component.HighlightState == StiHighlightState.None)
                                    PaintBorder(band, context, rect);
                                
                                Pen pen2 = new Pen(Brushes.DimGray, 1);                                
                                StiWpfDrawing.DrawRectangle(context, gradientBrush, pen2, headerRect);

                                #region Text
                                string text = band.GetHeaderText();

                                FormattedText formattedText = new FormattedText(
                                    text,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    System.Windows.FlowDirection.LeftToRight,
                                    new Typeface("Arial"),
                                    10,
                                    Brushes.Black);

                                double width2 = formattedText.Width;

                                // The title is placed a fixed 2 units below the header's top. It
                                // is clipped to the header so a long title cannot spill onto the
                                // body; the pop right after ends that clip.
                                Point point = new Point(headerRect.X + 4, headerRect.Y + 2);
                                context.PushClip(new System.Windows.Media.RectangleGeometry(headerRect));
                                context.DrawText(formattedText, point);
                                context.Pop();

                                StiDataBand dataBand = band as StiDataBand;
                                if (dataBand != null && dataBand.MasterComponent != null && width2 > 0)
                                {
                                    // Space left of the header after the title. The master label
                                    // is drawn only if this is positive.
                                    double textWidth = headerRect.Width - width2;
                                    if (textWidth > 0)
                                    {
                                        Rect textRect = new Rect(headerRect.Left + width2 - 4, headerRect.Y + (headerRect.Height - formattedText.Height) / 2, textWidth, headerRect.Height);
                                        
                                        formattedText = new FormattedText(
                                            StiLocalization.Get("PropertyMain", "MasterComponent") + ": " + dataBand.MasterComponent.Name,
                                            System.Globalization.CultureInfo.InvariantCulture,
                                            System.Windows.FlowDirection.LeftToRight,
                                            new Typeface("Arial"),
                                            10,
                                            Brushes.Black);

                                        formattedText.Trimming = TextTrimming.CharacterEllipsis;
                                        formattedText.TextAlignment = TextAlignment.Right;

                                        formattedText.MaxTextWidth = textRect.Width;
                                        formattedText.MaxTextHeight = textRect.Height;

                                        context.DrawText(formattedText, textRect.Location);
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                if (band.Border.Side == StiBorderSides.None && component.IsDesigning)
                                {
                                    Pen pen = new Pen(Brushes.DimGray, 1);
                                    pen.DashStyle = System.Windows.Media.DashStyles.Dash;
                                    StiWpfDrawing.DrawRectangle(context, brush, pen, rect);
                                }
                                else
                                {
                                    StiWpfDrawing.DrawRectangle(context, brush, null, rect);
                                    if (component.HighlightState == StiHighlightState.None)
                                        PaintBorder(band, context, rect);
                                }
                            }
                        }

                        // Runs for every band of positive size, with or without headers. Band
                        // kinds that show content in their body override PaintBandContent.
                        PaintBandContent(band, context, rect);

                        #region Columns & Move
                        if (component.IsDesigning)
                        {
                            PaintColumns(band, context);                            

                            // Column header and footer bands borrow the column layout of their
                            // master data band, so their dividers line up with the data columns.
                            StiDataBand dataBand = band as StiDataBand;
                            if (dataBand == null)
                            {
                                if (band is StiColumnHeaderBand)
                                    dataBand = StiHeaderBandV1Builder.GetMaster(band as StiHeaderBand) as StiDataBand;

                                if (band is StiColumnFooterBand)
                                    dataBand = StiFooterBandV1Builder.GetMaster(band as StiFooterBand) as StiDataBand;
                            }

                            if (dataBand != null && dataBand.Columns > 1)
                            {
                                // Column width and gap come in page units and are converted with
                                // ConvertToHInches before being laid out from the band's left
                                // edge.
                                double columnWidth = component.Page.Unit.ConvertToHInches(dataBand.GetColumnWidth());
                                double columnGaps = component.Page.Unit.ConvertToHInches(dataBand.ColumnGaps);

                                // Each pass draws a line at a column's end and, if there is a gap,
                                // one at the gap's end. Trace with 3 columns, width 100, gap 10
                                // and left 0: lines at 100 and 110, then 210 and 220. A final line
                                // follows at 320.
                                double x = columnWidth + rect.Left;

                                Pen pen = new Pen(Brushes.Red, 1);
                                pen.DashStyle = System.Windows.Media.DashStyles.Dash;

                                for (int index = 1; index < dataBand.Columns; index++)
                                {
                                    StiWpfDrawing.DrawLine(context, pen, new Point(x, rect.Top), new Point(x, rect.Top + rect.Height));
                                    if (columnGaps != 0)
                                        StiWpfDrawing.DrawLine(context, pen, new Point(x + columnGaps, rect.Top), new Point(x + columnGaps, rect.Top + rect.Height));

                                    x += columnWidth + columnGaps;
                                }

                                StiWpfDrawing.DrawLine(context, pen, new Point(x, rect.Top), new Point(x, rect.Top + rect.Height));
                            }

                            #region PaintMove
                            // A set RectangleMoveComponent is converted, scaled by the page zoom
                            // and offset from recordRect's corner, then filled with red at alpha
                            // 100 so the body shows through.
                            if (band.RectangleMoveComponent != null)
                            {
                                RectangleD rectD = component.Page.Unit.ConvertToHInches((RectangleD)band.RectangleMoveComponent).Multiply(component.Page.Zoom);
                                rectD.X += recordRect.Left;
                                rectD.Y += recordRect.Top;                                                
                                // recordRect's top is the header's top, so adding the header
                                // height lines the preview up with the band body when headers are
                                // shown.
                                if (component.Report.Info.ShowHeaders) rectD.Y += headerRect.Height;

                                System.Windows.Media.SolidColorBrush moveBrush =
                                    new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)100, (byte)255, (byte)0, (byte)0));

                                StiWpfDrawing.DrawRectangle(context, moveBrush, null, new Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height));
                            }
                            #endregion
                        }
                        #endregion

                        // Event marks are drawn last among the band's own layers, over its
                        // content, columns and move preview.
                        PaintEvents(band, context, rect);
                    }
                }
            }
            // Cancel is reset so the painted event and child painting see a clear flag even if a
            // painting handler cancelled.
            e.Cancel = false;
            band.InvokePainted(band, e);

            // Children are painted after the painted event in all cases: when cancelled, outside
            // design mode or when the band has no size.
            PaintComponents(band, e);
            #endregion
        }
		#endregion		
	}
}
