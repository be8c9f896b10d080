/*
 * Draws report containers through WPF. Paint raises the component's painting event, then fills the
 * container's rectangle and adds design-time captions, dashed outlines, markers, borders and event
 * and condition indicators. It then raises the painted event and passes on to PaintColumns and
 * PaintComponents. PaintComponents paints the children in layered passes and, outside the
 * designer, overlays band collapse icons through PaintBandInteraction. GetImage renders the same
 * output into an off-screen DrawingVisual, shifted to the container's corner, and turns it into a
 * bitmap. All drawing uses the DrawingContext carried in StiPaintEventArgs.Context.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Wpf;

    /// <summary>
    /// Every painting step is virtual or an override, so a subclass can replace a single step and
    /// keep the order that Paint sets.
    /// </summary>
    public class StiContainerWpfPainter : StiComponentWpfPainter
    {
        /// <summary>
        /// Shows column layout only for a panel with at least two columns while it is being
        /// designed. Red dashed lines mark the edges of the columns, and blue translucent copies of
        /// each child show where it repeats in the following columns.
        /// </summary>
        public virtual void PaintColumns(StiContainer container, DrawingContext dc)
        {
            StiPanel panel = container as StiPanel;
            if ((panel != null) && container.IsDesigning && (panel.Columns >= 2))
            {
                double zoom = container.Page.Zoom;
                RectangleD printRect = container.GetPaintRectangle(true, false);
                // Column width and gap are converted from the page's unit to hundredths of an inch
                // and multiplied by the page zoom before being added to the paint rectangle's
                // coordinates.
                double columnWidth = container.Page.Unit.ConvertToHInches(panel.GetColumnWidth()) * zoom;
                double columnGaps = container.Page.Unit.ConvertToHInches(panel.ColumnGaps) * zoom;
                double x = columnWidth + printRect.Left;
                Pen pen = new Pen(Brushes.Red, 1)
                {
                    DashStyle = DashStyles.Dash
                };
                int columnsCount = panel.Columns;
                // When width and gaps are both zero, one fewer boundary is drawn. With three
                // columns of width w and no gaps, lines fall at w, w and 2w, and the line at 3w is
                // omitted.
                if ((panel.ColumnWidth == 0.0) && (panel.ColumnGaps == 0.0))
                {
                    columnsCount--;
                }
                // Each pass draws the right edge of one column and the left edge of the next, one
                // gap further on. With columns of width w and gap g, the first pass draws lines at
                // w and w+g from the left edge.
                for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                {
                    StiWpfDrawing.DrawLine(dc, pen, new Point(x, printRect.Top), new Point(x, printRect.Top + printRect.Height));
                    StiWpfDrawing.DrawLine(dc, pen, new Point(x + columnGaps, printRect.Top), new Point(x + columnGaps, printRect.Top + printRect.Height));
                    x += columnWidth + columnGaps;
                }
                // After the loop, x sits at the right edge of the last counted column, which gets
                // a single line because no gap follows it.
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, printRect.Top), new Point(x, printRect.Top + printRect.Height));
                printRect.X += columnWidth + columnGaps;
                StiComponentsCollection components = container.GetComponents();
                foreach (StiComponent comp in components)
                {
                    RectangleD rect = comp.GetPaintRectangle(true, false);
                    Rect r2 = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                    if ((r2.Width > 0.0) && (r2.Height > 0.0))
                    {
                        Pen pen2 = new Pen(Brushes.Blue, 1)
                        {
                            DashStyle = DashStyles.Dash
                        };
                        // One ghost rectangle is drawn for each extra column, shifted by a whole
                        // column step each time. With three columns the child is copied at offsets
                        // w+g and 2(w+g). The fill has alpha 20 of 255, so the copies stay faint.
                        for (int columnIndex = 0; columnIndex < (panel.Columns - 1); columnIndex++)
                        {
                            r2.X += columnWidth + columnGaps;
                            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(Color.FromArgb(20, Colors.Blue.R, Colors.Blue.G, Colors.Blue.B)), pen2, r2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a collapse or expand icon on a container whose band interaction has collapsing
        /// enabled. Nothing is drawn for non-containers, when the report does not show interactive
        /// features, or under the first engine version.
        /// </summary>
        public virtual void PaintBandInteraction(StiComponent component, DrawingContext dc)
        {
            if (!(component is StiContainer) || !component.Report.Info.ShowInteractive || (component.Report.EngineVersion == StiEngineVersion.EngineV1))
            {
                return;
            }

            StiContainer container = component as StiContainer;
            IStiInteraction interact = component;
            if (((interact != null) && (interact.Interaction is StiBandInteraction)) && ((StiBandInteraction)interact.Interaction).CollapsingEnabled)
            {
                RectangleD rect = component.GetPaintRectangle(true, false);
                BitmapImage image = null;
                // The collapsed state decides which of the two icons is used. Custom image paths
                // from the viewer options replace the built-in pack resources.
                bool isCollapsed = StiDataBandV2Builder.IsCollapsed(container, false);
                if (isCollapsed)
                {
                    if (StiOptions.Wpf.Viewer.CollapsingImages.UseCustomCollapsingImages)
                    {
                        image = new BitmapImage(new Uri(StiOptions.Wpf.Viewer.CollapsingImages.CollapsedImagePath, UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        image = new BitmapImage(new Uri(@"pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/Collapsed.png", UriKind.RelativeOrAbsolute));
                    }
                }
                else
                {
                    if (StiOptions.Wpf.Viewer.CollapsingImages.UseCustomCollapsingImages)
                    {
                        image = new BitmapImage(new Uri(StiOptions.Wpf.Viewer.CollapsingImages.ExpandedImagePath, UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        image = new BitmapImage(new Uri(@"pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/Expanded.png", UriKind.RelativeOrAbsolute));
                    }
                }
                // The icon sits 3 units inside the top-left corner and is drawn at one and a half
                // times the image's own size.
                dc.DrawImage(image, new Rect((rect.Left + 3.0), (rect.Y + 3.0), (image.Width * 1.5), (image.Height * 1.5)));
            }
        }

        /// <summary>
        /// Paints the children when the paint arguments ask for it. Pass order sets stacking,
        /// because later passes draw over earlier ones.
        /// </summary>
        public virtual void PaintComponents(StiContainer container, StiPaintEventArgs e)
        {
            if (!e.DrawChilds)
            {
                return;
            }
            DrawingContext dc = e.Context as DrawingContext;
            // On a dialog form, children are painted once each in collection order, with no
            // filtering.
            if (container.Page is Report.Dialogs.StiForm)
            {
                foreach (StiComponent comp in container.Components)
                {
                    comp.Paint(e);
                }
            }
            else if (container.IsPrinting)
            {
                foreach (StiComponent comp in container.Components)
                {
                    if (comp.Printable && !(comp is StiBand))
                    {
                        comp.Paint(e);
                    }
                }
                foreach (StiComponent comp in container.Components)
                {
                    if (comp.Printable && (comp is StiBand))
                    {
                        comp.Paint(e);
                    }
                }
            }
            else
            {
                bool isDesigning = container.IsDesigning;
                // A non-empty page offset rectangle marks capture mode. In the designer, selected
                // children are then only collected in the page's selection and are not painted
                // here.
                bool isCaptureMode = !container.Page.OffsetRectangle.IsEmpty;
                // First pass: everything that is neither a primitive nor a band.
                foreach (StiComponent comp in container.Components)
                {
                    if (!(comp is StiPrimitive) && !(comp is StiBand))
                    {
                        if (comp.IsSelected && isDesigning && isCaptureMode)
                        {
                            container.Page.SelectedComponents.Add(comp);
                        }
                        else
                        {
                            comp.Paint(e);
                        }
                    }
                }
                // Second pass: bands, which cover the ordinary components.
                foreach (StiComponent comp in container.Components)
                {
                    if (comp is StiBand)
                    {
                        if (comp.IsSelected && isDesigning && isCaptureMode)
                        {
                            container.Page.SelectedComponents.Add(comp);
                        }
                        else
                        {
                            comp.Paint(e);
                        }
                    }
                }
                // Third pass: primitives, painted last so they lie over both bands and other
                // components.
                foreach (StiComponent comp in container.Components)
                {
                    if (comp is StiPrimitive)
                    {
                        if (comp.IsSelected && isDesigning && isCaptureMode)
                        {
                            container.Page.SelectedComponents.Add(comp);
                        }
                        else
                        {
                            comp.Paint(e);
                        }
                    }
                }
                // Collapse icons are drawn only outside the designer and after all children, so no
                // child covers them. PaintBandInteraction itself filters out children that are not
                // collapsible containers.
                if (!container.IsDesigning)
                {
                    foreach (StiComponent comp in container.Components)
                    {
                        this.PaintBandInteraction(comp, dc);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a bitmap of the container by drawing into a DrawingVisual and handing it to
        /// StiImageHelper with pixel dimensions.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            Rect r;
            int width;
            int height;
            DrawingVisual visual;
            DrawingContext context;
            StiContainer container = component as StiContainer;
            r = StiRectangleHelper.RectangleDToRect(container.GetPaintRectangle(true, true));
            // Sizes are rounded up, not truncated. A width of 100.3 becomes 100 by the cast and
            // then 101, so the fractional edge stays in the bitmap.
            width = (int)r.Width;
            height = (int)r.Height;
            if (width < r.Width)
            {
                width++;
            }
            if (height < r.Height)
            {
                height++;
            }
            visual = new DrawingVisual();
            context = visual.RenderOpen();
            // The fill, caption, borders and Paint all draw in page coordinates, so the origin is
            // moved to the rectangle's corner first to fit the bitmap.
            context.PushTransform(new TranslateTransform(-r.Left, -r.Top));
            // A transparent solid brush in the designer, with component filling turned on, is
            // replaced by white at alpha 150 so the area stays visible. Every other brush is
            // converted and drawn as is.
            if (((container.Brush is StiSolidBrush) && (((StiSolidBrush)container.Brush).Color == System.Drawing.Color.Transparent)) && (container.Report.Info.FillComponent && container.IsDesigning))
            {
                Color c = System.Windows.Media.Colors.White;
                c.A = 150;
                StiWpfDrawing.DrawRectangle(context, new SolidColorBrush(c), null, r);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(context, StiBrushHelper.BrushToWpfBrush(container.Brush), null, r);
            }
            if (container.IsDesigning)
            {
                StiTextInfo ti = new StiTextInfo();
                // The caption is the localized name of the container's type, whereas Paint writes
                // the container's own Name.
                ti.Text = StiLocalization.Get("Components", container.GetType().Name, false);
                ti.Rect = r;
                ti.FontName = "Arial";
                ti.FontSizeInPoints = 15.0;
                ti.SetColor(System.Windows.Media.Colors.Gray);
                StiTextHelper.DrawText(context, ti);
            }
            // A container with no border sides gets a gray dashed outline in the designer so its
            // bounds can be seen.
            if ((container.Border.Side == StiBorderSides.None) && container.IsDesigning)
            {
                Pen penDesignBorder = new Pen(Brushes.Gray, 1)
                {
                    DashStyle = DashStyles.Dash
                };
                StiWpfDrawing.DrawRectangle(context, null, penDesignBorder, r);
            }
            if (container.HighlightState == StiHighlightState.None)
            {
                PaintBorder(container, context, r);
            }
            // Paint draws again onto the same translated context with an empty clip rectangle,
            // which adds markers, event and condition indicators, columns and children to the
            // image.
            StiPaintEventArgs pe = new StiPaintEventArgs(context, RectangleD.Empty);
            this.Paint(component, pe);
            // The transform is popped and the context closed before rendering, because the
            // visual's content is only complete once RenderOpen's context is closed.
            context.Pop();
            context.Close();
            return StiImageHelper.GetImage(visual, width, height);
        }

        /// <summary>
        /// Raises the painting event, draws the container's own appearance, raises the painted
        /// event, and then draws columns and children. Any context other than a WPF DrawingContext
        /// throws.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            StiContainer container = component as StiContainer;
            if (!(e.Context is DrawingContext))
            {
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }
            component.InvokePainting(component, e);
            DrawingContext dc = e.Context as DrawingContext;
            // A handler of the painting event can set Cancel to skip the container's own drawing.
            // Disabled containers are drawn only in the designer, and a rectangle with zero or
            // negative size draws nothing.
            if (!e.Cancel && (component.Enabled || component.IsDesigning))
            {
                Rect rect = StiRectangleHelper.RectangleDToRect(component.GetPaintRectangle(true, false));
                if ((rect.Width > 0.0) && (rect.Height > 0.0))
                {
                    if (((container.Brush is StiSolidBrush) && (((StiSolidBrush)container.Brush).Color == System.Drawing.Color.Transparent)) && (container.Report.Info.FillComponent && container.IsDesigning))
                    {
                        Color c = System.Windows.Media.Colors.White;
                        c.A = 150;
                        StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(c), null, rect);
                    }
                    else
                    {
                        StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(container.Brush), null, rect);
                    }
                    if (container.IsDesigning)
                    {
                        StiTextInfo ti = new StiTextInfo();
                        ti.Text = container.Name;
                        ti.Rect = rect;
                        ti.FontName = "Arial";
                        ti.FontSizeInPoints = 15.0;
                        ti.SetColor(System.Windows.Media.Colors.Gray);
                        StiTextHelper.DrawText(dc, ti);
                    }
                    // Markers are drawn only when the border does not already cover all four sides
                    // and no highlight state is active.
                    if ((container.HighlightState == StiHighlightState.None) && (container.Border.Side != StiBorderSides.All))
                    {
                        PaintMarkers(container, dc, rect);
                    }
                    if ((container.Border.Side == StiBorderSides.None) && container.IsDesigning)
                    {
                        Pen penDesignBorder = new Pen(Brushes.Gray, 1)
                        {
                            DashStyle = DashStyles.Dash
                        };
                        StiWpfDrawing.DrawRectangle(dc, null, penDesignBorder, rect);
                    }
                    // PaintBorder runs after the fill, caption and markers so the border lies on
                    // top of them.
                    if (container.HighlightState == StiHighlightState.None)
                    {
                        PaintBorder(container, dc, rect);
                    }
                    PaintEvents(container, dc, rect);
                    PaintConditions(container, dc, rect);
                }
            }
            // Cancel is reset before the painted event, so columns and children are painted even
            // when the painting event cancelled the container's own drawing or the container is
            // disabled.
            e.Cancel = false;
            component.InvokePainted(component, e);
            this.PaintColumns(component as StiContainer, e.Context as DrawingContext);
            this.PaintComponents(component as StiContainer, e);
        }
    }
}
