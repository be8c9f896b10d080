/*
 * Shows a gallery of radio buttons, one per map style, each with a preview drawn from a sample
 * map. The list holds the report's own map styles first, then those registered in
 * StiOptions.Services.MapStyles. Buttons for StiMapStyleFX entries carry a StiMapStyleIdent in
 * Tag, and all others carry the style name; OnStyleChecked uses that type to decide which map
 * property to set. Checking a button changes the edited map and asks the designer window's painter
 * to update.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CloudRadioButton = Stimulsoft.Report.Wpf.ControlsV2.CloudRadioButton;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiMapStylesControl.xaml
	/// </summary>
	public partial class StiMapStylesControl : UserControl
	{
		#region Fields
		private StiMapDesignerWindow designerWindow;

		private StiMap map;
		#endregion

		#region Methods
		public StiMapStylesControl(StiMapDesignerWindow designerWindow, StiMap map)
		{
			InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this)) return;
			this.designerWindow = designerWindow;
			this.map = map;

			Localize();
			this.Loaded += OnLoaded;
		}

		private void Localize()
		{
			this.labelStyleDesigner.Text = StiLocalization.Get("FormStyleDesigner", "title");
		}

		/// <summary>
		/// The local map is a new sample, so the field holding the edited map is not changed. It is
		/// painted with GDI into a 200x100 bitmap, converted to an image source, and shown
		/// unstretched at that size.
		/// </summary>
		private System.Windows.Controls.Image GetIcon(StiMapStyle style)
		{
			var map = StiMapHelper.GetMapSample();
			// The bounds are 200x100 in hundredths of an inch, converted to report units to match
			// the bitmap's 200x100 pixels.
			map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new Base.Drawing.RectangleD(0, 0, 200, 100));
			if (style is StiMapStyleFX)
			{
				map.MapStyle = ((StiMapStyleFX)style).StyleId;
			}
			else
			{
                map.ComponentStyle = style.Name;
			}
			map.Report.Info.Zoom = 1;

			var image = new System.Windows.Controls.Image { Stretch = System.Windows.Media.Stretch.None };
			using (var bitmap = new System.Drawing.Bitmap(200, 100))
			{
				using (var g = Graphics.FromImage(bitmap))
				{
					new StiMapGdiPainter().PaintMap(map, g, new RectangleF(0, 0, 200, 100));
				}
				image.Source = StiImageHelper.GetImageSource(bitmap);
			}
			return image;
        }
        #endregion

        #region Handlers
        private void OnLoaded(object sender, RoutedEventArgs e)
		{
			var styles = new List<StiMapStyle>();
			styles.AddRange(map.Report.Styles.Cast<StiBaseStyle> ().OfType<StiMapStyle>());
			styles.AddRange(StiOptions.Services.MapStyles);

			foreach (var style in styles)
			{
				var border = new Border
				{
					Height = 102,
					Margin = new Thickness(5, 5, 5, 0),
					BorderBrush = System.Windows.Media.Brushes.LightGray,
					BorderThickness = new Thickness(1),
					Child = GetIcon(style)
                };

				var textBlock = new TextBlock
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					VerticalAlignment = VerticalAlignment.Center,
					Margin = new Thickness(4),
					Text = style is StiMapStyleFX ? ((StiMapStyleFX)style).LocalizeName : style.Name
				};

				var panel = new StackPanel();
				panel.Children.Add(border);
				panel.Children.Add(textBlock);

				var button = new CloudRadioButton
				{
					Width = 280,
					MinHeight = 120,
                    Content = panel
				};

				if (style is StiMapStyleFX)
				{
					button.Tag = ((StiMapStyleFX)style).StyleId;
					// The check state is set before Checked is subscribed, so marking the current
					// style does not trigger an update.
					if (map.MapStyle == ((StiMapStyleFX)style).StyleId) 
						button.IsChecked = true;
				}
				else
				{
					button.Tag = style.Name;
					if (map.ComponentStyle == style.Name) button.IsChecked = true;
				}
				button.Checked += OnStyleChecked;
				this.panelStyles.Children.Add(button);
			}
		}

		private void OnStyleChecked(object sender, RoutedEventArgs e)
		{
			var button = (CloudRadioButton)sender;
			if (button.Tag is StiMapStyleIdent)
			{
				map.MapStyle = (StiMapStyleIdent)button.Tag;
				// Picking an FX style clears ComponentStyle, but picking a named style leaves
				// MapStyle unchanged.
				map.ComponentStyle = string.Empty;
			}
			else
			{
				map.ComponentStyle = (string)button.Tag;
            }
			designerWindow.mapVisual.painter.Update(true);
		}
        #endregion
    }
}
