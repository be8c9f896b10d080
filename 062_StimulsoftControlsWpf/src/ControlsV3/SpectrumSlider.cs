using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Vertical slider over the spectrum of hues; its value is the hue, 0 to 360.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SpectrumSlider : Slider
    {
        #region Properties
        public double Hue
        {
            get { return this.Value; }
            set { this.Value = value; }
        }
        #endregion

        public SpectrumSlider()
        {
            this.Orientation = Orientation.Vertical;
            this.Minimum = 0;
            this.Maximum = 360;

            var spectrum = new LinearGradientBrush { StartPoint = new System.Windows.Point(0, 1), EndPoint = new System.Windows.Point(0, 0) };
            for (var hue = 0; hue <= 360; hue += 60)
                spectrum.GradientStops.Add(new GradientStop(ColorHelper.ConvertHsvToRgb(hue, 1, 1), hue / 360d));

            this.Background = spectrum;
        }
    }
}
