/*
 * Shows one preview tile per gauge type and lets the user switch the type of the gauge being
 * edited in the designer window. The constructor takes the shared gauge and property grid from
 * that window. It waits until the first Loaded event to build the tiles. Each tile draws a clone
 * of the gauge with its scales cleared and its type set. Checking a tile's radio button writes
 * that type to the shared gauge and redraws both this control's panel and the designer's gauge
 * panel.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Binding = System.Windows.Data.Binding;
using CloudRadioButton = Stimulsoft.Report.Wpf.ControlsV2.CloudRadioButton;

namespace Stimulsoft.Report.WpfDesign
{
	#region StiCloudGaugeKindControl
	[DesignTimeVisible(false)]
    public partial class StiCloudGaugeKindControl : UserControl
	{
		#region Fields
        StiCloudGaugeDesignerWindow cloudGaugeDesigner;
		StiGauge gauge;
		StiPropertyGrid propertyGrid;
		#endregion

		#region Methods
		#region Field
		public StiCloudGaugeKindControl(StiCloudGaugeDesignerWindow cloudGaugeDesigner)
		{
            InitializeComponent();
		    // On the XAML design surface the constructor stops here, so the fields stay null and
		    // no Loaded handler is attached.
		    if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.cloudGaugeDesigner = cloudGaugeDesigner;
            this.gauge = cloudGaugeDesigner.Gauge;
            this.propertyGrid = cloudGaugeDesigner.PropertyGrid;
            // This panel draws the same gauge object the designer edits, not a copy.
            this.gaugePanel.Gauge = gauge;

            this.Loaded += ThisLoaded;
		}

	    private void ThisLoaded(object sender, RoutedEventArgs e)
	    {
            // The handler unhooks itself, so the tiles are built only once even if Loaded fires
            // again.
            this.Loaded -= ThisLoaded;
            BuildKind();
	    }

        private void ButtonKind_Checked(object sender, RoutedEventArgs e)
        {
            var button = (CloudRadioButton)sender;
            // Tag holds the StiGaugeType stored by BuildKind, and the cast throws if it holds
            // anything else.
            var gaugeKind = (StiGaugeType)button.Tag;
            gauge.Type = gaugeKind;
            this.gaugePanel.InvalidateVisual();
            // Both panels draw the shared gauge, so both are invalidated to repaint with the new
            // type.
            cloudGaugeDesigner.GaugeControl.gaugePanel.InvalidateVisual();
        }

        public void BuildKind()
        {
            CleanButtonKindPanel();
            var values = Enum.GetValues(typeof(StiGaugeType));
            foreach (StiGaugeType kind in values)
            {
                // Working on a clone means clearing scales and changing the type never touch the
                // edited gauge.
                var clonedGauge = cloudGaugeDesigner.Gauge.Clone() as StiGauge;
                clonedGauge.Scales.Clear();
                clonedGauge.Type = kind;
                var kindPanel = new StiGaugePanelControl
                {
                    Width = 116, 
                    Height = 116,
                    Gauge = clonedGauge,
                    Margin = new Thickness(4),
                };

                var border = new Border
                {
                    BorderThickness = new Thickness(1), 
                    BorderBrush = new SolidColorBrush(Colors.LightGray),
                    Background = new SolidColorBrush(Colors.White),
                    Margin = new Thickness(2),
                };
                border.Child = kindPanel;
                // Turning hit testing off on the content lets clicks fall through to the radio
                // button that holds it.
                var grid = new Grid() { IsHitTestVisible = false };
                var row1 = new RowDefinition();
                row1.Height = new GridLength(0, GridUnitType.Auto);
                var row2 = new RowDefinition();
                grid.RowDefinitions.Add(row1);
                grid.RowDefinitions.Add(row2);
                var textBlock = new TextBlock
                {
                    Text = kind.ToString(),
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    Margin = new Thickness(0,2,0,2)
                };
                // The label sits in auto-sized row 0, and the preview fills row 1.
                border.SetValue(Grid.RowProperty, 1);
                grid.Children.Add(textBlock);
                grid.Children.Add(border);
                var checkbox = new CloudRadioButton
                {
                    Width = 183,
                    Margin = new Thickness(9,1,8,1),
                    Content = grid,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    Tag = kind,
                    IsChecked = (kind == cloudGaugeDesigner.Gauge.Type)
                };
                // The handler is hooked after IsChecked is set, so building the tiles never
                // reassigns gauge.Type; only a user's choice does.
                checkbox.Checked += ButtonKind_Checked;
                panelKind.Children.Add(checkbox);
            }
        }

		private void CleanButtonKindPanel()
		{
			// Handlers are detached before clearing, so removed buttons no longer call
			// ButtonKind_Checked; the loop's cast requires every child to be a CloudRadioButton.
			if (panelKind.Children.Count == 0) return;

			foreach (CloudRadioButton button in panelKind.Children)
			{
				button.Checked -= ButtonKind_Checked;
			}

			panelKind.Children.Clear();
		}

		internal void CheckPropertyGridValue()
		{
			propertyGrid.SelectedObject = null;
		}
		#endregion
		#endregion

	}
	#endregion
}
