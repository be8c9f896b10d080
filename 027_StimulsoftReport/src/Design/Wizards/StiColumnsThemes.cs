/*
 * Shows a list of style collections as icon items and draws a mock report page that previews the
 * one selected. Construction fills the list in order: a None entry with no collection, then each
 * .sts file found in a themes folder, then five generated color themes; callers can add more
 * through AddStyles. Each item keeps its collection in Tag and its icon in one shared image list
 * under a string key, and GetIcon renders that icon. A selection change invalidates the preview
 * panel, whose Paint handler reads the selected collection and draws sample rows for each style
 * placement through DrawElement, FillElement, AddTextInElement and DrawBorderElement.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Export;
using StiPanel = Stimulsoft.Controls.StiPanel;


namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// Callers use only SelectedStylesCollection and AddStyles; everything else runs from the
    /// constructor and from the control events wired in InitializeComponent.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColumnsThemes : UserControl
    {
        #region Properties
        public StiStylesCollection SelectedStylesCollection
        {
            // Recomputed on every read from the live selection, so it is null when the None item
            // or nothing is selected.
            get { return GetSelectedStylesCollection(); }
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// The preview frame takes its width from the panel, so a resize needs a full repaint.
        /// </summary>
        private void PanelStylesCollection_SizeChanged(object sender, EventArgs e)
        {
            panelStylesCollection.Invalidate();
        }

        /// <summary>
        /// Raised for both the item losing selection and the one gaining it; repeated Invalidate
        /// calls are merged into one repaint.
        /// </summary>
        private void ListViewThemes_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            panelStylesCollection.Invalidate();
        }

        /// <summary>
        /// Draws a blank page frame, then, for each plain style in the selected collection, draws
        /// sample rows at fixed positions chosen by the placement of that style's first condition.
        /// </summary>
        private void PanelStylesCollection_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var styles = GetSelectedStylesCollection();

            int width = panelStylesCollection.Width;
            // The frame height is fixed rather than taken from the panel; every row y argument
            // used below, from 25 to 205, falls inside it.
            int height = StiScaleUI.YYI(300);

            var rect = new Rectangle(StiScaleUI.I10, StiScaleUI.I10, width - StiScaleUI.I20,  height - StiScaleUI.I20);

            // The shadow goes first over the same rectangle, so the white fill that follows covers
            // its inner part and leaves only the edge showing.
            ShadowPainter.Paint(new ShadowPaintInfo()
            {
                Graphics = g,
                Rectangle = new Rectangle(StiScaleUI.I10, StiScaleUI.I10, width - StiScaleUI.I20,  height - StiScaleUI.I20),
                Size = 4,
            });

            StiDrawing.FillRectangle(g, Color.White, rect);
            StiDrawing.DrawRectangle(g, Color.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);            


            // With None selected, only the empty page frame is shown.
            if (styles == null)
                return;

            // Entries that are not StiStyle are skipped and leave no trace in the preview.
            foreach (StiBaseStyle style in styles)
            {
                if (style is StiStyle)
                {
                    var tempStyle = (StiStyle)style;

                    // The inner loop always leaves after its first condition, so only the first
                    // condition's placement decides what is drawn; the outer loop repeats that
                    // same drawing once per condition, and a style with no conditions draws
                    // nothing.
                    for (var index = 1; index <= tempStyle.Conditions.Count; index++)
                    {
                        foreach (StiStyleCondition condition in tempStyle.Conditions)
                        {
                            // Placement is a flag set, and each branch breaks, so the first
                            // matching test wins: a condition flagged both PageHeader and Data
                            // draws only the page number.
                            if ((condition.Placement & StiStylePlacement.PageHeader) > 0)
                            {
                                string[] headerPageTxt = { "Page 1 of 1" };                                
                                // The page number sits near the right edge: x is the frame width
                                // less I(60), and the cell is I(30) wide.
                                DrawElement(g, width - StiScaleUI.I(60), StiScaleUI.I(25), StiScaleUI.I(30), StiScaleUI.I10, tempStyle, headerPageTxt,4);
                                break;
                            }
                            if ((condition.Placement & StiStylePlacement.PageFooter) > 0)
                            {
                                string[] fotterTxt = { "Page 1 of 1" };
                                DrawElement(g, width - StiScaleUI.I(60), height - StiScaleUI.I(30), StiScaleUI.I(30), StiScaleUI.I10, tempStyle, fotterTxt,4);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.ReportTitle) > 0)
                            {
                                string[] headerTitle = { "Report"};
                                DrawElement(g, width - StiScaleUI.I(130), StiScaleUI.I(35), StiScaleUI.I(30), StiScaleUI.I10, tempStyle, headerTitle,5);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.ReportSummary) > 0)
                            {
                                // Two empty strings fill the first two text columns, so the date
                                // lands in the third.
                                string[] headerDate = { "", "", "      " + DateTime.Now.ToShortDateString() };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(205), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, headerDate,4);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.Header) > 0)
                            {
                                string[] reportInfo = { "Company", "Address", "Phone" };
                                // The column header row sits at 45, just above the first group
                                // header at 55.
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(45), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, reportInfo,5);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.Footer) > 0)
                            {
                                string[] groupHeader = { "", "", "          Count: 8" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(195), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupHeader,4);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.DataOddStyle) > 0)
                            {
                                // The y arguments build three groups: A is header 55, rows 65, 75,
                                // 85, footer 95 with "Count: 3"; B is 105, rows 115, 125, 135,
                                // footer 145; C is 155, rows 165, 175, footer 185 with "Count: 2".
                                // The band footer at 195 shows 8, that is 3 + 3 + 2, and the
                                // summary follows at 205. Odd rows take 65, 85, 125, 165 and even
                                // rows 75, 115, 135, 175, so the two styles alternate inside each
                                // group.
                                string[] dataRow = { "Alfreds Futterkiste", "Obbere Str.57", "030-0074321" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(65), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRow,4);
                                dataRow = new[] { "Ana Trujillo Empareddados", "Avda.de la 22", "232-4562845" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(85), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRow,4);
                                dataRow = new[] { "Blauer See Deli", "Forsterstr. 61", "308-1923548" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(125), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRow, 4);
                                dataRow = new[] { "Centro comercial Moctez", "Sieras de Granada 99", "357-8542545" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(165), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRow, 4);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.DataEvenStyle) > 0)
                            {
                                string[] dataRowAlt = { "Around the Horn", "Mataderos 2313", "546-8542545" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(75), width - StiScaleUI.I(40), StiScaleUI.I(10), tempStyle, dataRowAlt,4);
                                dataRowAlt = new[] { "Berglunds snabbkop", "Berguvsvagen 8", "568-6581321" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(115), width - StiScaleUI.I(40), StiScaleUI.I(10), tempStyle, dataRowAlt, 4);
                                dataRowAlt = new[] { "Blondel pere et fils", "24? place Klebe", "889-6814391" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(135), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRowAlt, 4);
                                dataRowAlt = new[] { "Shop-suery Chinese", "Haupstr. 23", "567-6548321" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(175), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, dataRowAlt, 4);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.GroupHeader) > 0)
                            {
                                string[] groupFooter = { "A" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(55), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter, 5);
                                groupFooter = new[] { "B" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(105), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter, 5);
                                groupFooter = new[] { "C" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(155), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter, 5);
                                break;
                            }

                            if ((condition.Placement & StiStylePlacement.GroupFooter) > 0)
                            {
                                string[] groupFooter = { "", "", "          Count: 3" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(95), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter,4);
                                groupFooter = new[] { "", "", "          Count: 3" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(145), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter, 4);
                                groupFooter = new[] { "", "", "          Count: 2" };
                                DrawElement(g, StiScaleUI.I(20), StiScaleUI.I(185), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle, groupFooter, 4);
                                break;
                            }

                            // A Data style adds only border outlines, with no fill or text, at all
                            // eight odd and even row positions.
                            if ((condition.Placement & StiStylePlacement.Data) > 0)
                            {
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(65), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(85), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(125), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(75), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(115), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(135), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(165), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                DrawBorderElement(g, StiScaleUI.I(20), StiScaleUI.I(175), width - StiScaleUI.I(40), StiScaleUI.I10, tempStyle);
                                break;
                            }
                            // Reached when the first condition matches none of the tested
                            // placements; nothing is drawn for that style.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one collection as a new item in the Themes group created during construction. A
        /// null argument throws at the Count check, and an empty collection is ignored.
        /// </summary>
        public void AddStyles(StiStylesCollection styles)
        {
            if (styles.Count == 0) return;

            var bmp = GetIcon(styles);
            // The key is the image count before the add, so it equals the index the new image
            // gets: with 7 images the key is "7", the count becomes 8, and the item below asks for
            // "8 - 1", which is "7".
            this.imageListStyle.Images.Add(this.imageListStyle.Images.Count.ToString(), bmp);

            var name = string.Empty;
            // The label comes from the first style's CollectionName.
            if (styles.Count > 0) name = styles[0].CollectionName;

            this.listViewThemes.Items.Add(new ListViewItem(name, (this.imageListStyle.Images.Count - 1).ToString())
            {
                Tag = styles,
                Group = groupThemes,
                ForeColor = StiUX.Foreground
            });
        }

        /// <summary>
        /// Builds both list groups and every built-in item, and must run after DoScaling so the
        /// icons go into the resized image list.
        /// </summary>
        private void LoadStylesCollections()
        {
            groupThemes = new ListViewGroup(StiLocalization.Get("Wizards", "Themes"));
            this.listViewThemes.Groups.Add(groupThemes);

            // A null collection gives a plain background square as the None icon.
            var none = GetIcon(null);
            this.imageListStyle.Images.Add("None", none);

            // The None item gets no Tag, so selecting it yields a null collection. It is the first
            // item added, which makes it Items[0] for the constructor.
            var item = new ListViewItem(StiLocalization.Get("PropertyEnum", "StiCheckStyleNone"), "None", groupThemes);
            item.ForeColor = StiUX.Foreground;
            this.listViewThemes.Items.Add(item);

            string path = StiOptions.Designer.DefaultStylesCollectionsPath;
            // Falls back to a Themes folder under the application directory when no path is
            // configured.
            if (string.IsNullOrEmpty(path))
                path = StiOptions.Configuration.ApplicationDirectory + "\\Themes\\";

            if (Directory.Exists(path))
            {
                var directoryInfo = new DirectoryInfo(path);
                // GetFiles without arguments lists only the folder's top level, so subfolders are
                // not searched.
                FileInfo[] fileInfo = directoryInfo.GetFiles();
                
                foreach (FileInfo fileItem in fileInfo)
                {                    
                    // The extension match ignores case, so ".STS" files load as well.
                    if (Path.GetExtension(fileItem.FullName).Equals(".sts", StringComparison.InvariantCultureIgnoreCase))
                    {
                        StiStylesCollection styles = new StiStylesCollection();
                        var loader = new StiStylesSheet(styles);
                        loader.Load(fileItem.FullName);
                        string collectionName = null;
                        // A file that yields no styles still gets an item, with a null label and
                        // an icon that is empty inside its border.
                        if (styles.Count > 0) collectionName = styles[0].CollectionName;

                        var stylesBmp = GetIcon(styles);
                        this.imageListStyle.Images.Add(this.imageListStyle.Images.Count.ToString(), stylesBmp);
                        
                        var itemColumns = new ListViewItem(collectionName, (this.imageListStyle.Images.Count - 1).ToString())
                        {
                            Tag = styles,
                            Group = groupThemes,
                            ForeColor = StiUX.Foreground
                        };
                        
                        this.listViewThemes.Items.Add(itemColumns);
                    }
                }
            }

            var groupDefaultThemes = new ListViewGroup(StiLocalization.Get("Wizards", "DefaultThemes"));
            this.listViewThemes.Groups.Add(groupDefaultThemes);
            // The report exists only to feed the styles creator and is disposed once the five
            // themes are built.
            using (var report = new StiReport())
            {
                var stylesCreator = new StiStylesCreator(report) { MaxNestedLevel = 1, ShowBorders = true};                

                // Each name is the localized "Style" text followed by a number, 21 or 24 to 27; it
                // also serves as the image key and the item's image key.
                CreateDefaultColorThemes(ColorTranslator.FromHtml("#90d7cf"), StiLocalization.Get("Chart", "Style") + 21, stylesCreator, groupDefaultThemes);
                CreateDefaultColorThemes(ColorTranslator.FromHtml("#bf717f"), StiLocalization.Get("Chart", "Style") + 24, stylesCreator, groupDefaultThemes);
                CreateDefaultColorThemes(ColorTranslator.FromHtml("#5065a1"), StiLocalization.Get("Chart", "Style") + 25, stylesCreator, groupDefaultThemes);
                CreateDefaultColorThemes(ColorTranslator.FromHtml("#ff885e"), StiLocalization.Get("Chart", "Style") + 26, stylesCreator, groupDefaultThemes);
                CreateDefaultColorThemes(ColorTranslator.FromHtml("#23abdf"), StiLocalization.Get("Chart", "Style") + 27, stylesCreator, groupDefaultThemes);
            }
        }

        /// <summary>
        /// Copies the generated styles into a new StiStylesCollection, so Tag holds the type that
        /// GetSelectedStylesCollection casts to, and adds one item with its icon.
        /// </summary>
        private void CreateDefaultColorThemes(Color colorBase, string name, StiStylesCreator creator, ListViewGroup groupDefaultThemes)
        {
            var stylesColor = creator.CreateStyles(name, colorBase);
            var collection = new StiStylesCollection();
            foreach (var style in stylesColor)
            {
                collection.Add(style);
            }

            // Keyed by the theme name rather than a counter, unlike the file and AddStyles items.
            this.imageListStyle.Images.Add(name, GetIcon(collection));        
            var item = new ListViewItem(name, name)
            {
                Tag = collection,
                Group = groupDefaultThemes,
                ForeColor = StiUX.Foreground
            };
            this.listViewThemes.Items.Add(item);
        }

        /// <summary>
        /// Returns the first selected item's Tag as a collection; MultiSelect is off, so at most
        /// one item is selected. It returns null when nothing is selected or the Tag holds no
        /// collection.
        /// </summary>
        private StiStylesCollection GetSelectedStylesCollection()
        {
            var selectedItems = this.listViewThemes.SelectedItems;
            ListViewItem item = null;
            foreach (ListViewItem selectedItem in selectedItems)
            {
                item = selectedItem;
                break;
            }

            return item?.Tag as StiStylesCollection;
        }

        /// <summary>
        /// Paints a small icon that sketches a table: a header line near the top, alternating row
        /// bands, and a footer band at the bottom, each in its style's brush with a faint line in
        /// its text color.
        /// </summary>
        private Bitmap GetIcon(StiStylesCollection stylesCollection)
        {
            var bmp = new Bitmap(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
            var g = Graphics.FromImage(bmp);

            if (stylesCollection != null)
            {
                int result = 0;
                StiStyle currentStyle = null;
                foreach (StiBaseStyle style in stylesCollection)
                {
                    // A cross-tab or non-StiStyle entry ends drawing at once: the bitmap is
                    // returned as painted so far, without the outer border added at the end.
                    if (style is StiCrossTabStyle || !(style is StiStyle))
                        return bmp;

                    var tempStyle = (StiStyle)style;
                    currentStyle = tempStyle;

                    // As in the preview, only the first condition of each style is examined, once
                    // per condition; result counts those passes and stays 0 only when no style has
                    // any conditions.
                    for (var index = 1; index <= tempStyle.Conditions.Count; index++)
                    {
                        foreach (StiStyleCondition condition in tempStyle.Conditions)
                        {
                            result++;
                            if ((condition.Placement & StiStylePlacement.Header) > 0)
                            {

                                var line0YY = 1;
                                // Header clears the whole icon, wiping any bands drawn by earlier
                                // styles, so the result depends on the order of the styles in the
                                // collection.
                                g.Clear(StiBrush.ToColor(tempStyle.Brush));

                                var textColor = StiBrush.ToColor(tempStyle.TextBrush);
                                // An alpha of 100 out of 255 makes the text color a faint line
                                // that stands in for text.
                                using (var pen = new SolidBrush(Color.FromArgb(100, textColor.R, textColor.G, textColor.B)))
                                {
                                    using (var textPen = new Pen(pen))
                                    {
                                        g.DrawLine(textPen, StiScaleUI.I3, line0YY + StiScaleUI.I3, StiScaleUI.XXI(29), line0YY + StiScaleUI.I3);
                                        // This break leaves the inner loop, so a condition flagged
                                        // both Header and Footer draws only the header.
                                        break;
                                    }
                                }                                
                            }
                            if ((condition.Placement & StiStylePlacement.Footer) > 0)
                            {
                                // The footer band starts at YYI(25) and is I6 high, near the
                                // bottom of the 32-unit icon.
                                var diffYY = StiScaleUI.YYI(25);
                                using (var brush = new SolidBrush(StiBrush.ToColor(tempStyle.Brush)))
                                {
                                    g.FillRectangle(brush, 0, diffYY, StiScaleUI.XXI(32), StiScaleUI.I6);
                                }

                                var textColor = StiBrush.ToColor(tempStyle.TextBrush);
                                using (var pen = new SolidBrush(Color.FromArgb(100, textColor.R, textColor.G, textColor.B)))
                                {
                                    using (var textPen = new Pen(pen))
                                    {
                                        g.DrawLine(textPen, StiScaleUI.I3, diffYY + StiScaleUI.I3, StiScaleUI.XXI(29), diffYY + StiScaleUI.I3);
                                        break;
                                    }
                                }
                            }

                            // Odd bands at 7 and 19 and the even band at 13, each 6 high, tile 7
                            // to 25 as odd, even, odd.
                            if ((condition.Placement & StiStylePlacement.DataOddStyle) > 0)
                            {
                                using (var brush = new SolidBrush(StiBrush.ToColor(tempStyle.Brush)))
                                {
                                    g.FillRectangle(brush, 0, StiScaleUI.YYI(7), StiScaleUI.XXI(32), StiScaleUI.YYI(6));
                                    g.FillRectangle(brush, 0, StiScaleUI.YYI(19), StiScaleUI.XXI(32), StiScaleUI.YYI(6));
                                }

                                var textColor = StiBrush.ToColor(tempStyle.TextBrush);
                                using (var pen = new SolidBrush(Color.FromArgb(100, textColor.R, textColor.G, textColor.B)))
                                {
                                    using (var textPen = new Pen(pen))
                                    {
                                        g.DrawLine(textPen, StiScaleUI.XXI(3), StiScaleUI.YYI(10), StiScaleUI.XXI(29), StiScaleUI.YYI(10));
                                        g.DrawLine(textPen, StiScaleUI.XXI(3), StiScaleUI.YYI(22), StiScaleUI.XXI(29), StiScaleUI.YYI(22));
                                        break;
                                    }
                                }
                            }
                            if ((condition.Placement & StiStylePlacement.DataEvenStyle) > 0)
                            {

                                using (var brush = new SolidBrush(StiBrush.ToColor(tempStyle.Brush)))
                                {
                                    g.FillRectangle(brush, 0, StiScaleUI.I13, StiScaleUI.XXI(32), StiScaleUI.I6);
                                }

                                var textColor = StiBrush.ToColor(tempStyle.TextBrush);
                                using (var pen = new SolidBrush(Color.FromArgb(100, textColor.R, textColor.G, textColor.B)))
                                {
                                    using (var textPen = new Pen(pen))
                                    {
                                        g.DrawLine(textPen, StiScaleUI.I3, StiScaleUI.YYI(16), StiScaleUI.XXI(29), StiScaleUI.I16);
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }

                // When no style had conditions, the icon is filled with the last style's brush and
                // outlined in its border color.
                if (result == 0 && currentStyle != null)
                {
                    g.Clear(StiBrush.ToColor(currentStyle.Brush));
                    using (var pen = new Pen(currentStyle.Border.Color))
                    {
                        g.DrawRectangle(pen, 0, 0, StiScaleUI.XXI(32) - 1, StiScaleUI.YYI(32) - 1);
                    }
                }
            }
            else
            {
                // The None icon is only the background color.
                g.Clear(StiUX.Background);
            }
            // The outline is drawn last, over all style drawing, on every path that reaches here.
            StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, 0, 0, StiScaleUI.XXI(32) - 1, StiScaleUI.YYI(32) - 1);
            g.Dispose();

            return bmp;
        }

        /// <summary>
        /// Fills the row, spreads the texts across it in equal columns, then draws the border over
        /// the fill and text.
        /// </summary>
        private void DrawElement(Graphics g, int x, int y, int width, int height, StiStyle style, string[] texts, int size)
        {
            FillElement(g, x, y, width, height, style);
            // This count equals texts.Length, and it is never 0 for the arrays passed in the
            // preview.
            var count = 0;
            foreach (var txt in texts)
            {
                count++;
            }
            var index = 0;

            foreach (var txt in texts)
            {
                // Multiplying before the integer division keeps the offsets exact: with width 179,
                // XXI(30) giving 30 and three texts, the offsets are 0, 209/3 = 69 and 418/3 =
                // 139. The columns span 30 units past the row width.
                var diffX = x + (index) * (width + StiScaleUI.XXI(30)) / count;
                AddTextInElement(g, diffX, y, style, txt, size);
                index++;
            }
            DrawBorderElement(g, x, y, width, height, style);
        }

        /// <summary>
        /// The brush is sized to the whole row so gradient brushes span it, while the fill is inset
        /// one pixel at the top and left.
        /// </summary>
        private void FillElement(Graphics g, int x, int y, int width, int height, StiStyle style)
        {
           var rect = new Rectangle(x, y, width, height);
            using (var brush = StiBrush.GetBrush(style.Brush, rect))
            {
                g.FillRectangle(brush, x + 1, y + 1, width - 1, height - 1);
            }            
            
        }

        /// <summary>
        /// Uses only the style's font family; size is the em size in points, and the style's own
        /// font size and style are ignored.
        /// </summary>
        private void AddTextInElement(Graphics g, int x, int y, StiStyle style, string text, int size)
        {            
            using (var brushTxt = new SolidBrush(StiBrush.ToColor(style.TextBrush)))
            {
                // The font is created and disposed on every call.
                using (var fontTxt = new Font(style.Font.FontFamily, size))
                { 
                    g.DrawString(text, fontTxt, brushTxt, x + StiScaleUI.I2, y + StiScaleUI.I2);
                }
            }
        }

        /// <summary>
        /// Draws the row border in the style's border color, either as a full rectangle or side by
        /// side as the border flags say.
        /// </summary>
        private void DrawBorderElement(Graphics g, int x, int y, int width, int height, StiStyle style)
        {
            using (var pen = new Pen(style.Border.Color))
            {
                // Either flag draws all four sides; DrawRectangle covers width + 1 by height + 1
                // pixels.
                if (style.Border.IsAllBorderSidesPresent || style.AllowUseBorderSidesFromLocation)
                {
                    g.DrawRectangle(pen, x, y, width, height);
                    return;
                }
                if (style.Border.IsRightBorderSidePresent)
                {
                    // Vertical sides stop at y + height - 1, while the horizontal sides run to x +
                    // width.
                    g.DrawLine(pen, x + width, y, x + width, y + height - 1);
                }
                if (style.Border.IsBottomBorderSidePresent)
                {
                    g.DrawLine(pen, x, y + height, x + width, y + height);
                }
                if (style.Border.IsLeftBorderSidePresent)
                {
                    g.DrawLine(pen, x, y, x, y + height - 1);
                }
                if (style.Border.IsTopBorderSidePresent)
                {
                    g.DrawLine(pen, x, y, x + width, y);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// DoScaling resizes the image list before any icon is added, and DoTheming sets the colors
        /// before items are created.
        /// </summary>
        public StiColumnsThemes()
        {
            InitializeComponent();
            DoScaling();
            DoTheming();
            LoadStylesCollections();

            // Selecting the None item raises ItemSelectionChanged, which queues the first preview
            // paint.
            this.listViewThemes.Items[0].Selected = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns imageListStyle, so its images are released here; the child
            // controls go with base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// At any scale other than 1, rebuilds the image list at the scaled icon size.
        /// </summary>
        private void DoScaling()
        {            
            if (StiScaleUI.Factor != 1)
            {
                this.imageListStyle.Images.Clear();
                this.imageListStyle.ColorDepth = ColorDepth.Depth32Bit;
                this.imageListStyle.ImageSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                // This blank image takes index 0, but items find their images by string key, so it
                // does not shift which icon each item shows.
                imageListStyle.Images.Add(new Bitmap(StiScaleUI.XXI(32), StiScaleUI.YYI(32)));                
            }
        }

        /// <summary>
        /// Sets the list colors; items set their own ForeColor when they are created.
        /// </summary>
        private void DoTheming()
        {
            this.listViewThemes.BackColor = StiUX.Background;
            this.listViewThemes.ForeColor = StiUX.InputForeground;
        }
        #endregion

        #region Methods.Designer
        /// <summary>
        /// The list view is added before the panel, so the panel docks first and takes the right
        /// edge, and the fill-docked list takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.imageListStyle = new ImageList(this.components);
            this.listViewThemes = new ListView();
            this.panelStylesCollection = new StiPanel();
            this.SuspendLayout();

            this.imageListStyle.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListStyle.ImageSize = new Size(32, 32);
            this.imageListStyle.TransparentColor = Color.Transparent;

            this.listViewThemes.BorderStyle = BorderStyle.None;
            this.listViewThemes.Dock = DockStyle.Fill;
            this.listViewThemes.HideSelection = false;
            this.listViewThemes.LargeImageList = this.imageListStyle;
            this.listViewThemes.Location = new Point(0, 0);
            this.listViewThemes.MultiSelect = false;
            this.listViewThemes.Name = "listViewThemes";
            this.listViewThemes.Size = new Size(313, 319);
            this.listViewThemes.TabIndex = 0;
            this.listViewThemes.UseCompatibleStateImageBehavior = false;
            this.listViewThemes.ItemSelectionChanged += this.ListViewThemes_ItemSelectionChanged;

            this.panelStylesCollection.Dock = DockStyle.Right;
            this.panelStylesCollection.Location = new Point(313, 0);
            this.panelStylesCollection.Name = "panelStylesCollection";
            this.panelStylesCollection.Size = new Size(219, 319);
            this.panelStylesCollection.TabIndex = 1;
            this.panelStylesCollection.SizeChanged += this.PanelStylesCollection_SizeChanged;
            this.panelStylesCollection.Paint += new PaintEventHandler(this.PanelStylesCollection_Paint);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listViewThemes);
            this.Controls.Add(this.panelStylesCollection);
            this.Name = "StiColumnsThemes";
            this.Size = new Size(532, 319);
            this.ResumeLayout(false);
        }
        #endregion

        #region Fields.Designer
        /// <summary>
        /// Shared by all items, with keys "None", counter numbers and default theme names.
        /// </summary>
        private ImageList imageListStyle;
        private ListView listViewThemes;
        /// <summary>
        /// Created in LoadStylesCollections and reused by AddStyles for items added later.
        /// </summary>
        private ListViewGroup groupThemes;
        private StiPanel panelStylesCollection;
        private IContainer components;
        #endregion
    }
}
