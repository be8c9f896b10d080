/*
 * Draws a 350×350 preview of a chart with its legend shown or hidden as requested, and sets the
 * image as the control's content. TMPChartSettings must be assigned first; UpdateLegend returns
 * without drawing while it is null. The report zoom is forced to 1 for drawing and then restored.
 * The legend visibility is written to the chart itself, so it stays that way after the call.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using WpfSystem = System.Windows;
using WpfMedia = System.Windows.Media;
using WpfInput = System.Windows.Input;
using WpfInterop = System.Windows.Interop;
using WpfControls = System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart;

/// <summary>
/// Interaction logic for StiCloudChartLegendControl.xaml
/// </summary>
[System.ComponentModel.DesignTimeVisible(false)]
public partial class StiCloudChartLegendControl : WpfControls.UserControl
{
    #region Fields
    /// <summary>
    /// Chart drawn by UpdateLegend; its zoom, legend visibility and, for custom styles, its style
    /// fields are changed.
    /// </summary>
    private StiChart tmpChartSettings;
    #endregion

    #region Methods
    /// <summary>
    /// Returns null for a null bitmap; otherwise wraps the converted bitmap source in a WPF Image
    /// that is frozen on load through the shared helper.
    /// </summary>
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

    internal void UpdateLegend(bool isVisible)
    {
        if (tmpChartSettings == null) return;

        var zoom = tmpChartSettings.Report.Info.Zoom;
        tmpChartSettings.Report.Info.Zoom = 1;

        // This is set on the shared chart object, not on a copy, so callers see the new visibility
        // afterwards.
        tmpChartSettings.Legend.Visible = isVisible;

        // For a custom style, the chart takes the style's name and becomes the style's target
        // before the style is reapplied, so the preview uses the custom colours.
        if (tmpChartSettings.Style is StiCustomStyle)
        {
            tmpChartSettings.CustomStyleName = ((StiCustomStyle)tmpChartSettings.Style).CustomCore.ReportChartStyle.Name;
            tmpChartSettings.Style.Core.Chart = tmpChartSettings;
            tmpChartSettings.Core.ApplyStyle((StiCustomStyle)tmpChartSettings.Style);
        }

        // The rectangle matches the bitmap's 350×350 pixels, so the chart fills the whole image.
        var rectangle = new System.Drawing.RectangleF(0, 0, 350, 350);
        using (var bmp = new System.Drawing.Bitmap(350, 350))
        {
            var graph = System.Drawing.Graphics.FromImage(bmp);
            tmpChartSettings.DrawChart(graph, rectangle, false, false);

            var image = ConvertImageToWpfImage(bmp);
            bmp.Dispose();
            // Stretch.None shows the image at its own pixel size instead of scaling it to the
            // control.
            image.Stretch = WpfMedia.Stretch.None;

            this.Content = image;
        }

        tmpChartSettings.Report.Info.Zoom = zoom;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Assigning a chart does not redraw; call UpdateLegend afterwards.
    /// </summary>
    public StiChart TMPChartSettings
    {
        get
        {
            return this.tmpChartSettings;
        }
        set
        {
            this.tmpChartSettings = value;
        }
    }
    #endregion

    public StiCloudChartLegendControl()
    {
        InitializeComponent();
    }
}
