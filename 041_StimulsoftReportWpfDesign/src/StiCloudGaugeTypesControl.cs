/*
 * Shows one preview button for each gauge template and reports when one is picked. Each template
 * is made by cloning the given gauge and passing the clone, with the gauge's report, to a public
 * static StiGaugeHelper method found by reflection. The method name is the template's display name
 * with spaces removed. Checking a button raises SelectionChanged with that button as the sender,
 * and its Tag holds the template gauge.
 */
#region Usings
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiCloudGaugeTypesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudGaugeTypesControl : UserControl
    {
        #region Fields

        private StiGauge gauge;

        /// <summary>
        /// Display names in the order they appear. Each one, with its spaces removed, must match a
        /// public method of StiGaugeHelper, for example "Radial Bar Gauge" becomes RadialBarGauge.
        /// </summary>
        private List<string> templateNamesList = new()
        {
            "Simple Radial Gauge",
            "Radial Bar Gauge",
            "Default Linear Gauge",
            "Linear Gauge Range List",
            "Bullet Graphs Green",
            "Half Donuts Gauge",
            "Radial Gauge Half Circle N",
            "Radial GaugeHalf Circle S",
            "Radial Gauge Quarter Circle NW",
            "Radial Gauge Quarter Circle NE",
            "Radial Gauge Quarter Circle SW",
            "Radial Gauge Quarter Circle SE"
        };
        #endregion

        #region Properties
        /// <summary>
        /// The sender is the checked StiItemRadioButton, and its Tag is the template gauge to use.
        /// </summary>
        public event EventHandler SelectionChanged;
        #endregion

        #region Methods
        public StiCloudGaugeTypesControl(StiGauge gauge)
        {
            InitializeComponent();

            this.gauge = gauge;
            this.Build();
        }

        private void ButtonTemplate_Checked(object sender, RoutedEventArgs e)
        {
            this.SelectionChanged?.Invoke(sender, EventArgs.Empty);
        }

        private void Build()
        {
            foreach (var templateName in templateNamesList)
            {
                // Each template starts from its own clone, so the gauge passed in is not changed.
                var gaugeTemplate = this.gauge.Clone() as StiGauge;
                var method = typeof(StiGaugeHelper).GetMethod(templateName.Replace(" ", string.Empty));
                // The method is called as static with the clone and the report as its two
                // arguments, and it sets up the clone in place.
                method.Invoke(null, new object[] { gaugeTemplate, this.gauge.Report });
                var button = GetGaugeTemplateButton(gaugeTemplate, templateName);

                this.wrapPanelTypes.Children.Add(button);
            }
        }

        private StiItemRadioButton GetGaugeTemplateButton(StiGauge gaugeTemplate, string name)
        {
            var panel = new StiGaugePanelControl
            {
                Width = 160,
                Height = 160,
                Gauge = gaugeTemplate,
                Margin = new Thickness(6)
            };

            var border = new Border
            {
                BorderThickness = new Thickness(1),
                BorderBrush = new SolidColorBrush(Colors.LightGray),
                Background = new SolidColorBrush(Colors.White),
                Margin = new Thickness(2),
                Child = panel
            };

            // Hit testing is off so that clicks on the preview or label reach the radio button
            // itself.
            var content = new Grid
            {
                IsHitTestVisible = false
            };

            // The label row sizes to its wrapped text, and the preview takes the remaining height
            // below it.
            content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });
            content.RowDefinitions.Add(new RowDefinition());

            var label = new TextBlock
            {
                Text = name,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.WrapWithOverflow,
                Margin = new Thickness(0, 2, 0, 2)
            };
            border.SetValue(Grid.RowProperty, 1);
            content.Children.Add(label);
            content.Children.Add(border);

            var button = new StiItemRadioButton
            {
                Width = 180,
                Margin = new Thickness(2),
                Content = content,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                Tag = gaugeTemplate
            };
            button.Checked += ButtonTemplate_Checked;

            return button;
        }
        #endregion
    }
}
