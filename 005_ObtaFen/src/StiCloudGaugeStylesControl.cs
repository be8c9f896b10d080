using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Gauge;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen
{
    /// <summary>
    /// The styles page of the gauge window (written from the window, which makes it, rebuilds it with BuildStyles
    /// and calls CheckPropertyGridValue): a button per enabled gauge style, the gauge's own style checked; a click
    /// gives the edited gauge that style and redraws the window's gauge.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCloudGaugeStylesControl : UserControl
    {
        #region Fields
        private readonly StiCloudGaugeDesignerWindow gaugeWindow;
        private readonly WrapPanel panelStyles = new WrapPanel();
        #endregion

        #region Methods
        public StiCloudGaugeStylesControl(StiCloudGaugeDesignerWindow gaugeWindow)
        {
            this.gaugeWindow = gaugeWindow;
            this.Content = new ScrollViewer { Content = this.panelStyles, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            this.BuildStyles(true);
        }

        internal void BuildStyles(bool showAll = true)
        {
            var gauge = this.gaugeWindow.Gauge;
            this.panelStyles.Children.Clear();

            foreach (var style in StiOptions.Services.GaugeStyles.Where(s => s.ServiceEnabled))
            {
                var button = new StiItemRadioButton { Content = style.ServiceName, Tag = style, Margin = new Thickness(4), MinWidth = 120 };
                button.IsChecked = gauge.Style != null && gauge.Style.CompareGaugeStyle(style);
                button.Checked += this.ButtonStyle_Checked;
                this.panelStyles.Children.Add(button);
            }
        }

        internal void CheckPropertyGridValue()
        {
            this.gaugeWindow.DesignerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
        }
        #endregion

        #region Handlers
        private void ButtonStyle_Checked(object sender, RoutedEventArgs e)
        {
            var gauge = this.gaugeWindow.Gauge;
            gauge.Style = ((StiGaugeStyleXF)((StiItemRadioButton)sender).Tag).Clone() as StiGaugeStyleXF;
            gauge.ApplyStyle(gauge.Style);
            this.gaugeWindow.GaugeControl?.gaugePanel.InvalidateVisual();
        }
        #endregion
    }
}
