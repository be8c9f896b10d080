/*
 * Builds a gallery of radio buttons, one for each series-labels type that the chart's area
 * accepts, each showing a 170×170 preview above the type's service name. SetProperties must be
 * called before UpdateLabelsAsync. The rebuild changes the chart itself: it hides the legend,
 * turns on the area shadow, hides axes and grid lines on axis areas, and sets SeriesLabels to a
 * clone of each accepted type in turn, so the last accepted type stays on the chart. selectedIndex
 * links the buttons to SelectionChanged. During a rebuild the button at that position is checked
 * and the event is raised, and checking any button stores its position and raises the event again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using WpfSystem = System.Windows;
using WpfMedia = System.Windows.Media;
using WpfAnimation = System.Windows.Media.Animation;
using WpfInput = System.Windows.Input;
using WpfInterop = System.Windows.Interop;
using WpfControls = System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart;

/// <summary>
/// Interaction logic for StiCloudChartLabelsControl.xaml
/// </summary>
[System.ComponentModel.DesignTimeVisible(false)]
public partial class StiCloudChartLabelsControl : WpfControls.UserControl
{
    #region Fields
    /// <summary>
    /// Raised with a button position, both while buttons are rebuilt and when the user checks a
    /// button.
    /// </summary>
    public event StiCloudSeriesLabelsEventHandler SelectionChanged;

    private StiChart tmpChartLabels;

    /// <summary>
    /// Candidate labels services; each accepted one is cloned onto the chart and also stored
    /// unchanged in its button's Tag.
    /// </summary>
    private StiService[] chartLabelsTypes;

    /// <summary>
    /// Position among the buttons actually added, not among chartLabelsTypes. For example, with
    /// types A, B, C where B is rejected, index 1 means C.
    /// </summary>
    public int selectedIndex;
    #endregion

    public StiCloudChartLabelsControl()
    {
        InitializeComponent();
    }

    #region Methods
    /// <summary>
    /// Only stores the references; nothing is drawn until UpdateLabelsAsync runs.
    /// </summary>
    internal void SetProperties(StiChart chartLabels, StiService[] chartLabelsTypes)
    {
        this.tmpChartLabels = chartLabels;
        this.chartLabelsTypes = chartLabelsTypes;
    }

    private static WpfControls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
    {
        if (bmp == null)
            return null;

        var wpfImage = new WpfControls.Image();
        var bitmapSource = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
        wpfImage.Source = bitmapSource;
        wpfImage.Loaded += StiFreezeHelper.FreezeImageLoaded;

        return wpfImage;
    }

    internal void UpdateLabelsAsync()
    {
        var zoom = tmpChartLabels.Report.Info.Zoom;
        tmpChartLabels.Report.Info.Zoom = 1;

        wrapPanelLabels.Children.Clear();
        // allowAnimate counts how many of the first buttons fade in. Before layout, when the size
        // is zero, every button fades in. With ActualWidth 740, 740/185 gives 4, so the first 8
        // buttons fade in.
        var allowAnimate = int.MaxValue;
        if (ActualWidth > 0 && ActualHeight > 0)
            allowAnimate = ((int)(ActualWidth / 185)) * 2;

        var index = 0;
        foreach (var type in chartLabelsTypes)
        {
            // Rejected types get no button and do not advance index, so index always equals the
            // button's position in wrapPanelLabels.
            if(tmpChartLabels.Area.Core.CheckInLabelsTypes(type.GetType()))
            {
                // A clone is assigned so that the style applied below changes the chart's copy
                // rather than the candidate kept in chartLabelsTypes and in Tag.
                tmpChartLabels.SeriesLabels = (StiSeriesLabels)type.Clone();
                if (tmpChartLabels.Style is StiCustomStyle)
                {
                    var style = ((StiCustomStyle)tmpChartLabels.Style);
                    tmpChartLabels.CustomStyleName = style.CustomCore.ReportChartStyle.Name;
                    tmpChartLabels.Style.Core.Chart = tmpChartLabels;
                }
                tmpChartLabels.Area.ShowShadow = true;
                tmpChartLabels.Legend.Visible = false;
                var areaAxis = tmpChartLabels.Area as StiAxisArea;
                if (areaAxis != null)
                {
                    areaAxis.GridLinesHor.Visible = false;
                    areaAxis.GridLinesVert.Visible = false;
                    areaAxis.XAxis.Visible = false;
                    areaAxis.YAxis.Visible = false;
                }

                // The labels take the current style first, then the whole chart applies it, before
                // drawing.
                tmpChartLabels.SeriesLabels.Core.ApplyStyle(tmpChartLabels.Style);
                tmpChartLabels.Core.ApplyStyle(tmpChartLabels.Style);

                var rectangle = new System.Drawing.RectangleF(0, 0, 170, 170);
                var baseBmp = new System.Drawing.Bitmap(170, 170);
                var g = System.Drawing.Graphics.FromImage(baseBmp);
                tmpChartLabels.DrawChart(g, rectangle, false, false);

                var image = ConvertImageToWpfImage(baseBmp);
                // The converted image no longer needs the bitmap, so the bitmap is released right
                // away inside the loop.
                baseBmp.Dispose();
                baseBmp = null;
                image.Stretch = WpfMedia.Stretch.None;
                image.Height = 180;
                image.Margin = new WpfSystem.Thickness(4);
                image.HorizontalAlignment = WpfSystem.HorizontalAlignment.Center;

                var text = new WpfControls.TextBlock
                {
                    Text = type.ServiceName,
                    VerticalAlignment = WpfSystem.VerticalAlignment.Center,
                    HorizontalAlignment = WpfSystem.HorizontalAlignment.Center,
                    Margin = new WpfSystem.Thickness(0, 2, 0, 2)
                };

                // The panel takes no mouse hits, so clicks on the text or the image land on the
                // button.
                var panel = new WpfControls.StackPanel
                {
                    IsHitTestVisible = false
                };
                panel.Children.Add(text);
                panel.Children.Add(image);

                var button = new StiItemRadioButton
                {
                    HorizontalContentAlignment = WpfSystem.HorizontalAlignment.Center,
                    Width = 180,
                    Margin = new WpfSystem.Thickness(2),
                    Content = panel,
                    Tag = type
                };
                wrapPanelLabels.Children.Add(button);

                // The Checked handler is attached only further down, so checking the button here
                // does not call buttonTypeChecked; the event is raised directly instead.
                if (this.selectedIndex == index)
                {
                    button.IsChecked = true;
                    if (this.SelectionChanged != null) this.SelectionChanged(this, index);
                }

                // The button starts fully transparent and fades to opaque over 400 ms.
                if (allowAnimate > 0) button.Opacity = 0;
                if (allowAnimate > 0) button.BeginAnimation(OpacityProperty, new WpfAnimation.DoubleAnimation(1, System.TimeSpan.FromMilliseconds(400)));
                button.Checked += buttonTypeChecked;

                index++;
                allowAnimate--;
            }
        }
        tmpChartLabels.Report.Info.Zoom = zoom;
    }

    /// <summary>
    /// The position is found with IndexOf in the panel. This matches the build index because the
    /// panel holds only these buttons after Clear.
    /// </summary>
    void buttonTypeChecked(object sender, WpfSystem.RoutedEventArgs e)
    {
        var button = (StiItemRadioButton)sender;
        this.selectedIndex = wrapPanelLabels.Children.IndexOf(button);
        this.SelectionChanged?.Invoke(this, this.selectedIndex);
    }
    #endregion
}
