using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Chart;

namespace ObtaFen.Controls
{
    /// <summary>
    /// An item of StiChartDataColumnListBox: the text and meter of one data column, with its meter icon.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartItem : StiDynamicListBoxItem
    {
        #region Properties
        public StiDataColumnMeter Meter { get; set; }

        private StiMeterItemImage? Image { get; set; }

        /// <summary>
        /// The list box holding the item; set when the list box adds it.
        /// </summary>
        public ListBox List { get; set; }
        #endregion

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= This_Loaded;

            if (Image == null || !AllowImage)
                return;

            StiScaleImage icon, iconWhite;
            if (Image.ToString().StartsWith("Series"))
                StiControlsWpfImages.MetersCharts.GetByEnum(Image, out icon, out iconWhite);
            else
                StiControlsWpfImages.Meters.GetByName(Image, out icon, out iconWhite);

            Icon = icon.ToBitmapImage();
            IconWhite = iconWhite.ToBitmapImage();
        }

        public StiChartItem(string text, StiDataColumnMeter meter, StiMeterItemImage? image = StiMeterItemImage.Default)
        {
            Image = image;
            Meter = meter;
            Text = text;

            ImageClose = StiControlsWpfImages.SystemParts.Remove().ToBitmapImage();

            Loaded += This_Loaded;
        }
    }
}
