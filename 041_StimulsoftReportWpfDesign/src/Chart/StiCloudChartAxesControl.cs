/*
 * Renders a preview of a chart into a fixed 350×350 GDI+ bitmap and shows it as the control's
 * whole content. The chart is assigned through TMPChartSettings, and nothing is drawn until
 * UpdateAxes is called; while the chart is null, UpdateAxes does nothing. During drawing the
 * report zoom is forced to 1 and put back afterwards, so the preview's size does not follow the
 * designer zoom.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using System.Windows.Controls;
using WpfSystem = System.Windows;
using WpfMedia = System.Windows.Media;
using WpfInterop = System.Windows.Interop;
using WpfControls = System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart;

/// <summary>
/// Interaction logic for StiCloudChartAxesControl.xaml
/// </summary>
[System.ComponentModel.DesignTimeVisible(false)]
public partial class StiCloudChartAxesControl : UserControl
{
    #region Fields
    /// <summary>
    /// Chart that UpdateAxes draws; it changes this object's zoom and, for custom styles, its style
    /// name and style link.
    /// </summary>
    private StiChart tmpChartSettings;
    #endregion

    #region Methods
    /// <summary>
    /// Returns null for a null bitmap; otherwise wraps the helper's converted bitmap source in a
    /// WPF Image and hooks the shared freeze handler to its Loaded event.
    /// </summary>
    private WpfControls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
    {
        if (bmp == null)
            return null;

        var wpfImage = new WpfControls.Image();
        var bitmapSource = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
        wpfImage.Source = bitmapSource;
        wpfImage.Loaded += StiFreezeHelper.FreezeImageLoaded;
        return wpfImage;
    }
    #endregion

    /// <summary>
    /// Main method. Updates component.
    /// </summary>
    internal void UpdateAxes()
    {
        if (tmpChartSettings == null) return;

        // The zoom is saved here and restored after drawing, so the report's zoom ends up as it
        // was before the call.
        var zoom = tmpChartSettings.Report.Info.Zoom;
        tmpChartSettings.Report.Info.Zoom = 1;

        // For a custom style, the chart takes the style's name and the style's core is pointed
        // back at this chart before the style is reapplied, so the drawing uses the custom
        // colours.
        if (tmpChartSettings.Style is StiCustomStyle)
        {
            tmpChartSettings.CustomStyleName = ((StiCustomStyle)tmpChartSettings.Style).CustomCore.ReportChartStyle.Name;
            tmpChartSettings.Style.Core.Chart = tmpChartSettings;
            tmpChartSettings.Core.ApplyStyle(tmpChartSettings.Style);
        }

        // The rectangle and the bitmap are both 350 by 350 pixels, so the chart fills the bitmap
        // exactly.
        var rectangle = new System.Drawing.RectangleF(0, 0, 350, 350);
        using (var bmp = new System.Drawing.Bitmap(350, 350))
        {
            var gr = System.Drawing.Graphics.FromImage(bmp);
            tmpChartSettings.DrawChart(gr, rectangle, false, false);

            // The WPF image is built while the bitmap is still alive; the using block disposes the
            // bitmap only after the conversion.
            var image = ConvertImageToWpfImage(bmp);
            image.Stretch = WpfMedia.Stretch.None;

            this.Content = image;
        }

        tmpChartSettings.Report.Info.Zoom = zoom;
    }

    public StiCloudChartAxesControl()
    {
        InitializeComponent();
    }

    #region Properties
    /// <summary>
    /// Setting this does not redraw the preview; UpdateAxes must be called afterwards.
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
}
