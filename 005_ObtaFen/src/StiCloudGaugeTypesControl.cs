/*
 * Builds a gallery of gauge templates from which one can be picked. The constructor stores the
 * source gauge, then Build walks the name list: for each name it clones the gauge, restyles the
 * clone with a StiGaugeHelper method found by reflection, and adds a captioned preview button to
 * wrapPanelTypes. Checking any button raises SelectionChanged, and the button's Tag carries its
 * restyled clone.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Collections.Generic;

namespace ObtaFen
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
		/// Each name with spaces removed must equal a public static StiGaugeHelper method name,
		/// e.g. "Simple Radial Gauge" becomes "SimpleRadialGauge".
		/// </summary>
		private List<string> templateNamesList = new List<string>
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

		private void ButtonTemplate_Checked(object sender, RoutedEventArgs e)
		{
			// The sender passed on is the checked button, not this control, so handlers can read
			// its Tag.
			if (SelectionChanged != null)
				this.SelectionChanged(sender, EventArgs.Empty);
		}

		#endregion

		public event EventHandler SelectionChanged;

		#region Methods

		private void Build()
		{
			foreach (var name in templateNamesList)
			{
				// Each template is applied to its own clone, so the passed gauge is not the one
				// restyled.
				StiGauge gaugeTemplate = this.gauge.Clone() as StiGauge;
				MethodInfo meth = typeof(StiGaugeHelper).GetMethod(name.Replace(" ", string.Empty));
				
				// The null target works only because the helper methods are static; they receive
				// the clone and the source gauge's report.
				meth.Invoke(null, new object[] { gaugeTemplate, gauge.Report });

				var button = GetGaugeTemplateButton(gaugeTemplate, name);
				wrapPanelTypes.Children.Add(button);
			}
		}

		private CloudRadioButton GetGaugeTemplateButton(StiGauge gaugeTemplate, string name)
		{
			var template = new StiGaugePanelControl()
			{
				Width = 160.0,
				Height = 160.0,
				Gauge = gaugeTemplate,
				Margin = new Thickness(6)
			};

			var border = new Border
			{
				BorderThickness = new Thickness(1),
				BorderBrush = new SolidColorBrush(Colors.LightGray),
				Background = new SolidColorBrush(Colors.White),
				Child = template,
				Margin = new Thickness(2)
			};

			// Mouse hits skip the preview content, so clicks reach the radio button instead of the
			// gauge panel.
			var grid = new Grid { IsHitTestVisible = false };
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition());

			var textBlock = new TextBlock
			{
				Text = name,
				VerticalAlignment = System.Windows.VerticalAlignment.Center,
				TextAlignment = System.Windows.TextAlignment.Center,
				TextWrapping = TextWrapping.WrapWithOverflow,
				Margin = new Thickness(0, 2, 0, 2)
			};

			// Caption sits in the auto-sized row 0, the preview fills row 1.
			border.SetValue(Grid.RowProperty, 1);
			grid.Children.Add(textBlock);
			grid.Children.Add(border);

			var button = new CloudRadioButton
			{
				Width = 180,
				Margin = new Thickness(2),
				Content = grid,
				HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
				Tag = gaugeTemplate
			};

			button.Checked += new RoutedEventHandler(ButtonTemplate_Checked);

			return button;
		}

		#endregion

		#region Methods

		public StiCloudGaugeTypesControl(StiGauge gauge)
		{
			// Must run first, since Build adds to wrapPanelTypes, and gauge must be set before
			// Build reads it.
			InitializeComponent();
			this.gauge = gauge;
			Build();
		}

		#endregion
	}
}
