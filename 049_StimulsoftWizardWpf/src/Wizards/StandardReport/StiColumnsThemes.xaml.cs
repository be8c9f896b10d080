/*
 * A WPF user control that offers report style collections as 70-pixel toggle buttons, each tagged
 * with its collection and showing a 32x32 preview icon above a caption. Outside design mode the
 * constructor localizes the group headers, then fills panelThemes with a "none" button plus one
 * button per .sts file in the themes folder, and fills panelDefaultThemes with sixteen generated
 * color themes (four colors, four shades each). Clicking any button unchecks the previously
 * checked one, records the new one in buttonIsChecked, and copies its Tag into StylesCollection.
 * AddStyles appends further collections to panelThemes later.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Interaction logic for StiColumnsThemes.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsThemes : UserControl
    {
        #region Properties
        /// <summary>
        /// Holds the Tag of the last clicked button: null until a themed button is clicked, and
        /// null again after the "none" button.
        /// </summary>
        public StiStylesCollection StylesCollection { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Collapses the file-based themes group and sets its grid row height to zero, so the
        /// default color themes, with their margin removed, take the freed space.
        /// </summary>
        public void HideOtherThemes()
        {
            this.groupThemes.Visibility = System.Windows.Visibility.Collapsed;
            this.firstRow.Height = new GridLength(0, GridUnitType.Pixel);
            this.groupDefaultThemes.Margin = new Thickness(0);
        }

        /// <summary>
        /// An empty collection adds no button; otherwise the caption is the CollectionName of the
        /// first style.
        /// </summary>
        public void AddStyles(StiStylesCollection styles)
        {
            if (styles.Count == 0) return;

            string categoryName = string.Empty;
            if (styles.Count > 0)
                categoryName = styles[0].CollectionName;

            // The new button gets the same click handler as the loaded ones, so selecting it
            // updates StylesCollection in the same way.
            var button = CreateStyleButton(styles, categoryName);

            this.panelThemes.Children.Add(button);
        }
        #endregion

        #region Methods
        private void LoadStylesCollections()
        {
            // The "none" button has a null Tag, so selecting it sets StylesCollection to null, and
            // GetIcon draws a plain white box for it. It starts checked and seeds buttonIsChecked,
            // which buttonStyle_Click dereferences on every click.
            StiToggleButton4 buttonNone = CreateStyleButton(null, StiLocalization.Get("PropertyEnum", "StiCheckStyleNone"));
            buttonNone.IsChecked = true;
            this.buttonIsChecked = buttonNone;
            this.panelThemes.Children.Add(buttonNone);

            // When no designer path is configured, falls back to a Themes subfolder of the
            // application directory.
            string path = StiOptions.Designer.DefaultStylesCollectionsPath;
            if (string.IsNullOrEmpty(path))
            {
                path = StiOptions.Configuration.ApplicationDirectory + @"\Themes\";
            }

            if (Directory.Exists(path))
            {
                DirectoryInfo di = new DirectoryInfo(path);
                // Each .sts file becomes one button, captioned with the CollectionName of its
                // first style, or null when the file loads no styles.
                FileInfo[] fi = di.GetFiles("*.sts");
                foreach (var f in fi)
                {
                    var styles = new StiStylesCollection();
                    var stylesSheet = new StiStylesSheet(styles);
                    stylesSheet.Load(f.FullName);

                    string categoryName = null;
                    foreach (StiBaseStyle style in styles)
                    {
                        categoryName = style.CollectionName;
                        break;
                    }

                    StiToggleButton4 button = CreateStyleButton(styles, categoryName);
                    this.panelThemes.Children.Add(button);
                }
            }
            

            // The report exists only as the context the styles creator needs and is disposed once
            // all four color families are built.
            StiReport report = new StiReport();
            StiStylesCreator creator = new StiStylesCreator(report)
            {
                MaxNestedLevel = 1,
                ShowBorders = true
            };
            CreateDefaultColorThemes(Color.FromRgb(144, 60, 57), Loc.GetColor("Red"), creator);
            CreateDefaultColorThemes(Color.FromRgb(117, 140, 72), Loc.GetColor("Green"), creator);
            CreateDefaultColorThemes(Color.FromRgb(69, 98, 135), Loc.GetColor("Blue"), creator);
            CreateDefaultColorThemes(Color.FromRgb(75, 75, 75), Loc.GetColor("Gray"), creator);

            report.Dispose();
        }

        /// <summary>
        /// Adds four buttons per color: for i = 0..3 the shade is 100 - i*25 percent and the base
        /// color is lightened by i*45. For example, i = 2 gives "Blue 50%" lightened by 90.
        /// </summary>
        private void CreateDefaultColorThemes(Color colorBase, string name, StiStylesCreator creator)
        {
            for (int i = 0; i < 4; i++)
            {
                // The space-separated name is passed to the creator, while the caption built below
                // uses a line break so it splits over two lines in the 70-pixel button.
                string str = name + " " + (100 - i * 25).ToString() + "%";
                Color col = StiColorHelper.Light(colorBase, (byte) (i * 45));
                var ret = creator.CreateStyles(str, StiColorHelper.WpfColorToColor(col));
                // The created styles are copied into a StiStylesCollection because that is the
                // type the click handler reads back from the Tag.
                var stylesCollection = new StiStylesCollection();
                foreach (StiBaseStyle style in ret)
                {
                    stylesCollection.Add(style);
                }

                str = name + "\n" + (100 - i * 25).ToString() + "%";
                StiToggleButton4 button = CreateStyleButton(stylesCollection, str);
                this.panelDefaultThemes.Children.Add(button);
            }
        }

        /// <summary>
        /// The Tag carries the collection, possibly null, which buttonStyle_Click later casts back.
        /// The content stacks the icon grid above a wrapping, centered caption.
        /// </summary>
        private StiToggleButton4 CreateStyleButton(StiStylesCollection stylesCollection, string text)
        {
            var stb = new StiToggleButton4
            {
                Tag = stylesCollection,
                Height = 70,
                Width = 70,
                Focusable = true,
                Margin = new Thickness(0)
            };
                
            var sp = new StackPanel();
            var img = GetIcon(stylesCollection);
            img.Stretch = System.Windows.Media.Stretch.Uniform;
            var grd = new Grid {Margin = new Thickness(3), VerticalAlignment = System.Windows.VerticalAlignment.Top, HorizontalAlignment = System.Windows.HorizontalAlignment.Center};
            grd.Children.Add(img);
            var textBlock = new TextBlock
            {
                TextWrapping = System.Windows.TextWrapping.Wrap,
                Text = text,
                TextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            };

            sp.Children.Add(grd);
            sp.Children.Add(textBlock);

            stb.Content = sp;
            stb.Click += buttonStyle_Click;

            return stb;
        }

        /// <summary>
        /// Draws the preview into a DrawingVisual as 6-pixel-high stripes, one or more per
        /// StiStyle, chosen by the placement flags of the style's first condition. Placements are
        /// tested in order: Header at y=1, Footer at y=25, Odd at y=7 and y=19, Even at y=13. The
        /// first matching flag wins, and Even is reached only when none of the earlier flags match.
        /// </summary>
        private Image GetIcon(StiStylesCollection stylesCollection)
        {
            Image img = new Image {Height = 32, Width = 32, Stretch = System.Windows.Media.Stretch.None};
            DrawingVisual dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();
            if (stylesCollection != null)
            {
                foreach (var baseStyle in stylesCollection)
                {
                    var style = baseStyle as StiStyle;
                    if (style != null)
                    {
                        for (int i = 1; i <= style.Conditions.Count; i++)
                        {
                            foreach (StiStyleCondition condition in style.Conditions)
                            {
                                if ((condition.Placement & StiStyleComponentPlacement.Header) > 0)
                                { DrawElementIcon(dc, style, 1); break; }
                                if ((condition.Placement & StiStyleComponentPlacement.Footer) > 0)                
                                { DrawElementIcon(dc, style, 25); break; }
                                if ((condition.Placement & StiStyleComponentPlacement.OddStyle) > 0)              
                                { DrawElementIcon(dc, style, 7); DrawElementIcon(dc, style, 19); break; }
                                if ((condition.Placement & StiStyleComponentPlacement.EvenStyle) > 0)               
                                { DrawElementIcon(dc, style, 13); }
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A null collection, used by the "none" button, gets a white square with a gray
                // border instead of stripes.
                StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1), new Rect(0, 0, 32, 32));
            }

            dc.Close();

            // The vector DrawingImage lets the Uniform stretch set in CreateStyleButton scale the
            // icon without pixelation.
            img.Source = new DrawingImage(dv.Drawing);

            return img;
        }

        /// <summary>
        /// Draws a 32x6 bar at height y, filled with the style's background color and outlined in
        /// gray, plus a 1-pixel line in the text color 3 pixels down from x=3 to x=29, standing in
        /// for a line of text.
        /// </summary>
        private void DrawElementIcon(DrawingContext dc, StiStyle style, int y)
        {
            System.Drawing.Color color = StiBrush.ToColor(style.Brush);
            Brush newBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color));
            System.Drawing.Color color2 = StiBrush.ToColor(style.TextBrush);
            SolidColorBrush brush2 = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color2));
            System.Windows.Rect rect = new System.Windows.Rect(0, y, 32, 6);
            System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1);
            System.Windows.Media.Pen pen2 = new System.Windows.Media.Pen(brush2, 1);
            StiWpfDrawing.DrawRectangle(dc, newBrush, pen, rect);
            StiWpfDrawing.DrawLine(dc, pen2, 3, y + 3, 29, y + 3);
        }

        private void Localize()
        {
            this.groupThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "Themes"));
            this.groupDefaultThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "DefaultThemes"));
        }

        /// <summary>
        /// Unchecks the previously recorded button so only the latest selection stays marked, then
        /// publishes the clicked button's collection.
        /// </summary>
        private void buttonStyle_Click(object sender, RoutedEventArgs e)
        {
            StiToggleButton4 button = sender as StiToggleButton4;
            var stylesCollection = button.Tag as StiStylesCollection;
            this.buttonIsChecked.IsChecked = false;
            this.buttonIsChecked = button;
            StylesCollection = stylesCollection;
        }
        #endregion

        #region Fields
        /// <summary>
        /// The button currently marked as selected; first set to the "none" button in
        /// LoadStylesCollections.
        /// </summary>
        StiToggleButton4 buttonIsChecked;
        #endregion

        #region Constructors
        public StiColumnsThemes()
        {
            InitializeComponent();
            // Returns early in the designer, so no theme files are read and no temporary report is
            // created.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
            LoadStylesCollections();
        }
        #endregion
    }
}
