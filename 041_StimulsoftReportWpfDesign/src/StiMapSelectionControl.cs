/*
 * Lets the user choose which map a StiMap shows, through region expanders that create their map
 * buttons only the first time each one opens. On load, every expander gets a settings key in its
 * Tag and restores its open state from the "MapDesigner" settings under that key. SaveSettings
 * writes those states back under the same Tag keys, so it depends on OnLoaded having assigned
 * them. The expander that holds the map's current ident is then forced open, which fills its panel
 * and pre-checks the matching button. Checking or double-clicking a button switches the map ident
 * and rebuilds the designer window's map visual.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiMapSelectionControl.xaml
	/// </summary>
	public partial class StiMapSelectionControl : UserControl
	{
		#region Fields
		private StiMapDesignerWindow designerWindow;

		private StiMap map;
		#endregion

		#region Methods
		internal StiMapSelectionControl(StiMapDesignerWindow designerWindow, StiMap map)
		{
			InitializeComponent();

			// At design time no window or map exists, so the constructor stops once the XAML tree
			// is built and skips localization and the Loaded hook.
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			this.designerWindow = designerWindow;
			this.map = map;

			Localize();
			this.Loaded += OnLoaded;
		}

		private void Localize()
		{
			this.expanderWorld.Header = StiLocalization.Get("Map", "GroupWorld");
			this.expanderNorthAmerica.Header = StiLocalization.Get("Map", "GroupNorthAmerica");
			this.expanderSouthAmerica.Header = StiLocalization.Get("Map", "GroupSouthAmerica");
			this.expanderEurope.Header = StiLocalization.Get("Map", "GroupEurope");
			this.expanderOceania.Header = StiLocalization.Get("Map", "GroupOceania");
			this.expanderAsia.Header = StiLocalization.Get("Map", "GroupAsia");
		}

		public void SaveSettings()
		{
			// Each key is the string that OnLoaded put in the expander's Tag, the same name that
			// GetBool reads there.
			StiSettings.Set("MapDesigner", (string)this.expanderWorld.Tag, this.expanderWorld.IsExpanded);
			StiSettings.Set("MapDesigner", (string)this.expanderNorthAmerica.Tag, this.expanderNorthAmerica.IsExpanded);
			StiSettings.Set("MapDesigner", (string)this.expanderSouthAmerica.Tag, this.expanderSouthAmerica.IsExpanded);
			StiSettings.Set("MapDesigner", (string)this.expanderEurope.Tag, this.expanderEurope.IsExpanded);
			StiSettings.Set("MapDesigner", (string)this.expanderOceania.Tag, this.expanderOceania.IsExpanded);
			StiSettings.Set("MapDesigner", (string)this.expanderAsia.Tag, this.expanderAsia.IsExpanded);
		}

		/// <summary>
		/// Builds one map tile whose caption and image paths come from the enum name. For example,
		/// StiMapID.Europe loads Images/Maps/Normal/Europe.png and Images/Maps/MouseOver/Europe.png
		/// from the assembly's resources.
		/// </summary>
		private CloudMapRadioButton CreateButton(StiMapID mapId)
		{
			var button = new CloudMapRadioButton()
			{
				Width = 182,
				MinHeight = 180,
				Margin = new Thickness(2),
				Content = mapId.ToString(),
				ImageNormal = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.WpfDesign;component/Images/Maps/Normal/{0}.png", mapId), UriKind.RelativeOrAbsolute)),
				ImageMouseOver = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.WpfDesign;component/Images/Maps/MouseOver/{0}.png", mapId), UriKind.RelativeOrAbsolute)),
				Tag = mapId
			};
			// The button is checked before Checked is subscribed, so pre-selecting the current map
			// does not fire OnCountryChecked and rebuild the visual.
			if (this.map.MapIdent == mapId.ToString()) button.IsChecked = true;
			button.Checked += OnCountryChecked;
			button.MouseDoubleClick += OnCountryDoubleClick;
			return button;
		}
		#endregion

		#region Handlers
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Detaching makes this setup run only once, even if the control raises Loaded again
			// later.
			this.Loaded -= OnLoaded;

			this.expanderWorld.Tag = "WorldExpanded";
			// The Expanded handler is attached before IsExpanded is restored, so a saved open
			// state fills the panel at once.
			this.expanderWorld.Expanded += OnWorldExpanded;
			this.expanderWorld.IsExpanded = StiSettings.GetBool("MapDesigner", "WorldExpanded", false);

			this.expanderNorthAmerica.Tag = "NorthAmericaExpanded";
			this.expanderNorthAmerica.Expanded += OnNorthAmericaExpanded;
			this.expanderNorthAmerica.IsExpanded = StiSettings.GetBool("MapDesigner", "NorthAmericaExpanded", false);

			this.expanderSouthAmerica.Tag = "SouthAmericaExpanded";
			this.expanderSouthAmerica.Expanded += OnSouthAmericaExpanded;
			this.expanderSouthAmerica.IsExpanded = StiSettings.GetBool("MapDesigner", "SouthAmericaExpanded", false);

			this.expanderEurope.Tag = "EuropeExpanded";
			this.expanderEurope.Expanded += OnEuropeExpanded;
			this.expanderEurope.IsExpanded = StiSettings.GetBool("MapDesigner", "EuropeExpanded", false);

			this.expanderOceania.Tag = "OceaniaExpanded";
			this.expanderOceania.Expanded += OnOceaniaExpanded;
			this.expanderOceania.IsExpanded = StiSettings.GetBool("MapDesigner", "OceaniaExpanded", false);

			this.expanderAsia.Tag = "AsiaExpanded";
			this.expanderAsia.Expanded += OnAsiaExpanded;
			this.expanderAsia.IsExpanded = StiSettings.GetBool("MapDesigner", "AsiaExpanded", false);

			// A MapIdent that does not parse as a StiMapID becomes null and matches no case, as
			// does any id not listed, so only the saved states apply. For example, "Germany" opens
			// the Europe expander, OnEuropeExpanded adds its eight buttons, and the Germany button
			// is created already checked. If that expander was already open from settings, setting
			// it to true again raises nothing new, and its panel is already filled.
			switch (Enum.TryParse(this.map.MapIdent, out StiMapID currentId) ? currentId : (StiMapID?)null)
			{
				case StiMapID.World:
					this.expanderWorld.IsExpanded = true;
					break;

				case StiMapID.AustraliaOceania:
					this.expanderOceania.IsExpanded = true;
					break;

				case StiMapID.SouthAmerica:
					this.expanderSouthAmerica.IsExpanded = true;
					break;

				case StiMapID.UsaAlaska:
				case StiMapID.UsaCanada:
					this.expanderNorthAmerica.IsExpanded = true;
					break;

				case StiMapID.Croatia:
				case StiMapID.France:
				case StiMapID.Germany:
				case StiMapID.Italy:
				case StiMapID.NetherlandsEurope:
				case StiMapID.Belgium:
				case StiMapID.Turkey:
				case StiMapID.Europe:
					this.expanderEurope.IsExpanded = true;
					break;

				case StiMapID.Asia:
					this.expanderAsia.IsExpanded = true;
					break;
			}
        }

        private void OnCountryDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var button = (CloudMapRadioButton)sender;
            var mapId = (StiMapID)button.Tag;
            // When the map is already current, no rebuild is done and only the tab switch runs.
            // This happens when the first click of the double-click has already checked the button
            // and run OnCountryChecked.
            if (mapId.ToString() != map.MapIdent)
            {
                map.MapIdent = mapId.ToString();
                map.MapData = null;
                designerWindow.mapVisual.Render();
                designerWindow.mapVisual = new Viewer.StiMapVisual(null, map);
                designerWindow.SetDefaultValues(designerWindow.mapVisual.painter.MapData);
                designerWindow.mapVisual.Loaded += designerWindow.OnMapVisualLoaded;
                designerWindow.contentPresenter.Content = designerWindow.mapVisual;
            }
            designerWindow.tabControl.SelectedIndex = 1;
        }

        private void OnCountryChecked(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			var button = (CloudMapRadioButton)sender;
			var mapId = (StiMapID)button.Tag;

			// The old visual is rendered once more before it is replaced by a new one built from
			// the updated map. The designer's defaults are then seeded from the new painter's
			// MapData, and Loaded is hooked before the visual is shown, so OnMapVisualLoaded sees
			// it load.
			map.MapIdent = mapId.ToString();
			map.MapData = null;
			designerWindow.mapVisual.Render();
			designerWindow.mapVisual = new Viewer.StiMapVisual(null, map);
			designerWindow.SetDefaultValues(designerWindow.mapVisual.painter.MapData);
			designerWindow.mapVisual.Loaded += designerWindow.OnMapVisualLoaded;
			designerWindow.contentPresenter.Content = designerWindow.mapVisual;
		}

		private void OnAsiaExpanded(object sender, RoutedEventArgs e)
		{
			// Each Expanded handler removes itself, so its buttons are added only on the first
			// expansion and later openings reuse them.
			this.expanderAsia.Expanded -= OnAsiaExpanded;

			this.wrapPanelAsia.Children.Add(CreateButton(StiMapID.Asia));
		}

		private void OnOceaniaExpanded(object sender, RoutedEventArgs e)
		{
			this.expanderOceania.Expanded -= OnOceaniaExpanded;

			this.wrapPanelOceania.Children.Add(CreateButton(StiMapID.AustraliaOceania));
		}

		private void OnEuropeExpanded(object sender, RoutedEventArgs e)
		{
			this.expanderEurope.Expanded -= OnEuropeExpanded;

			// Eight tiles are added, in the same order the wrap panel displays them.
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Europe));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Croatia));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Germany));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.NetherlandsEurope));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Belgium));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Italy));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.Turkey));
			this.wrapPanelEurope.Children.Add(CreateButton(StiMapID.France));
			
		}

		private void OnSouthAmericaExpanded(object sender, RoutedEventArgs e)
		{
			this.expanderSouthAmerica.Expanded -= OnSouthAmericaExpanded;

            this.wrapPanelSouthAmerica.Children.Add(CreateButton(StiMapID.SouthAmerica));
		}

		private void OnNorthAmericaExpanded(object sender, RoutedEventArgs e)
		{
			this.expanderNorthAmerica.Expanded -= OnNorthAmericaExpanded;

			this.wrapPanelNorthAmerica.Children.Add(CreateButton(StiMapID.UsaAlaska));
			this.wrapPanelNorthAmerica.Children.Add(CreateButton(StiMapID.UsaCanada));
		}

		private void OnWorldExpanded(object sender, RoutedEventArgs e)
		{
			this.expanderWorld.Expanded -= OnWorldExpanded;

			this.wrapPanelWorld.Children.Add(CreateButton(StiMapID.World));
		}
        #endregion
    }
}
