/*
 * A chart data-column entry in StiChartDataColumnListBox, holding the meter it represents, its
 * optional icon kind and a link back to the owning list. The link lets the item find its
 * neighbours, and the icons are resolved once, on the first Loaded event.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Chart;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartItem : StiDynamicListBoxItem
    {
        #region Methods
        public StiChartItem CloneItem()
        {
            // The clone reuses the same Meter value and List link; the list it is added to then
            // sets AllowImage, List and the close handler.
            return new StiChartItem { Text = Text, Meter = Meter, Image = Image, List = List };
        }
        #endregion

        #region Properties
        public StiDataColumnMeter Meter { get; set; }

        private StiMeterItemImage? Image { get; set; }

        public StiChartItem PrevItem
        {
            get
            {
                if (List == null)
                    return null;

                // The position is looked up in the owning list on each call; the first item, or
                // one not in the list, has no predecessor.
                int index = List.Items.IndexOf(this);

                if (index < 1)
                    return null;
                else
                    return List.Items[index - 1] as StiChartItem;
            }
        }

        public StiChartItem NextItem
        {
            get
            {
                if (List == null)
                    return null;

                int index = List.Items.IndexOf(this);

                // Null for the last item or for one no longer in the list.
                if (index < 0 || index >= List.Items.Count - 1)
                    return null;
                else
                    return List.Items[index + 1] as StiChartItem;
            }
        }

        public ListBox List { get; set; }

        public override string ToString()
        {
            return Text;
        }
        #endregion        

        private void UpdateIcons()
        {
            // With no icon kind, or icons turned off, both icon variants are cleared.
            if (Image == null || !AllowImage)
            {
                Icon = null;
                IconWhite = null;
                return;
            }

            StiScaleImage iconLarge, iconDark;
            // Enum names beginning with "Series" come from the chart image set; all others come
            // from the meters set.
            if (Image.ToString().StartsWith("Series"))
            {
                StiControlsWpfImages.MetersCharts.GetByEnum(Image, out iconLarge, out iconDark);
            }
            else
            {
                StiControlsWpfImages.Meters.GetByName(Image, out iconLarge, out iconDark);
            }

            Icon = iconLarge.ToBitmapImage();
            IconWhite = iconDark.ToBitmapImage();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked first so icons are built only on the first load, not on every reload.
            Loaded -= This_Loaded;

            UpdateIcons();
        }

        #region Constructors
        public StiChartItem() 
            : this("")
        {
        }

        public StiChartItem(string text, StiMeterItemImage? image = StiMeterItemImage.Default)
            : this(text, null, image)
        {
        }

        public StiChartItem(string text, StiDataColumnMeter meter, StiMeterItemImage? image = StiMeterItemImage.Default)
        {
            Image = image;
            Meter = meter;
            Text = text;

            // Every item gets the remove image for its close button, which raises
            // ButtonCloseClick.
            ImageClose = StiControlsWpfImages.SystemParts.Remove().ToBitmapImage();

            Loaded += This_Loaded;
        }
        #endregion
    }
}
