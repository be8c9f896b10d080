/*
 * Chart designer panel where the user picks a series-labels type from a grid of preview thumbnails
 * and edits label conditions on a second tab. BuildLabels draws each enabled labels type that the
 * chart area accepts onto a bitmap, using a simplified copy of the chart, and records its position
 * in listLabelsImages. The paint, move and click handlers rebuild the same rectangles, shifted by
 * the vertical scroll value. Hovering previews a type on the live chart, and leaving starts a 70
 * ms timer that puts the remembered labels back. Clicking commits the type. Collect releases the
 * timer and bitmaps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Chart.Editor;

namespace Stimulsoft.Report.Chart.Design
{
    [ToolboxItem(false)]
    public partial class StiCloudLabelsControl : UserControl, IStiVisualThemeControl
    {
        #region StiLabelInfo
        /// <summary>
        /// One thumbnail cell. BuildLabels passes the cell size (e.g. 86x116) as Width/Height, used
        /// for hit testing and highlight, and the bitmap size (e.g. 80x80) as
        /// ImageWidth/ImageHeight, used for drawing the preview.
        /// </summary>
        public struct StiLabelInfo
        {
            #region Properties
            public Bitmap Bitmap { get; set; }

            public StiSeriesLabels SeriesLabels { get; set; }

            public int ImageWidth { get; set; }

            public int ImageHeight { get; set; }

            /// <summary>
            /// X and Y are unscrolled panel coordinates; every consumer subtracts the vertical
            /// scroll value from Y.
            /// </summary>
            public int X { get; set; }

            public int Y { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }
            #endregion

            public StiLabelInfo(Bitmap bitmap, StiSeriesLabels seriesLabels,
                int x, int y, int width, int height, int imageWidth, int imageHeight)
            {
                this.Bitmap = bitmap;
                this.SeriesLabels = seriesLabels;
                this.X = x;
                this.Y = y;
                this.Width = width;
                this.Height = height;
                this.ImageWidth = imageWidth;
                this.ImageHeight = imageHeight;
            }
        }
        #endregion

        #region Fields
        private StiCloudChartForm chartWindow;
        private StiCloudChartConditionsCollectionControl conditionsCollectionControl;
        /// <summary>
        /// The area and style types last used by BuildLabels; while both match and thumbnails
        /// exist, the rebuild is skipped.
        /// </summary>
        private Type lastAreaType;
        private Type lastStyleType;
        /// <summary>
        /// Set the first time the conditions tab opens, so the conditions editor is initialised
        /// only once.
        /// </summary>
        private IStiSeriesLabels lastSeriesLabels;
        private List<StiLabelInfo> listLabelsImages;
        /// <summary>
        /// -1 means no thumbnail matches the chart's current labels type.
        /// </summary>
        private int labelsImagesSelectedIndex;
        /// <summary>
        /// -1 means the pointer is over no thumbnail.
        /// </summary>
        private int labelsImagesMouseOverIndex;
        private System.Windows.Forms.Timer timerLabels;
        /// <summary>
        /// The chart's labels as they were before the current hover preview began; null when no
        /// preview is pending.
        /// </summary>
        private IStiSeriesLabels lastMouseEnterSeriesLabels = null;
        #endregion

        #region Constructors
        public StiCloudLabelsControl(StiCloudChartForm chartWindow)
        {
            this.chartWindow = chartWindow;
            InitializeComponent();

            // In the designer the control stops here, so timerLabels stays null and no thumbnails
            // are built.
            if (this.DesignMode) return;

            // The interval is the delay between leaving a thumbnail and restoring the remembered
            // labels in timerLabelsTick.
            this.timerLabels = new System.Windows.Forms.Timer { Interval = 70 };
            this.timerLabels.Tick += this.timerLabelsTick;

            Localize();
            BuildLabels();
            this.TabControl.SelectedIndex = 0;
            DoScaling();
        }
        #endregion

        #region Methods
        public virtual void RefreshThemeColors()
        {

        }

        private void Localize()
        {
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");
            this.pageConditions.Text = StiLocalization.Get("Chart", "ChartConditionsCollectionForm");
        }

        private void DoScaling()
        {
            // The right dock padding equals the title strip width, so the pages do not sit under
            // the titles drawn on the right.
            this.TabControl.DockPadding.Right = this.TabControl.TitleWidth = StiScaleUI.XXI(110);

            this.pageCommon.Image = StiReportDesignImages.Tasks.ChartSeriesLabelsCommon(StiImageSize.Size24, true);
            this.pageConditions.Image = StiReportDesignImages.Tasks.ChartConditions(StiImageSize.Size24, true);
        }

        public void Save()
        {
            // Conditions are written back only when the conditions tab has been opened, because
            // that is the only place the editor control is created.
            if (chartWindow.Chart.SeriesLabels != null && conditionsCollectionControl != null)
                ((StiSeriesLabels)chartWindow.Chart.SeriesLabels).Conditions = conditionsCollectionControl.GetConditions();
        }       

        internal void Collect()
        {
            // After this the control has no timer or thumbnails; BuildLabels creates a new empty
            // list if called again.
            if (this.timerLabels != null)
            {
                this.timerLabels.Tick -= this.timerLabelsTick;
                this.timerLabels.Dispose();
                this.timerLabels = null;
            }

            if (this.listLabelsImages != null)
            {
                foreach (StiLabelInfo labelInfo in this.listLabelsImages)
                {
                    labelInfo.Bitmap.Dispose();
                }
                this.listLabelsImages.Clear();
                this.listLabelsImages = null;
            }
        }

        internal void BuildLabels()
        {
            this.labelsImagesMouseOverIndex = -1;
            if (this.listLabelsImages == null) this.listLabelsImages = new List<StiLabelInfo>();
            // Reuse cached thumbnails when the area and style types are unchanged; in that case
            // the selected index also stays as it was.
            if (this.listLabelsImages.Count > 0 && this.lastAreaType == this.chartWindow.Chart.Area.GetType() && this.lastStyleType == this.chartWindow.Chart.Style.GetType()) return;

            this.lastAreaType = this.chartWindow.Chart.Area.GetType();
            this.lastStyleType = this.chartWindow.Chart.Style.GetType();

            this.labelsImagesSelectedIndex = -1;

            foreach (StiLabelInfo labelInfo in this.listLabelsImages)
            {
                labelInfo.Bitmap.Dispose();
            }
            this.listLabelsImages.Clear();

            // Thumbnails are drawn on a simplified copy of the chart with default series, not on
            // the chart being edited.
            StiChart simpleChart = Stimulsoft.Report.Design.Helpers.StiSimpleChartHelper.GetSimpleChart(this.chartWindow.Chart);
            AddDefaultSeries(simpleChart);

            List<StiSeriesLabels> seriesLabelsList = new List<StiSeriesLabels>();
            // Only enabled labels services that the copy's area accepts become candidates.
            foreach (StiSeriesLabels seriesLabels in StiOptions.Services.ChartSerieLabels.Where(s => s.ServiceEnabled))
            {
                if (simpleChart.Area.Core.CheckInLabelsTypes(seriesLabels.GetType()))
                    seriesLabelsList.Add(seriesLabels);
            }

            int x = StiScaleUI.I4;
            int y = StiScaleUI.I2;
            int labelWidth = StiScaleUI.I(80);
            int labelHeight = StiScaleUI.I(80);
            int imageWidth = StiScaleUI.I(86);
            int imageHeight = StiScaleUI.I(116);

            // Fewer than six candidates gives one column of larger cells; otherwise the cells form
            // two columns.
            bool oneColumn = false;
            if (seriesLabelsList.Count < 6)
            {
                labelWidth = StiScaleUI.I(156);
                labelHeight = StiScaleUI.I(110);
                imageWidth = StiScaleUI.I(162);
                imageHeight = StiScaleUI.I(146);

                oneColumn = true;
            }

            // Used to find the thumbnail whose type matches the chart's current labels, so it
            // starts highlighted.
            Type selectedType = this.chartWindow.Chart.SeriesLabels.GetType();
            int index = 0;
            foreach (StiSeriesLabels seriesLabels in seriesLabelsList)
            {
                // Repeats the filter from above; index counts only drawn entries, so it matches
                // each entry's position in listLabelsImages.
                if (simpleChart.Area.Core.CheckInLabelsTypes(seriesLabels.GetType()))
                {
                    // A clone is assigned so the service instance kept in StiLabelInfo is not
                    // attached to the preview chart.
                    simpleChart.SeriesLabels = (StiSeriesLabels)seriesLabels.Clone();
                    simpleChart.Core.ApplyStyle(simpleChart.Style);


                    RectangleF rect = new RectangleF(0, 0, labelWidth, labelHeight);
                    Bitmap bmp = new Bitmap(labelWidth, labelHeight);

                    using (Graphics gr = Graphics.FromImage(bmp))
                    {
                        double zoom = simpleChart.Report.Info.Zoom;
                        // Report zoom is forced to 1 while drawing and restored afterwards, so
                        // thumbnails do not follow the designer zoom.
                        simpleChart.Report.Info.Zoom = 1;
                        simpleChart.DrawChart(gr, rect, false, false);
                        simpleChart.Report.Info.Zoom = zoom;
                    }

                    this.listLabelsImages.Add(new StiLabelInfo(bmp, seriesLabels, x, y, imageWidth, imageHeight, labelWidth, labelHeight));
                    if (selectedType == seriesLabels.GetType()) this.labelsImagesSelectedIndex = index;

                    if (oneColumn)
                    {
                        y += StiScaleUI.I(151);
                    }
                    else
                    {
                        // Two-column layout: an even index moves right by 94 scaled units; an odd
                        // index wraps back to the left and moves down a row of 121. Indexes 0 and
                        // 1 share the first row, 2 and 3 the second.
                        if ((index % 2 == 0))
                        {
                            x += StiScaleUI.I(94);
                        }
                        else
                        {
                            x = StiScaleUI.I4;
                            y += StiScaleUI.I(121);
                        }
                    }
                    index++;
                }
            }

            this.panelLabels.ScrollTop = 0;         

            // Scroll height covers all rows. One column with 4 thumbnails gives 151*4; two columns
            // with 7 give 121*((7+1)/2) = 121*4, since the last row holds one.
            if (oneColumn)
                this.panelLabels.ScrollHeight = StiScaleUI.I(151) * this.listLabelsImages.Count;
            else
                this.panelLabels.ScrollHeight = StiScaleUI.I(121) * ((this.listLabelsImages.Count + 1) / 2);

            this.panelLabels.Invalidate();
        }

        /// <summary>
        /// Replaces the chart's series with one series, or two unless it is a funnel, of the type
        /// of the first existing series or the area default, with shadows off, so the preview has
        /// data to label.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            Type seriesType = chart.Series.Count > 0
                ? chart.Series[0].GetType()
                : chart.Area.GetDefaultSeriesType();

            chart.Series.Clear();

            StiSeries serie = (StiSeries)StiActivator.CreateObject(seriesType);
            serie.ShowShadow = false;
            chart.Series.Add(serie);

            if (!(serie is StiFunnelSeries))
            {
                serie = (StiSeries)StiActivator.CreateObject(seriesType);
                chart.Series.Add(serie);
                serie.ShowShadow = false;
            }
            chart.Series.ApplyStyle(chart.Style);
        }

        internal void CheckPropertyGridValue()
        {
            // The property grid shows the chart's labels only on the common tab and is cleared on
            // the conditions tab.
            if (this.TabControl.SelectedTab == this.pageCommon)
            {
                this.chartWindow.PropertyGrid.SelectedObject = this.chartWindow.Chart.SeriesLabels;
            }
            else
            {
                this.chartWindow.PropertyGrid.SelectedObject = null;
            }
        }

        internal void UpdateSamplePosition()
        {
            // Each tab asks the chart window for its own sample layout.
            if (this.TabControl.SelectedTab == this.pageCommon)
            {
                this.chartWindow.UpdateSamplePosition(0, 1, 2, 1, true, true);
            }
            else
            {
                this.chartWindow.UpdateSamplePosition(0, 0, 2, 2, true, false);
            }
        }

        private void panelSeriesLabels_Paint(object sender, PaintEventArgs e)
        {
            if (this.listLabelsImages == null || this.listLabelsImages.Count == 0) return;

            Graphics g = e.Graphics;
            int index = 0;
            foreach (StiLabelInfo info in this.listLabelsImages)
            {
                var seriesLabelsRect = new Rectangle(info.X,
                    info.Y - panelLabels.VScrollBar.Value,
                    info.Width,
                    info.Height);

                // Selection wins over hover. The selected cell gets a checked border and, only in
                // the dark theme, a checked background; a hovered, unselected cell gets only the
                // hover background.
                if (index == this.labelsImagesSelectedIndex)
                {
                    if (StiUX.IsDark)
                        StiButtonHelper.DrawButtonBackground(g, seriesLabelsRect, StiUX.ButtonBackgroundChecked);

                    StiButtonHelper.DrawButtonBorder(g, seriesLabelsRect, StiUX.ButtonBorderChecked, true, false, true);
                }
                else if (index == this.labelsImagesMouseOverIndex)
                {
                    StiButtonHelper.DrawButtonBackground(g, seriesLabelsRect, StiUX.ButtonBackgroundMouseOver);
                }

                // The bitmap is inset 3 by 6 scaled units inside its cell.
                var imageRect = new Rectangle(
                    seriesLabelsRect.X + StiScaleUI.I3,
                    seriesLabelsRect.Y + StiScaleUI.I6,
                    info.ImageWidth,
                    info.ImageHeight);

                g.DrawImage(info.Bitmap, imageRect);

                using (SolidBrush brush = new SolidBrush(StiUX.IsDark ? StiUX.Foreground : panelLabels.ForeColor))
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = sf.LineAlignment = StringAlignment.Center;
                    // The caption sits 1 unit under the bitmap in a 28-unit band, centred, with
                    // the labels object's ToString text.
                    imageRect.Y += info.ImageHeight + StiScaleUI.I1;
                    imageRect.Height = StiScaleUI.I(28);
                    g.DrawString(info.SeriesLabels.ToString(), panelLabels.Font, brush, imageRect, sf);
                }

                index++;
            }
        }
                
        private void panelLabels_MouseMove(object sender, MouseEventArgs e)
        {
            int index = 0;
            foreach (StiLabelInfo info in this.listLabelsImages)
            {
                var labelRect = new Rectangle(
                    info.X,
                    info.Y - panelLabels.VScrollBar.Value,
                    info.Width,
                    info.Height);

                if (labelRect.Contains(e.X, e.Y))
                {
                    // Acts only when the pointer enters a different thumbnail, so moving inside
                    // one cell does not rebuild the preview each time.
                    if (this.labelsImagesMouseOverIndex != index)
                    {
                        this.buttonLabelsMouseEnter(info);
                        this.labelsImagesMouseOverIndex = index;
                        this.panelLabels.Invalidate();
                    }
                    return;
                }
                index++;
            }

            // The pointer is over a gap: the restore timer starts and the hover highlight clears.
            if (this.labelsImagesMouseOverIndex != -1)
            {
                this.buttonLabelsMouseLeave();
                this.labelsImagesMouseOverIndex = -1;
                this.panelLabels.Invalidate();
            }
        }

        /// <summary>
        /// Wired to MouseClick. Clicking a thumbnail that is not already selected makes it the
        /// chart's labels.
        /// </summary>
        private void panelSeriesLabels_MouseDown(object sender, MouseEventArgs e)
        {            
            if (e.Button != MouseButtons.Left)
                return;

            int index = 0;
            foreach (StiLabelInfo info in this.listLabelsImages)
            {
                var labelRect = new Rectangle(info.X,
                    info.Y - panelLabels.VScrollBar.Value,
                    info.Width,
                    info.Height);

                if (labelRect.Contains(e.X, e.Y))
                {
                    if (this.labelsImagesSelectedIndex != index)
                    {
                        // Stops a pending restore so the timer cannot overwrite the choice being
                        // committed.
                        timerLabels.Stop();

                        this.labelsImagesSelectedIndex = index;
                        this.panelLabels.Invalidate();

                        // Without a pending hover preview the selection mark moves but the chart's
                        // labels are not replaced.
                        if (lastMouseEnterSeriesLabels == null) return;
                        // The new labels are a clone of the clicked type, loaded from the
                        // pre-hover labels' JSON, so their settings carry over to the new type.
                        var json = this.lastMouseEnterSeriesLabels.SaveToJsonObject(StiJsonSaveMode.Report);
                        this.lastMouseEnterSeriesLabels = null;

                        var labelsCloned = (StiSeriesLabels)info.SeriesLabels.Clone();
                        this.chartWindow.Chart.SeriesLabelsConditions.Clear();
                        labelsCloned.Chart = this.chartWindow.Chart;
                        labelsCloned.LoadFromJsonObject(json);
                        this.chartWindow.Chart.SeriesLabels = labelsCloned;
                        this.chartWindow.Chart.SeriesLabels.Core.ApplyStyle(chartWindow.Chart.Style);
                        this.chartWindow.UpdateSample();

                        this.chartWindow.PropertyGrid.SelectedObject = labelsCloned;
                    }

                    return;
                }
                index++;
            }

            // A click outside every thumbnail clears the selection and starts the restore timer.
            if (this.labelsImagesSelectedIndex != -1)
            {
                this.buttonLabelsMouseLeave();
                this.labelsImagesSelectedIndex = -1;
                this.panelLabels.Invalidate();
            }
        }
                        
        private void panelLabels_MouseLeave(object sender, EventArgs e)
        {
            if (this.labelsImagesMouseOverIndex != -1)
            {
                this.buttonLabelsMouseLeave();
                this.labelsImagesMouseOverIndex = -1;
                this.panelLabels.Invalidate();
            }
        }
        
        /// <summary>
        /// Stopping first makes the timer fire once per leave. It reinstalls the pre-hover labels
        /// object, loaded with the settings currently on the chart, and clears the pending preview.
        /// </summary>
        private void timerLabelsTick(object sender, EventArgs e)
        {
            timerLabels.Stop();

            if (this.lastMouseEnterSeriesLabels == null) return;
            var labels = this.lastMouseEnterSeriesLabels;
            this.lastMouseEnterSeriesLabels = null;

            var json = this.chartWindow.Chart.SeriesLabels.SaveToJsonObject(StiJsonSaveMode.Report);

            this.chartWindow.Chart.SeriesLabelsConditions.Clear();
            labels.Chart = this.chartWindow.Chart;
            labels.LoadFromJsonObject(json);
            this.chartWindow.Chart.SeriesLabels = labels;

            this.chartWindow.Chart.SeriesLabels.Core.ApplyStyle(chartWindow.Chart.Style);
            this.chartWindow.UpdateSample();
        }

        private void buttonLabelsMouseLeave()
        {
            // Stop then Start restarts the countdown from the full interval, so quick moves across
            // gaps delay the restore.
            this.timerLabels?.Stop();
            this.timerLabels?.Start();
        }

        private void buttonLabelsMouseEnter(StiLabelInfo info)
        {
            // The timer is stopped so a restore from an earlier leave cannot undo this preview.
            this.timerLabels.Stop();

            // Only the first hover after a restore records the chart's labels. Moving between
            // thumbnails keeps the original, so every preview copies its settings from the same
            // source.
            if (this.lastMouseEnterSeriesLabels == null)
            {
                this.lastMouseEnterSeriesLabels = this.chartWindow.Chart.SeriesLabels;
            }

            var json = this.lastMouseEnterSeriesLabels.SaveToJsonObject(StiJsonSaveMode.Report);

            var labelsCloned = (StiSeriesLabels)info.SeriesLabels.Clone();
            // Conditions on the chart's labels are cleared before each preview is swapped in.
            this.chartWindow.Chart.SeriesLabelsConditions.Clear();
            labelsCloned.Chart = this.chartWindow.Chart;
            labelsCloned.LoadFromJsonObject(json);
            this.chartWindow.Chart.SeriesLabels = labelsCloned;
            this.chartWindow.Chart.SeriesLabels.Core.ApplyStyle(chartWindow.Chart.Style);
            this.chartWindow.UpdateSample();
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckPropertyGridValue();
            var chartWindow = this.chartWindow;
            var chart = chartWindow.Chart;

            if (this.TabControl.SelectedTab == this.pageConditions)
            {
                // The conditions editor is created on first use and stays on the page afterwards.
                if (conditionsCollectionControl == null)
                {
                    conditionsCollectionControl = new StiCloudChartConditionsCollectionControl
                    {
                        Dock = DockStyle.Fill
                    };

                    pageConditionsContent.Controls.Add(conditionsCollectionControl);
                }

                if (lastSeriesLabels == null)
                {
                    lastSeriesLabels = chart.SeriesLabels;
                    var labels = (StiSeriesLabels)chart.SeriesLabels;

                    // The editor gets the first series, or null when the chart has none.
                    var series = chart.Series.Count > 0
                        ? (StiSeries)chart.Series[0]
                        : null;

                    conditionsCollectionControl.Init(labels.Conditions, series);
                }
            }
            else if (this.TabControl.SelectedTab == this.pageCommon)
            {
                // Returning to the common tab copies the edited conditions onto the pre-hover
                // labels while a preview is pending, so they survive the restore.
                var condCollection = conditionsCollectionControl.GetConditions();
                if (condCollection != null && lastMouseEnterSeriesLabels != null)
                    ((StiSeriesLabels)lastMouseEnterSeriesLabels).Conditions = condCollection;
            }

            this.UpdateSamplePosition();
        }
        #endregion
    }
}
