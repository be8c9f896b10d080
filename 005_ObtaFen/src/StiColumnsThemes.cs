/*
 * Builds a WPF picker that lets the user choose one styles collection from a grid of toggle
 * buttons. Outside design mode, construction fills panelThemes with a checked None button plus one
 * button per *.sts file found on disk. It also fills panelDefaultThemes with sixteen generated
 * colour palettes. Each button keeps its collection in Tag and shows a 32x32 preview drawn from
 * the styles' brushes. A click unchecks the previously checked button and exposes the chosen
 * collection through StylesCollection, and AddStyles can append more collections later.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
	public partial class StiColumnsThemes : UserControl
	{
		#region Methods
		/// <summary>
		/// Collapses the file-based themes group and gives firstRow zero height, so only the
		/// generated palettes stay visible; the default group's margin is removed to close the gap.
		/// </summary>
		public void HideOtherThemes()
		{
			groupThemes.Visibility = Visibility.Collapsed;
			firstRow.Height = new GridLength(0, GridUnitType.Pixel);
			groupDefaultThemes.Margin = new Thickness(0);
		}

		/// <summary>
		/// An empty collection adds nothing, so a button created here always carries a non-empty
		/// collection, labelled with the CollectionName of its first style.
		/// </summary>
		public void AddStyles(StiStylesCollection styles)
		{
			if (styles.Count == 0) return;

			string themeName = string.Empty;
			if (styles.Count > 0) themeName = styles[0].CollectionName;

			StiToggleButton4 buttonStyle = CreateStyleButton(styles, themeName);
			panelThemes.Children.Add(buttonStyle);
		}

		/// <summary>
		/// Must run once before any click, because it creates the checked None button (null
		/// collection) that buttonIsChecked first points at.
		/// </summary>
		private void LoadStylesCollections()
		{
			StiToggleButton4 buttonNone = CreateStyleButton(null, StiLocalization.Get("PropertyEnum", "StiCheckStyleNone"));
			buttonNone.IsChecked = true;
			buttonIsChecked = buttonNone;
			panelThemes.Children.Add(buttonNone);

			string path = StiOptions.Designer.DefaultStylesCollectionsPath;
			// A null or empty configured path falls back to a Themes subfolder of the application
			// directory.
			if (string.IsNullOrEmpty(path))
			{
				path = StiOptions.Configuration.ApplicationDirectory + "\\Themes\\";
			}

			// A missing folder is not an error; then only the None button and the generated
			// palettes appear.
			if (Directory.Exists(path))
			{
				var directory = new DirectoryInfo(path);
				var files = directory.GetFiles("*.sts");
				foreach (var file in files)
				{
                    // Each file loads into a fresh collection, so no two buttons share a
                    // collection object.
                    var stylesCollection = new StiStylesCollection();
                    var stylesSheet = new StiStylesSheet(stylesCollection);

					stylesSheet.Load(file.FullName);

					// The label is the CollectionName of the first style in the file; a file with
					// no styles gives a null label.
					string name = null;
					foreach (StiBaseStyle style in stylesCollection)
					{
						name = style.CollectionName;
						break;
					}

					StiToggleButton4 buttonStyle = CreateStyleButton(stylesCollection, name);
					panelThemes.Children.Add(buttonStyle);
				}
			}

            // StiStylesCreator is built on a temporary report, which is disposed after all four
            // palettes have been generated and their styles added to standalone collections.
            var report = StiReport.CreateNewReport();

            var stylesCreator = new StiStylesCreator(report)
            {
                MaxNestedLevel = 1,
                ShowBorders = true
            };

            // Four base colours with four shades each give sixteen buttons.
            CreateDefaultColorThemes(Color.FromRgb(144, 60, 57), Loc.GetColor("Red"), stylesCreator);
            CreateDefaultColorThemes(Color.FromRgb(117, 140, 72), Loc.GetColor("Green"), stylesCreator);
            CreateDefaultColorThemes(Color.FromRgb(69, 98, 135), Loc.GetColor("Blue"), stylesCreator);
            CreateDefaultColorThemes(Color.FromRgb(75, 75, 75), Loc.GetColor("Gray"), stylesCreator);

            report.Dispose();
        }

        private void CreateDefaultColorThemes(Color colorBase, string name, StiStylesCreator creator)
        {
            // count 0..3 yields 100%, 75%, 50% and 25% labels with lightening of 0, 45, 90 and
            // 135; for Red and count = 2 the styles are named "Red 50%" and built from the base
            // colour lightened by 90.
            for (int count = 0; count < 4; count++)
            {
                var colorName = name + " " + (100 - count * 25).ToString() + "%";

                var lightColor = StiColorHelper.Light(colorBase, (byte)(count * 45));
                var styles = creator.CreateStyles(colorName, StiColorHelper.WpfColorToColor(lightColor));

                var collection = new StiStylesCollection();
                foreach (var style in styles) collection.Add(style); 

                // The button label replaces the space with a line break so the percentage sits on
                // its own line inside the 70-pixel button; the style names keep the space.
                colorName = name + "\n" + (100 - count * 25).ToString() + "%";
                
                var button = CreateStyleButton(collection, colorName);
                panelDefaultThemes.Children.Add(button);
            }
        }        

        private StiToggleButton4 CreateStyleButton(StiStylesCollection stylesCollection, string text)
		{
			// Tag holds the collection (null for None) and buttonStyle_Click reads it back from
			// there, so Tag must carry nothing else.
			var buttonStyle = new StiToggleButton4 { Tag = stylesCollection, Height = 70, Width = 70, Margin = new Thickness(0, 0, 3, 3) };
            
			var panel = new StackPanel();

			var image = GetIcon(stylesCollection);
            // GetIcon creates the image with Stretch.None; switching to Uniform lets the preview
            // scale inside its grid.
            image.Stretch = Stretch.Uniform;

            var grid = new Grid
            {
                Margin = new Thickness(3),
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Center
            };

			grid.Children.Add(image);

            var themeLabel = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = text,
                TextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            };

			panel.Children.Add(grid);
			panel.Children.Add(themeLabel);
			
			buttonStyle.Content = panel;

			buttonStyle.Click += buttonStyle_Click;

			return buttonStyle;
		}

		private Image GetIcon(StiStylesCollection stylesCollection)
		{
			var image = new Image { Height = 32, Width = 32, Stretch = Stretch.None };
			var visual = new DrawingVisual();
			var dc = visual.RenderOpen();


			// A null collection, as on the None button, gets a plain white square with a gray
			// border instead of bands.
			if (stylesCollection != null)
			{
				foreach (StiBaseStyle baseStyle in stylesCollection)
				{
					var style = baseStyle as StiStyle;
					if (style != null)
					{
						// The inner loop stops after the first condition, and checks run in the
						// order header, footer, odd, even, so a placement carrying several flags
						// draws only the first matching band.
						for (int placement = 1; placement <= style.Conditions.Count; placement++)
						{
							foreach (StiStyleCondition condition in style.Conditions)
							{
								// Bands sit at y 1 (header), 7 and 19 (odd), 13 (even) and 25
								// (footer); each is 6 pixels tall, so together they span 1 to 31
								// in the 32-pixel icon.
								if ((condition.Placement & StiStyleComponentPlacement.Header) > 0)
								{
									DrawElementIcon(dc, style, 1);
									break;
								}
								else if ((condition.Placement & StiStyleComponentPlacement.Footer) > 0)
								{
									DrawElementIcon(dc, style, 25);
									break;
								}
								else if ((condition.Placement & StiStyleComponentPlacement.OddStyle) > 0)
								{
									DrawElementIcon(dc, style, 7);
									DrawElementIcon(dc, style, 19);
									break;
								}
								else if ((condition.Placement & StiStyleComponentPlacement.EvenStyle) > 0)
								{
									DrawElementIcon(dc, style, 13);
									break;
								}
								break;
							}
						}
					}
				}
			}
			else
			{
				StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.Gray, 1), new Rect(0, 0, 32, 32));
			}

			dc.Close();
			image.Source = new DrawingImage(visual.Drawing);

			return image;
		}

		/// <summary>
		/// Each brush is reduced to a single colour; the band is 32x6 with a gray outline, and a
		/// stroke in the text colour runs across its middle from x 3 to 29, at y 10 for a band at y
		/// 7.
		/// </summary>
		private void DrawElementIcon(DrawingContext dc, StiStyle style, int y)
		{
			var brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(StiBrush.ToColor(style.Brush)));
			var textBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(StiBrush.ToColor(style.TextBrush)));
			var rect = new Rect(0, y, 32, 6);
			var pen = new Pen(Brushes.Gray, 1);
			var penText = new Pen(textBrush, 1);
			StiWpfDrawing.DrawRectangle(dc, brush, pen, rect);
			StiWpfDrawing.DrawLine(dc, penText, 3, y + 3, 29, y + 3);

		}

		private void Localize()
		{
			groupThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "Themes"));
			groupDefaultThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "DefaultThemes"));
        }

		/// <summary>
		/// Relies on buttonIsChecked having been set by LoadStylesCollections; unchecking it first
		/// keeps exactly one button checked, and choosing None sets StylesCollection back to null.
		/// </summary>
		private void buttonStyle_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as StiToggleButton4;
			var stylesCollection = button.Tag as StiStylesCollection;

			buttonIsChecked.IsChecked = false;
			buttonIsChecked = button;
			StylesCollection = stylesCollection;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Null until a themed button is clicked, and again after None is chosen.
		/// </summary>
		public StiStylesCollection StylesCollection { get; private set; }
		#endregion

        #region Fields
        private StiToggleButton4 buttonIsChecked;
		#endregion

		#region Constructors
		public StiColumnsThemes()
		{
			InitializeComponent();
			// In the XAML designer, localization and loading of styles are skipped, leaving both
			// panels empty.
			if (DesignerProperties.GetIsInDesignMode(this))return;

			Localize();
			LoadStylesCollections();
		}
		#endregion
	}
}
