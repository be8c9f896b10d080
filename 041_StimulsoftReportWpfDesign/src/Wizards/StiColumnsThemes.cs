/*
 * Shows a theme picker for the columns wizard: a grid of 80x80 toggle buttons, each carrying a
 * style collection in its Tag and a small drawn preview icon. The constructor fills it with a
 * "none" button, one button per .sts file in the themes folder, and five collections generated
 * from base colors. AddStyles can append more buttons later. Clicking a button makes it the single
 * checked button, stores its collection in StylesCollection and pushes it to stylesCollectionView
 * for a preview.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;
using WpfColor = System.Windows.Media.Color;
using WpfBrush = System.Windows.Media.Brush;
using WpfPen = System.Windows.Media.Pen;
using WpfDrawingContext = System.Windows.Media.DrawingContext;
using WpfDrawingImage = System.Windows.Media.DrawingImage;
using WpfDrawingVisual = System.Windows.Media.DrawingVisual;
using WpfImage = System.Windows.Controls.Image;
using WpfTextBlock = System.Windows.Controls.TextBlock;
using WpfThickness = System.Windows.Thickness;
using WpfSolidColorBrush = System.Windows.Media.SolidColorBrush;
using WpfBrushes = System.Windows.Media.Brushes;
using WpfColors = System.Windows.Media.Colors;
using WpfColorConverter = System.Windows.Media.ColorConverter;
using WpfRect = System.Windows.Rect;
using GdiColor = System.Drawing.Color;
using GdiPen = System.Drawing.Pen;
using GdiBrush = System.Drawing.Brush;
using GdiBrushes = System.Drawing.Brushes;
using GdiGraphics = System.Drawing.Graphics;
using GdiGraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
using GdiFillMode = System.Drawing.Drawing2D.FillMode;
using GdiSolidBrush = System.Drawing.SolidBrush;
using GdiBitmap = System.Drawing.Bitmap;
using GdiPointF = System.Drawing.PointF;
using GdiFontStyle = System.Drawing.FontStyle;
using GdiRectangle = System.Drawing.RectangleF;
using GdiRectangleF = System.Drawing.Rectangle;
using GdiFont = System.Drawing.Font;
using GdiSize = System.Windows.Size;
using GdiColorConverter = System.Drawing.ColorConverter;
using GdiColorTranslator = System.Drawing.ColorTranslator;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
	/// <summary>
	/// Interaction logic for StiColumnsThemes.xaml
	/// </summary>
    [DesignTimeVisible(false)]
	public partial class StiColumnsThemes : UserControl
	{
		#region Properties
	    /// <summary>
	    /// The one button currently checked. LoadStylesCollections sets it to the "none" button, so
	    /// it is not null when a click arrives.
	    /// </summary>
	    private StiToggleButton4 buttonIsChecked;

        private StiStylesCollection stylesCollection;
        /// <summary>
        /// The collection of the last clicked button. It is null while "none" is selected, because
        /// that button's Tag is null.
        /// </summary>
        public StiStylesCollection StylesCollection
        {
            get
            {
                return stylesCollection;
            }
            set
            {
                stylesCollection = value;
            }
        }
		#endregion

        #region Methods.Event
        /// <summary>
        /// Unchecks the previously checked button by hand so that only one button stays checked. It
        /// then reads the new collection from the button's Tag and hands it to the preview view,
        /// which InvalidateVisual makes redraw.
        /// </summary>
        private void buttonStyle_Click(object sender, RoutedEventArgs e)
        {
            StiToggleButton4 button = sender as StiToggleButton4;
            StiStylesCollection styles = button.Tag as StiStylesCollection;

            this.buttonIsChecked.IsChecked = false;
            this.buttonIsChecked = button;
            this.stylesCollection = styles;
            this.stylesCollectionView.StylesCollection = styles;
            this.stylesCollectionView.InvalidateVisual();
        }
        /// <summary>
        /// Appends one button to the file-themes panel for a caller-supplied collection. An empty
        /// collection adds nothing, and the label comes from the first style's CollectionName.
        /// </summary>
        public void AddStyles(StiStylesCollection styles)
        {
            if (styles.Count == 0) return;

            string groupText = string.Empty;
            if (styles.Count > 0)
            {
                groupText = styles[0].CollectionName;
            }

            StiToggleButton4 button = this.CreateStyleButton(styles, groupText);
            this.panelThemes.Children.Add(button);
        }

        #endregion

        #region Methods
        /// <summary>
        /// The "none" button has to be created first: it is checked and stored in buttonIsChecked
        /// before any other button exists.
        /// </summary>
        private void LoadStylesCollections()
        {
            StiToggleButton4 buttonNone = this.CreateStyleButton(null, StiLocalization.Get("PropertyEnum", "StiCheckStyleNone"));
            buttonNone.IsChecked = true;
            this.buttonIsChecked = buttonNone;
            this.panelThemes.Children.Add(buttonNone);

            // Uses the configured styles path when one is set, otherwise the Themes subfolder of
            // the application directory. If the folder does not exist, no file-based buttons are
            // added.
            string themeDirectory = StiOptions.Designer.DefaultStylesCollectionsPath;
            if (string.IsNullOrEmpty(themeDirectory))
            {
                themeDirectory = StiOptions.Configuration.ApplicationDirectory + @"\Themes\";
            }

            if (Directory.Exists(themeDirectory))
            {
                DirectoryInfo di = new DirectoryInfo(themeDirectory);
                FileInfo[] files = di.GetFiles("*.sts");
                foreach (FileInfo fileInfo in files)
                {
                    StiStylesCollection styles = new StiStylesCollection();
                    StiStylesSheet stylesSheet = new StiStylesSheet(styles);
                    stylesSheet.Load(fileInfo.FullName);

                    // Only the first style's CollectionName labels the button. A file with no
                    // styles gives a null label.
                    string groupText = null;
                    foreach (StiBaseStyle style in styles)
                    {
                        groupText = style.CollectionName;
                        break;
                    }

                    StiToggleButton4 button = this.CreateStyleButton(styles, groupText);
                    this.panelThemes.Children.Add(button);
                }
            }

            // The report exists only to back the styles creator and is disposed once the five
            // generated themes are built.
            StiReport report = new StiReport();
            StiStylesCreator creator = new StiStylesCreator(report)
            {
                MaxNestedLevel = 1,
                ShowBorders = true
            };
            // Each name is the localized chart "Style" text with a number appended by string
            // concatenation, so the five generated themes end in 21, 24, 25, 26 and 27.
            CreateDefaultColorThemes(ColorTranslator.FromHtml("#0bac45").ToWpfColor(), StiLocalization.Get("Chart", "Style") + 21, creator);
            CreateDefaultColorThemes(ColorTranslator.FromHtml("#b5a1dd").ToWpfColor(), StiLocalization.Get("Chart", "Style") + 24, creator);
            CreateDefaultColorThemes(ColorTranslator.FromHtml("#ffc000").ToWpfColor(), StiLocalization.Get("Chart", "Style") + 25, creator);
            CreateDefaultColorThemes(ColorTranslator.FromHtml("#ed7d31").ToWpfColor(), StiLocalization.Get("Chart", "Style") + 26, creator);
            CreateDefaultColorThemes(ColorTranslator.FromHtml("#239fd9").ToWpfColor(), StiLocalization.Get("Chart", "Style") + 27, creator);
            report.Dispose();
        }
        /// <summary>
        /// Asks the creator for styles derived from one base color, converting WPF to GDI+ color
        /// because the creator takes a GDI+ color. It copies the returned list into a new
        /// collection so it can serve as a button Tag, and places the button in the default-themes
        /// panel rather than the file-themes panel.
        /// </summary>
        private void CreateDefaultColorThemes(WpfColor colorBase, string name, StiStylesCreator creator)
        {
            List<StiBaseStyle> styles = creator.CreateStyles(name, colorBase.ToGdiColor());
            StiStylesCollection style2 = new StiStylesCollection();
            foreach (StiBaseStyle style in styles)
            {
                style2.Add(style);
            }

            StiToggleButton4 button = this.CreateStyleButton(style2, name);
            this.panelDefaultThemes.Children.Add(button);
        }
        /// <summary>
        /// A null collection is allowed: the button then carries a null Tag and GetIcon draws a
        /// plain frame. Every button shares buttonStyle_Click.
        /// </summary>
        private StiToggleButton4 CreateStyleButton(StiStylesCollection stylesCollection, string text)
        {
            StiToggleButton4 button = new StiToggleButton4()
            {
                Tag = stylesCollection,
                Height = 80,
                Width = 80,
                Focusable = true
            };

            WpfTextBlock textBlock = new WpfTextBlock()
            {
                TextWrapping = TextWrapping.Wrap,
                Text = text,
                TextAlignment = TextAlignment.Center
            };

            StackPanel panel = new StackPanel();
            panel.Children.Add(this.GetIcon(stylesCollection));
            panel.Children.Add(textBlock);

            button.Content = panel;
            button.Click += new RoutedEventHandler(buttonStyle_Click);

            return button;
        }
        /// <summary>
        /// Builds a 32x32 drawing preview and shows it in a 48x48 image with Stretch.None, so it
        /// stays at its natural size inside the image box.
        /// </summary>
        private WpfImage GetIcon(StiStylesCollection stylesCollection)
        {
            WpfImage image = new WpfImage
            {
                Height = 48,
                Width = 48,
                Margin = new WpfThickness(3),
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Center,
                Stretch = Stretch.None
            };

            WpfDrawingVisual visual = new WpfDrawingVisual();
            WpfDrawingContext dc = visual.RenderOpen();
            if (stylesCollection != null)
            {
                for (int index = 0; index < stylesCollection.Count; index++)
                {
                    if (stylesCollection[index] is StiStyle)
                    {
                        StiStyle style = (StiStyle)stylesCollection[index];

                        // The inner loop always breaks after its first condition, so only the
                        // first condition's Placement picks the bar position.
                        for (int j = 1; j <= style.Conditions.Count; j++)
                        {
                            foreach (StiStyleCondition condition in style.Conditions)
                            {
                                // Each tested Placement bit maps to bar rows at fixed y values: 64
                                // to y=1, 2048 to y=13, 4096 to both y=7 and y=19, and 128 to
                                // y=25. With a bar height of 6, these rows tile the 32-pixel icon
                                // from top to bottom. If none of these bits is set, nothing is
                                // drawn for that style.
                                if (((int)condition.Placement & 64) > 0)
                                {
                                    this.DrawElementIcon(dc, style, 1);
                                }
                                else if (((int)condition.Placement & 128) > 0)
                                {
                                    this.DrawElementIcon(dc, style, 25);
                                }
                                else if (((int)condition.Placement & 4096) > 0)
                                {
                                    this.DrawElementIcon(dc, style, 7);
                                    this.DrawElementIcon(dc, style, 19);
                                }
                                else if (((int)condition.Placement & 2048) > 0)
                                {
                                    this.DrawElementIcon(dc, style, 13);
                                }
                                else
                                {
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
                // A null collection (the "none" button) gets an empty white square with a gray
                // border instead of bars.
                StiWpfDrawing.DrawRectangle(
                    dc, 
                    WpfBrushes.White, 
                    new WpfPen(WpfBrushes.Gray, 1),
                    new WpfRect(0, 0, 32, 32));
            }
            // The context must be closed before visual.Drawing holds the recorded content that
            // becomes the image source.
            dc.Close();

            image.Source = new System.Windows.Media.DrawingImage(visual.Drawing);

            return image;
        }
        /// <summary>
        /// Draws one 32x6 bar at row y, filled with the style's background brush color and outlined
        /// in gray. It then draws a horizontal line through the middle in the text brush color with
        /// alpha 100 of 255. For y=7 the bar covers 7–13 and the line runs from x=3 to x=29 at
        /// y=10.
        /// </summary>
        private void DrawElementIcon(WpfDrawingContext dc, StiStyle style, int y)
        {
            WpfBrush brush = new WpfSolidColorBrush(StiColorHelper.ColorToWpfColor(StiBrush.ToColor(style.Brush)));
            GdiColor color2 = StiBrush.ToColor(style.TextBrush);
            WpfBrush brush2 = new WpfSolidColorBrush(
                StiColorHelper.ColorToWpfColor(GdiColor.FromArgb(100, color2.R, color2.G, color2.B)));
            WpfRect rect = new WpfRect(0, y, 32, 6);
            WpfPen pen = new WpfPen(WpfBrushes.Gray, 1);
            WpfPen pen2 = new WpfPen(brush2, 1);

            StiWpfDrawing.DrawRectangle(dc, brush, pen, rect);
            StiWpfDrawing.DrawLine(dc, pen2, 3, y + 3, 29, y + 3);
        }
		#endregion

        #region Localization
        private void Localize()
        {
            groupThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "Themes"));
            groupDefaultThemes.Header = StiHint.CreateHint(StiLocalization.Get("Wizards", "DefaultThemes"));
        }
        #endregion
    
        #region Constructors
		public StiColumnsThemes()
		{
			InitializeComponent();
            // In the XAML designer, the control skips localization and loading styles from disk.
            if (DesignerProperties.GetIsInDesignMode(this)) 
                return;

            this.Localize();
            this.LoadStylesCollections();
		}
		#endregion
	}
}
