using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    /// <summary>
    /// One rendered page in the viewer's view: the sheet (its brush and an outline that marks the
    /// active page) and, once rendered, a visual for each component of the page, laid out in
    /// hundredths of an inch and scaled by the zoom. Bookmark and find-result marks are drawn over
    /// the components.
    /// </summary>
    public class StiPageVisual : Canvas
    {
        #region Fields
        private readonly IStiViewerControl viewer;
        private readonly StiPageInfo pageInfo;
        private readonly double left;
        private readonly Canvas content = new Canvas();
        private readonly Canvas marks = new Canvas();
        private readonly Border sheet = new Border();
        private Canvas contentHost;
        private double zoom = 1;
        private bool isActivePage;
        #endregion

        #region Properties
        /// <summary>
        /// The visual of each component drawn on the page; each component visual adds itself.
        /// </summary>
        internal Dictionary<StiComponent, StiComponentVisual> Visuals { get; } = new Dictionary<StiComponent, StiComponentVisual>();

        public bool IsPageContentRendered { get; private set; }

        public bool IsActivePage
        {
            get
            {
                return isActivePage;
            }
            set
            {
                isActivePage = value;
                sheet.BorderBrush = value ? Brushes.DodgerBlue : Brushes.DarkGray;
                sheet.BorderThickness = new Thickness(value ? 2 : 1);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the visuals of the page's components, once.
        /// </summary>
        public void RenderPageContent()
        {
            if (IsPageContentRendered || pageInfo.Page == null)
                return;

            var page = pageInfo.Page;
            if (page.Report != null && page.Report.RenderedPages.CacheMode)
                page.Report.RenderedPages.GetPage(page);

            AddComponents(page, contentHost ?? content);
            IsPageContentRendered = true;

            if (pageInfo.BookmarkComponent != null)
                ShowBookmark();

            ShowFindResults();
        }

        private void AddComponents(StiContainer container, Canvas parent)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (!comp.Enabled)
                    continue;

                var visual = CreateVisual(comp);
                if (visual == null)
                    continue;

                parent.Children.Add(visual);

                // The children of a container stand at places relative to it.
                if (comp is StiContainer childContainer && !(comp is StiPage))
                    AddComponents(childContainer, visual);
            }
        }

        private StiComponentVisual CreateVisual(StiComponent comp)
        {
            switch (comp)
            {
                case StiTextInCells textInCells:
                    return new StiTextInCellsVisual(this, textInCells);

                case StiText text:
                    return new StiTextVisual(this, text);

                case StiZipCode zipCode:
                    return new StiZipCodeVisual(this, zipCode);

                case StiImage image:
                    return new StiImageVisual(this, image);

                case StiCheckBox checkBox:
                    return new StiCheckBoxVisual(this, checkBox);

                case StiShape shape:
                    return new StiShapeVisual(this, shape);

                case StiBarCode barCode:
                    return new StiBarCodeVisual(this, barCode);

                case StiMathFormula mathFormula:
                    return new StiMathFormulaVisual(this, mathFormula);

                case StiElectronicSignature signature:
                    return new StiElectronicSignatureVisual(this, signature);

                case StiHorizontalLinePrimitive line:
                    return new StiHorizontalLinePrimitiveVisual(this, line);

                case StiSparkline sparkline:
                    return new StiSparklineVisual(this, sparkline);

                case Stimulsoft.Report.Chart.StiChart chart:
                    return new StiChartVisual(this, chart, viewer as Stimulsoft.Report.Viewer.Avalonia.Viewer.StiViewerControl);

                case Stimulsoft.Report.Gauge.StiGauge gauge:
                    return new StiGaugeVisual(this, gauge, viewer as Stimulsoft.Report.Viewer.Avalonia.Viewer.StiViewerControl);

                case Stimulsoft.Report.Maps.StiMap map:
                    return new StiMapVisual(this, map, viewer as Stimulsoft.Report.Viewer.Avalonia.Viewer.StiViewerControl);

                case StiContainer container:
                    return new StiContainerVisual(this, container);
            }

            return null;
        }

        /// <summary>
        /// Places the page in the view: 'top' is the zoomed place of its top edge.
        /// </summary>
        public void UpdateZoomAndPosition(double zoom, double top)
        {
            this.zoom = zoom;

            this.Width = pageInfo.Width * zoom;
            this.Height = pageInfo.Height * zoom;

            sheet.Width = this.Width;
            sheet.Height = this.Height;

            var scale = new ScaleTransform(zoom, zoom);
            content.RenderTransform = scale;
            marks.RenderTransform = scale;

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }

        /// <summary>
        /// Follows a change of the page's top (a page above it was removed).
        /// </summary>
        public void UpdateTopPosition()
        {
            Canvas.SetTop(this, pageInfo.Top * zoom);
        }

        public void ShowBookmark()
        {
            RemoveBookmark();

            var comp = pageInfo.BookmarkComponent;
            if (comp == null || !IsPageContentRendered)
                return;

            AddMark(comp, Brushes.Red, null, "bookmark");
        }

        public void RemoveBookmark()
        {
            RemoveMarks("bookmark");
        }

        public void ShowFindResults()
        {
            RemoveFindResults();

            if (pageInfo.Page == null || !IsPageContentRendered)
                return;

            // The find helper marks the components it found (Show) and the current one (Active).
            foreach (StiComponent comp in pageInfo.Page.GetComponents())
            {
                if (comp.HighlightState != StiHighlightState.Show && comp.HighlightState != StiHighlightState.Active)
                    continue;

                var isCurrent = comp.HighlightState == StiHighlightState.Active;
                AddMark(comp, isCurrent ? Brushes.OrangeRed : Brushes.Orange,
                    new SolidColorBrush(Colors.Yellow, isCurrent ? 0.45 : 0.25), "find");
            }
        }

        public void RemoveFindResults()
        {
            RemoveMarks("find");
        }

        private void AddMark(StiComponent comp, IBrush stroke, IBrush fill, string tag)
        {
            var page = comp.Page ?? pageInfo.Page;
            var rect = comp.GetPaintRectangle(true, false);

            var mark = new Rectangle
            {
                Width = rect.Width,
                Height = rect.Height,
                Stroke = stroke,
                StrokeThickness = 2,
                Fill = fill,
                IsHitTestVisible = false,
                Tag = tag
            };
            Canvas.SetLeft(mark, page.Unit.ConvertToHInches(page.Margins.Left) + rect.X);
            Canvas.SetTop(mark, page.Unit.ConvertToHInches(page.Margins.Top) + rect.Y);

            marks.Children.Add(mark);
        }

        private void RemoveMarks(string tag)
        {
            for (var index = marks.Children.Count - 1; index >= 0; index--)
            {
                if (marks.Children[index]?.Tag as string == tag)
                    marks.Children.RemoveAt(index);
            }
        }
        #endregion

        #region Constructors
        public StiPageVisual(IStiViewerControl viewer, StiPageInfo pageInfo, double left)
        {
            this.viewer = viewer;
            this.pageInfo = pageInfo;
            this.left = left;
            this.ClipToBounds = true;

            var page = pageInfo.Page;
            var color = page?.Brush != null ? Base.Drawing.StiBrush.ToColor(page.Brush) : System.Drawing.Color.Transparent;
            sheet.Background = color.A == 0
                ? Brushes.White
                : new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            this.Children.Add(sheet);

            // The components stand inside the page's margins; the marks are placed on the whole sheet.
            content.RenderTransformOrigin = RelativePoint.TopLeft;
            marks.RenderTransformOrigin = RelativePoint.TopLeft;
            if (page != null)
            {
                var offset = new Canvas
                {
                    RenderTransform = new TranslateTransform(
                        page.Unit.ConvertToHInches(page.Margins.Left),
                        page.Unit.ConvertToHInches(page.Margins.Top))
                };
                content.Children.Add(offset);
                contentHost = offset;
            }
            this.Children.Add(content);
            this.Children.Add(marks);

            IsActivePage = false;
            UpdateZoomAndPosition(viewer?.Report?.Info.Zoom ?? 1, pageInfo.Top);
        }
        #endregion
    }
}
