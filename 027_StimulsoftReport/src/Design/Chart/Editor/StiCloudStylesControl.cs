/*
 * Shows chart styles as thumbnail tiles in a two-column scrollable list, previews a style on the
 * chart while the pointer is over its tile, and applies it on a left click. FillDefaultStyles and
 * FillChartStyles split the available styles into a first group, shown at once, and an extra
 * group, shown after the show-more tile is clicked. BuildStyles renders one bitmap per style into
 * listStylesImages, and the paint and mouse handlers all address tiles by their position in that
 * list through stylesImagesSelectedIndex and stylesImagesMouseOverIndex. When the pointer leaves a
 * tile, a short timer puts back the style the chart had before the preview, unless another tile is
 * entered first. The constructor fills both style lists before BuildStyles, and Collect releases
 * the timer and the tile bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    using StiChartStyle = Stimulsoft.Report.Chart.StiChartStyle;

    [ToolboxItem(false)]
    public class StiCloudStylesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Extra styles that are rendered only after the show-more tile has been clicked and
        /// showMoreButton is false.
        /// </summary>
        private List<StiChartStyle> chartStyles = new List<StiChartStyle>();
        /// <summary>
        /// First group of styles, rendered ahead of the show-more tile: report chart styles, the
        /// fixed built-in set, and possibly the chart's current registered style.
        /// </summary>
        private List<StiChartStyle> defaultStyles = new List<StiChartStyle>();
        /// <summary>
        /// Tiles in drawing order; a tile's position in this list is the id that Draw compares with
        /// the selected and hover indexes.
        /// </summary>
        private List<StiStyleInfo> listStylesImages = new List<StiStyleInfo>();
        /// <summary>
        /// Chart style saved when a hover preview starts, so the timer can put it back; null while
        /// no preview is pending.
        /// </summary>
        private IStiChartStyle lastChartStyle;
        private Timer styleTimer;
        /// <summary>
        /// True until the show-more tile is clicked; decides whether BuildStyles adds that tile or
        /// renders chartStyles instead.
        /// </summary>
        private bool showMoreButton = true;
        private StiCloudChartForm chartWindow;
        /// <summary>
        /// Area type the current tiles were rendered for; BuildStyles skips re-rendering while it
        /// is unchanged and tiles exist.
        /// </summary>
        private Type lastAreaType;
        private int stylesImagesSelectedIndex;
        /// <summary>
        /// Index of the tile under the pointer, or -1 when none.
        /// </summary>
        private int stylesImagesMouseOverIndex;

        private IContainer components;
        public StiToolBar toolBar;
        private StiToolButton buttonAddChartStyle;
        private Panel pageStylesLeftPanel;
        private StiMouseScrollableControl panelStyles;
        #endregion

        #region Properties
        /// <summary>
        /// One tile in the style list: a rendered thumbnail with its caption, laid out at content
        /// coordinates X and Y that do not include scrolling.
        /// </summary>
        private class StiStyleInfo
        {
            #region Properties
            public Bitmap Bitmap { get; set; }

            public StiChartStyle Style { get; set; }

            public StiCloudStylesControl StylesControl { get; set; }

            public int X { get; set; }

            public int Y { get; set; }

            public int Width { get; set; } = StiScale.I(86);

            public int Height { get; set; } = StiScale.I(102);

            public string Text { get; set; }
            #endregion

            #region Methods
            /// <summary>
            /// Paints the tile at its scrolled position; id is the tile's list position and is
            /// compared with the owner's selected and hover indexes.
            /// </summary>
            public virtual void Draw(Graphics g, Font font, int id)
            {
                // Subtracting the scroll value turns content coordinates into panel coordinates,
                // so a tile at Y 216 with the bar at 100 is drawn at 116.
                var rect = new Rectangle(X, Y - StylesControl.panelStyles.VScrollBar.Value, Width, Height);

                // The selected tile gets a fill and a border, a hovered one only the fill; when
                // both apply, the selected look wins.
                if (id == StylesControl.stylesImagesSelectedIndex)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    using (var pen = new Pen(Color.FromArgb(43, 87, 154)))
                    {
                        g.DrawRectangle(pen, rect);
                    }
                }
                else if (id == StylesControl.stylesImagesMouseOverIndex)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }

                // The 80×80 thumbnail is inset by 3 inside the 86×102 tile, leaving room below it
                // for the caption.
                var imgRect = new Rectangle(rect.X + StiScale.I3, rect.Y + StiScale.I3, StiScale.I(80), StiScale.I(80));
                g.DrawImage(Bitmap, imgRect);

                // Caption sits 3 below the thumbnail in a 14-high band, centred horizontally.
                var textRect = new RectangleF(X + StiScale.I3, imgRect.Bottom + StiScale.I3, StiScale.I(80), StiScale.I(14));
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    g.DrawString(Text, font, Brushes.Black, textRect, stringFormat);
                }
            }
            #endregion

            /// <summary>
            /// style is null for the show-more tile; then Text stays unset here and the subclass
            /// supplies it.
            /// </summary>
            public StiStyleInfo(StiCloudStylesControl stylesControl, Bitmap bitmap, StiChartStyle style, int x, int y)
            {
                this.StylesControl = stylesControl;
                this.Bitmap = bitmap;
                this.Style = style;
                this.X = x;
                this.Y = y;

                if (style != null)
                {
                    // Report-based styles are captioned with the report style's name; other styles
                    // with their ServiceName.
                    var text = style is StiCustomStyle ? ((StiCustomStyleCoreXF)((StiCustomStyle)style).Core).ReportStyleName : style.ServiceName;
                    this.Text = text;
                }
            }
        }

        /// <summary>
        /// Tile that reveals the extra styles; it carries no bitmap or style, so the hover preview
        /// and the click handler treat it apart by type.
        /// </summary>
        private class StiShowMoreButton : StiStyleInfo
        {
            #region Methods
            /// <summary>
            /// Draws a bordered box inset by 5 with centred text instead of a thumbnail; it has no
            /// selected state, only the hover fill.
            /// </summary>
            public override void Draw(Graphics g, Font font, int id)
            {
                var rect = new Rectangle(X, Y - StylesControl.panelStyles.VScrollBar.Value, Width, Height);

                if (id == StylesControl.stylesImagesMouseOverIndex)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }

                var imgRect = new Rectangle(rect.X + StiScale.I5, rect.Y + StiScale.I5, rect.Width - StiScale.I10, rect.Height - StiScale.I10);
                using (var pen = new Pen(Color.FromArgb(255, 190, 190, 190)))
                {
                    g.DrawRectangle(pen, imgRect);
                }

                using (var stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    g.DrawString(Text, font, Brushes.Black, imgRect, stringFormat);
                }
            }
            #endregion

            /// <summary>
            /// The caller picks the width so the tile can span both columns or fill one; the height
            /// is fixed at 40.
            /// </summary>
            public StiShowMoreButton(StiCloudStylesControl stylesControl, string text, int x, int y, int width) : base(stylesControl, null, null, x, y)
            {
                this.Text = text;
                this.Width = width;
                this.Height = StiScale.I(40);
            }
        }
        #endregion

        #region Collect
        /// <summary>
        /// Unhooks and disposes the timer, disposes every tile bitmap and drops the tile list.
        /// </summary>
        internal void Collect()
        {
            if (styleTimer != null)
            {
                styleTimer.Tick -= StyleTimer_Tick;
                styleTimer.Dispose();
                styleTimer = null;
            }

            if (listStylesImages != null)
            {
                foreach (var styleInfo in listStylesImages)
                {
                    if (styleInfo.Bitmap != null)
                    {
                        styleInfo.Bitmap.Dispose();
                        styleInfo.Bitmap = null;
                    }
                }
                listStylesImages.Clear();
                listStylesImages = null;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonAddChartStyle.Text = StiLocalization.Get("FormStyleDesigner", "title");
        }

        /// <summary>
        /// Swaps the toolbar button image for a version resized by StiImageResizer.
        /// </summary>
        private void DoScaling()
        {
            this.buttonAddChartStyle.Image = StiImageResizer.GetImage(this.buttonAddChartStyle.Image, true);
        }

        /// <summary>
        /// Rebuilds the first group from scratch: each chart style in the report is wrapped in a
        /// StiCustomStyle bound to it, the wrapped styles are sorted by ServiceName, then the fixed
        /// built-in set follows in descending number order.
        /// </summary>
        private void FillDefaultStyles()
        {
            this.defaultStyles.Clear();

            #region Report Styles
            foreach (StiBaseStyle style in this.chartWindow.Chart.Report.Styles)
            {
                if (style is Stimulsoft.Report.StiChartStyle)
                {
                    var customStyle = new StiCustomStyle(style.Name);
                    customStyle.CustomCore.ReportChartStyle = style as Stimulsoft.Report.StiChartStyle;
                    this.defaultStyles.Add(customStyle);
                }
            }
            if (this.defaultStyles.Count > 0) this.defaultStyles = this.defaultStyles.OrderBy(x => x.ServiceName).ToList();
            #endregion

            #region Default styles
            // This fixed set matches exactly the types that FillChartStyles skips, so no style
            // lands in both groups from the registry.
            this.defaultStyles.Add(new StiStyle34());
            this.defaultStyles.Add(new StiStyle33());
            this.defaultStyles.Add(new StiStyle32());
            this.defaultStyles.Add(new StiStyle31());
            this.defaultStyles.Add(new StiStyle30());
            this.defaultStyles.Add(new StiStyle29());
            this.defaultStyles.Add(new StiStyle27());
            this.defaultStyles.Add(new StiStyle26());
            this.defaultStyles.Add(new StiStyle25());
            this.defaultStyles.Add(new StiStyle24());
            this.defaultStyles.Add(new StiStyle21());
            #endregion
        }

        /// <summary>
        /// Splits the enabled registered styles, taken in descending ServiceName order, into the
        /// extra group; it runs only once because it returns when chartStyles already holds items.
        /// </summary>
        private void FillChartStyles()
        {
            if (this.chartStyles.Count != 0) return;

            // With no chart style there is nothing to match, so the flag starts true and every
            // remaining style goes to the extra group.
            var needDefaultStyle = this.chartWindow.Chart.Style == null;

            foreach (var style in StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).OrderByDescending(x => x.ServiceName))
            {
                if (style is StiStyle21)
                    continue;

                if (style is StiStyle24)
                    continue;
                if (style is StiStyle25)
                    continue;
                if (style is StiStyle26)
                    continue;
                if (style is StiStyle27)
                    continue;
                if (style is StiStyle29)
                    continue;
                if (style is StiStyle30)
                    continue;
                if (style is StiStyle31)
                    continue;
                if (style is StiStyle32)
                    continue;
                if (style is StiStyle33)
                    continue;
                if (style is StiStyle34)
                    continue;

                // The first registered style that matches the chart's current style is appended to
                // the first group so it is visible without show more; after that the flag is set
                // and later matches go to the extra group.
                if (!needDefaultStyle)
                {
                    if (this.chartWindow.Chart.Style.CompareChartStyle(style))
                    {
                        this.defaultStyles.Add(style);
                        needDefaultStyle = true;
                    }
                    else
                    {
                        this.chartStyles.Add(style);
                    }
                }
                else
                {
                    this.chartStyles.Add(style);
                }
            }
        }

        /// <summary>
        /// Renders a thumbnail for each style into a two-column grid, marks the tile matching the
        /// chart's style as selected and sets the scroll height; it re-renders only when there are
        /// no tiles or the chart area type has changed.
        /// </summary>
        internal void BuildStyles()
        {
            // Reset before the early return, so the hover index is 0 even when the existing tiles
            // are kept.
            this.stylesImagesMouseOverIndex = 0;

            if ((listStylesImages.Count > 0) && (lastAreaType == this.chartWindow.Chart.Area.GetType())) return;

            // Old bitmaps are disposed before the list is emptied so their GDI resources are
            // freed.
            if (listStylesImages.Count > 0)
            {
                foreach (var styleInfo in listStylesImages)
                {
                    if (styleInfo.Bitmap != null)
                    {
                        styleInfo.Bitmap.Dispose();
                        styleInfo.Bitmap = null;
                    }
                }
                listStylesImages.Clear();
            }

            this.lastAreaType = this.chartWindow.Chart.Area.GetType();

            // One chart object is reused for every thumbnail; each pass replaces its style and
            // draws it into a new 80×80 bitmap.
            var objChart = StiSimpleChartHelper.GetSimpleChart(this.chartWindow.Chart);

            int x = 0;
            int y = StiScale.I2;
            int width = StiScale.I(80);
            int height = StiScale.I(80);
            bool defaultSet = false;
            int index = 0;
            int cntItemsInRow = 0;

            #region Build styles
            foreach (StiChartStyle chartStyle in this.defaultStyles)
            {
                // A clone goes onto objChart, so the style object kept in the tile is not the one
                // attached to the drawing chart.
                objChart.Style = (StiChartStyle)chartStyle.Clone();
                objChart.Core.ApplyStyle(objChart.Style);
                var r = new RectangleF(0, 0, width, height);
                var bmp = new Bitmap(width, height);
                using (var g = Graphics.FromImage(bmp))
                {
                    objChart.DrawChart(g, r, false, false);
                }

                this.listStylesImages.Add(new StiStyleInfo(this, bmp, chartStyle, x, y));

                // Only the first matching tile becomes selected; when none matches,
                // stylesImagesSelectedIndex keeps its earlier value.
                if (!defaultSet && (this.chartWindow.Chart.Style != null) && this.chartWindow.Chart.Style.CompareChartStyle(chartStyle))
                {
                    this.stylesImagesSelectedIndex = index;
                    defaultSet = true;
                }

                // Tiles alternate between columns: tile 0 at (0, 2), tile 1 at (91, 2), tile 2 at
                // (0, 109), tile 3 at (91, 109).
                if (cntItemsInRow % 2 == 0)
                    x += StiScale.I(91);
                else
                {
                    x = 0;
                    y += StiScale.I(107);
                }

                cntItemsInRow++;
                index++;
            }

            if (this.showMoreButton)
            {
                int widthButton, yMore = y;
                // x is 0 when the last row is full, so the button spans both columns at 177 wide;
                // otherwise it fills the right column at 86 wide, moved down 26 to sit beside the
                // last thumbnail.
                if (x == 0)
                {
                    widthButton = StiScale.I(177);
                }
                else
                {
                    widthButton = StiScale.I(86);
                    yMore += StiScale.I(26);
                }
                var styleInfo = new StiShowMoreButton(this, StiLocalization.Get("Buttons", "ShowMore"), x, yMore, widthButton);
                this.listStylesImages.Add(styleInfo);
            }
            else if (this.chartStyles != null)
            {
                foreach (StiChartStyle chartStyle in this.chartStyles)
                {
                    objChart.Style = (StiChartStyle)chartStyle.Clone();
                    objChart.Core.ApplyStyle(objChart.Style);
                    var r = new RectangleF(0, 0, width, height);
                    var bmp = new Bitmap(width, height);
                    using (var g = Graphics.FromImage(bmp))
                    {
                        objChart.DrawChart(g, r, false, false);
                    }

                    this.listStylesImages.Add(new StiStyleInfo(this, bmp, chartStyle, x, y));

                    if (!defaultSet && (this.chartWindow.Chart.Style != null) && this.chartWindow.Chart.Style.CompareChartStyle(chartStyle))
                    {
                        this.stylesImagesSelectedIndex = index;
                        defaultSet = true;
                    }

                    if (cntItemsInRow % 2 == 0)
                        x += StiScale.I(91);
                    else
                    {
                        x = 0;
                        y += StiScale.I(107);
                    }

                    cntItemsInRow++;
                    index++;
                }
            }
            #endregion

            // The scroll height allows 121 per pair of entries, counting the show-more tile. For
            // example, 11 styles plus show-more give 12 entries, so 6 × 121. An odd count rounds
            // up, so the last half-filled row is counted too.
            int controlStyles = StiScale.I(121) * ((listStylesImages.Count + 1) / 2);
            this.panelStyles.ScrollHeight = controlStyles;
            this.panelStyles.Invalidate();
        }

        /// <summary>
        /// Clears the chart form's property grid selection.
        /// </summary>
        internal void CheckPropertyGridValue()
        {
            this.chartWindow.PropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Stop then Start restarts the 70 ms interval, so the revert happens only if the pointer
        /// stays off every style tile that long.
        /// </summary>
        private void ButtonStyleMouseLeave()
        {
            if (this.styleTimer != null)
            {
                this.styleTimer.Stop();
                this.styleTimer.Start();
            }
        }

        /// <summary>
        /// Previews the hovered style on the chart; stopping the timer first cancels a pending
        /// revert from the tile just left, which avoids a flicker back to the old style between
        /// tiles.
        /// </summary>
        private void ButtonStyleMouseEnter(StiStyleInfo info)
        {
            this.styleTimer.Stop();

            var showMoreButton = info as StiShowMoreButton;
            if (showMoreButton != null) return;

            // The original style is saved only when no preview is pending, so moving across
            // several tiles still reverts to the style from before the first one.
            if (this.lastChartStyle == null)
            {
                this.lastChartStyle = this.chartWindow.Chart.Style;
            }
            var style = (StiChartStyle)info.Style.Clone();
            this.chartWindow.Chart.Style = style;
            var customStyle = style as StiCustomStyle;
            // A report-based style also sets CustomStyleName from the bound report style's name.
            if (customStyle != null)
            {
                this.chartWindow.Chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;
            }
            this.chartWindow.Chart.Core.ApplyStyle(this.chartWindow.Chart.Style);
            this.chartWindow.UpdateSample();
        }

        /// <summary>
        /// Restores the style saved before the preview and clears the saved value, so a second tick
        /// does nothing.
        /// </summary>
        private void StyleTimer_Tick(object sender, EventArgs e)
        {
            this.styleTimer.Stop();

            if (this.lastChartStyle == null) return;
            var style = (StiChartStyle)this.lastChartStyle;
            this.lastChartStyle = null;
            this.chartWindow.Chart.Style = style;

            var customStyle = style as StiCustomStyle;
            if (customStyle != null)
            {
                // Unlike the preview path, this checks for a missing bound report style and then
                // writes null as the name.
                this.chartWindow.Chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle != null ? customStyle.CustomCore.ReportChartStyle.Name : null;
            }

            this.chartWindow.Chart.Core.ApplyStyle(this.chartWindow.Chart.Style);
            this.chartWindow.UpdateSample();
        }

        /// <summary>
        /// After the style designer is invoked, the report styles are read again and the tiles
        /// rebuilt.
        /// </summary>
        private void ButtonAddChartStyle_Click(object sender, EventArgs e)
        {
            StiActions.Style.InvokeStyleDesigner((StiDesignerControl)this.chartWindow.OriginalChart.Report.Designer.DesignerControl);
            // Emptying the tile list stops BuildStyles from taking its early return when the area
            // type is unchanged.
            this.listStylesImages.Clear();
            FillDefaultStyles();
            this.BuildStyles();
        }

        /// <summary>
        /// Draws every tile with one Arial 8 font created for this paint and disposed afterwards,
        /// passing each tile its list position as id.
        /// </summary>
        private void PanelStyles_Paint(object sender, PaintEventArgs e)
        {
            if (listStylesImages == null || listStylesImages.Count == 0) return;

            var g = e.Graphics;

            int id = 0;
            using (var font = new Font("Arial", 8))
            {
                foreach (var styleInfo in listStylesImages)
                {
                    styleInfo.Draw(g, font, id);
                    id++;
                }
            }
        }

        /// <summary>
        /// Hit-tests tiles in list order using the same scroll shift as Draw; only the first tile
        /// under the pointer is handled.
        /// </summary>
        private void PanelStyles_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            int index = 0;
            foreach (var styleInfo in listStylesImages)
            {
                var rect = new Rectangle(styleInfo.X, styleInfo.Y - this.panelStyles.VScrollBar.Value, styleInfo.Width, styleInfo.Height);
                if (rect.Contains(e.X, e.Y))
                {
                    var showMoreButton = styleInfo as StiShowMoreButton;
                    if (showMoreButton != null)
                    {
                        // The show-more tile goes away for good: the tiles are dropped and
                        // BuildStyles renders the extra group in its place.
                        this.showMoreButton = false;

                        if (listStylesImages.Count > 0)
                        {
                            foreach (var tmpStyleInfo in listStylesImages)
                            {
                                if (tmpStyleInfo.Bitmap != null)
                                {
                                    tmpStyleInfo.Bitmap.Dispose();
                                    tmpStyleInfo.Bitmap = null;
                                }
                            }
                            listStylesImages.Clear();
                        }

                        BuildStyles();
                    }
                    else if (stylesImagesSelectedIndex != index)
                    {
                        // Stopping the timer and clearing the saved style commit the click, so a
                        // pending hover revert cannot undo it.
                        this.styleTimer.Stop();
                        this.lastChartStyle = null;
                        this.stylesImagesSelectedIndex = index;
                        this.panelStyles.Invalidate();

                        // Clicking the tile that is already selected falls through without
                        // changes, because of the index check above.
                        var chartStyle = (StiChartStyle)styleInfo.Style.Clone();
                        this.chartWindow.Chart.Style = chartStyle;
                        var customStyle = this.chartWindow.Chart.Style as StiCustomStyle;
                        if (customStyle != null)
                        {
                            this.chartWindow.Chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;
                        }
                        this.chartWindow.Chart.Core.ApplyStyle(this.chartWindow.Chart.Style);
                        this.chartWindow.UpdateSample();
                    }
                    return;
                }
                else
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// Tracks the tile under the pointer; a new index starts a preview, and leaving all tiles
        /// schedules the revert once, after which the index is -1.
        /// </summary>
        private void PanelStyles_MouseMove(object sender, MouseEventArgs e)
        {
            int index = 0;
            foreach (var styleInfo in listStylesImages)
            {
                var rect = new Rectangle(styleInfo.X, styleInfo.Y - this.panelStyles.VScrollBar.Value, styleInfo.Width, styleInfo.Height);
                if (rect.Contains(e.X, e.Y))
                {
                    // The preview starts only when the hovered tile changes, not on every move
                    // within the same tile.
                    if (stylesImagesMouseOverIndex != index)
                    {
                        stylesImagesMouseOverIndex = index;
                        this.ButtonStyleMouseEnter(styleInfo);
                        this.panelStyles.Invalidate();
                    }
                    return;
                }
                else
                {
                    index++;
                }
            }

            // Reached when the pointer is over a gap or below the last tile; the -1 check keeps
            // the revert from being scheduled again on each move.
            if (stylesImagesMouseOverIndex != -1)
            {
                this.ButtonStyleMouseLeave();
                stylesImagesMouseOverIndex = -1;
                this.panelStyles.Invalidate();
            }
        }

        /// <summary>
        /// Leaving the panel schedules the revert the same way as moving off every tile.
        /// </summary>
        private void PanelStyles_MouseLeave(object sender, EventArgs e)
        {
            if (stylesImagesMouseOverIndex != -1)
            {
                this.ButtonStyleMouseLeave();
                stylesImagesMouseOverIndex = -1;
                this.panelStyles.Invalidate();
            }
        }

        /// <summary>
        /// Draws a dotted vertical separator on the left panel's right edge, one pixel inside it so
        /// it stays visible.
        /// </summary>
        private void PanelStylesLeftPanel_Paint(object sender, PaintEventArgs e)
        {
            var panel = (Panel)sender;
            using (var pen = new Pen(Color.FromArgb(170, 170, 170)))
            {
                // Dash pattern of 1 drawn and 2 skipped gives the dotted look.
                pen.DashPattern = new float[] { 1, 2 };
                var point1 = new Point(panel.Width - 1, 0);
                var point2 = new Point(panel.Width - 1, panel.Height);
                e.Graphics.DrawLine(pen, point1, point2);
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar with the style designer button and the left panel that holds
        /// panelStyles, and wires the panel's paint and mouse events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCloudStylesControl));
            this.toolBar = new Stimulsoft.Controls.StiToolBar();
            this.pageStylesLeftPanel = new System.Windows.Forms.Panel();
            this.panelStyles = new Stimulsoft.Report.Design.Controls.StiMouseScrollableControl();
            this.buttonAddChartStyle = new Stimulsoft.Controls.StiToolButton();
            this.toolBar.SuspendLayout();
            this.pageStylesLeftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Controls.Add(this.buttonAddChartStyle);
            this.toolBar.ControlStyle = Stimulsoft.Controls.StiControlStyle.Flat;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Bottom;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.toolBar.Size = new System.Drawing.Size(500, 28);
            this.toolBar.TabIndex = 5;
            this.toolBar.Text = "stiToolBar1";
            // 
            // pageStylesLeftPanel
            // 
            this.pageStylesLeftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pageStylesLeftPanel.BackColor = System.Drawing.Color.White;
            this.pageStylesLeftPanel.Controls.Add(this.panelStyles);
            this.pageStylesLeftPanel.Location = new System.Drawing.Point(0, 30);
            this.pageStylesLeftPanel.Name = "pageStylesLeftPanel";
            this.pageStylesLeftPanel.Size = new System.Drawing.Size(205, 470);
            this.pageStylesLeftPanel.TabIndex = 6;
            this.pageStylesLeftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelStylesLeftPanel_Paint);
            // 
            // panelStyles
            // 
            this.panelStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelStyles.AutoScroll = true;
            this.panelStyles.BackColor = System.Drawing.Color.White;
            this.panelStyles.Font = new System.Drawing.Font("Arial", 8F);
            this.panelStyles.ForeColor = System.Drawing.Color.Black;
            this.panelStyles.Location = new System.Drawing.Point(0, 0);
            this.panelStyles.Name = "panelStyles";
            this.panelStyles.ScrollHeight = 0;
            this.panelStyles.ScrollWidth = 0;
            this.panelStyles.Size = new System.Drawing.Size(200, 470);
            this.panelStyles.TabIndex = 0;
            this.panelStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelStyles_Paint);
            this.panelStyles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelStyles_MouseDown);
            this.panelStyles.MouseLeave += new System.EventHandler(this.PanelStyles_MouseLeave);
            this.panelStyles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelStyles_MouseMove);
            // 
            // buttonAddChartStyle
            // 
            this.buttonAddChartStyle.AutoSize = true;
            this.buttonAddChartStyle.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddChartStyle.Draw3DButton = false;
            this.buttonAddChartStyle.DropDownMenu = null;
            this.buttonAddChartStyle.HotDragDrop = false;
            this.buttonAddChartStyle.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddChartStyle.Image")));
            this.buttonAddChartStyle.Location = new System.Drawing.Point(12, 3);
            this.buttonAddChartStyle.Name = "buttonAddChartStyle";
            this.buttonAddChartStyle.Size = new System.Drawing.Size(103, 22);
            this.buttonAddChartStyle.TabIndex = 1;
            this.buttonAddChartStyle.Text = "Style Designer";
            this.buttonAddChartStyle.UseVisualStyleBackColor = false;
            this.buttonAddChartStyle.Click += new System.EventHandler(this.ButtonAddChartStyle_Click);
            // 
            // StiCloudStylesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pageStylesLeftPanel);
            this.Controls.Add(this.toolBar);
            this.Name = "StiCloudStylesControl";
            this.Size = new System.Drawing.Size(500, 500);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.pageStylesLeftPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters here: FillChartStyles may append to the first group, so FillDefaultStyles
        /// must run first, and BuildStyles needs both groups filled.
        /// </summary>
        public StiCloudStylesControl(StiCloudChartForm chartWindow)
        {
            this.chartWindow = chartWindow;
            this.InitializeComponent();
            // In design mode the chart window is not used, so the style lists, timer and tiles are
            // not set up.
            if (this.DesignMode) return;

            this.FillDefaultStyles();
            this.FillChartStyles();

            // The timer must exist before any mouse event, since ButtonStyleMouseEnter and the
            // click handler call Stop on it without a null check.
            this.styleTimer = new Timer { Interval = 70 };
            this.styleTimer.Tick += StyleTimer_Tick;

            this.Localize();
            this.BuildStyles();
            this.DoScaling();
        }
        #endregion
    }
}
