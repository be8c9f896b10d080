/*
 * Paints a fixed color palette as a control: a titled grid of six rows of theme swatches, a row of
 * standard swatches, an optional row of recent colors, a transparent or from-style row and a row
 * that opens a custom color dialog. Each paint lays the items out top to bottom and records every
 * swatch rectangle under its HTML color text in colorRectanglesHash. Mouse moves and clicks then
 * hit-test against those recorded rectangles to set hover focus, tooltips and the selected color.
 * Setting SelectedColor raises ColorChanged, which is how a hosting popup learns of a pick. Recent
 * colors are read from and written back to the StiDesigner settings section under keys
 * RecentColor0 to RecentColor9.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.ColorPickerItem;

#endregion

namespace Stimulsoft.Report.Win.Controls
{
	[ToolboxItem(false)]
	public class StiColorSelectionControlUX : Control
    {
		#region Methods override
        /// <summary>
        /// Hover tracking depends on rectangles recorded by a previous paint, so nothing can gain
        /// focus before the control has been drawn once.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.SetFocusColor(e.Location.X, e.Location.Y);
        }

        /// <summary>
        /// Clears every hover flag and repaints so no swatch or row keeps its highlight after the
        /// pointer leaves.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.colorFocus = null;
            this.moreColorsFocus = false;

            this.transparentFocus = false;
            
            this.Invalidate();
        }

        /// <summary>
        /// A click first tries the swatch hit-test, then the more-colors row; the more-colors row
        /// is not recorded in the hash, so only the second call reacts to it.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            this.SetSelectedColor(e.Location.X, e.Location.Y);
            this.CheckMoreColorsClick(e.Location.X, e.Location.Y);
        }

        /// <summary>
        /// Ignores the requested height and always uses GetHeight, so the control's height follows
        /// whether a recent-colors row is present.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, this.GetHeight(), specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.Build(e.Graphics);
        }
		#endregion

		#region Fields
		/// <summary>
		/// Number of recent-color settings slots, RecentColor0 through RecentColor9, and the cap on
		/// the recent row shown.
		/// </summary>
		private const int MaxRecentColorsCount = 10;

        private Color selectedColor;

        /// <summary>
        /// Maps HTML color text to a List&lt;Rectangle&gt; of every place that color was drawn; one
        /// color can appear in several rows, and the transparent row is stored here too.
        /// </summary>
        private Hashtable colorRectanglesHash = new Hashtable();

        private List<string> recentColors = new List<string>();

        /// <summary>
        /// HTML text of the color under the pointer, or null when nothing is hovered; the
        /// SelectedColor setter also assigns it.
        /// </summary>
        private string colorFocus;

        private int sizeItemColor = StiScaleUI.I12;

        private int marginStep = StiScaleUI.I4;
		#endregion

		#region Properties
        private string LocThemeColors
        {
            get
            {
                return Loc.Get("Wizards", "Themes");
            }
        }

        private string LocStandardColors
        {
            get
            {
                return Loc.Get("Gui", "colorpickerdialog_tabstandard");
            }
        }

        private string LocNoFill
        {
            get
            {
                return Loc.GetColor("Transparent");
            }
        }

        private string LocFromStyle
        {
            get
            {
                return StiLocalization.Get("FormStyleDesigner", "FromStyle");
            }
        }

        private string LocMoreColors
        {
            get
            {
                // Strips ampersands and periods from the localized label before it is drawn.
                return Loc.Get("Gui", "colorpicker_morecolors").Replace("&", "").Replace(".", "");
            }
        }

        private string LocRecent
        {
            get
            {
                return Loc.Get("FormDatabaseEdit", "RecentConnections");
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Always returns StiUX.Background; assigned values reach only the base property.
            get
            {
                return StiUX.Background;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            // Raises ColorChanged on every assignment; the constructor writes the field instead,
            // so creating the control raises nothing.
            set
            {
                this.selectedColor = value;
                this.colorFocus = ColorTranslator.ToHtml(value);
                this.InvokeColorChanged();
            }
        }

        public string SelectedColotText
        {
            get
            {
                return ColorTranslator.ToHtml(SelectedColor);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFromStyle { get; set; }
        #endregion

		#region Events
		#region ColorChanged

		public event EventHandler ColorChanged;

        protected void InvokeColorChanged()
        {
            this.ColorChanged?.Invoke(this, EventArgs.Empty);
        }
		#endregion

		#region ExpressionChanged

		public event EventHandler ExpressionChanged;

        protected void InvokeExpressionChanged()
        {
            this.ExpressionChanged?.Invoke(this, EventArgs.Empty);
        }
		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Stores the initial color without raising ColorChanged and loads the saved recent colors;
		/// ResizeRedraw repaints, and so rebuilds the layout, whenever the size changes.
		/// </summary>
		public StiColorSelectionControlUX(Color color, ITypeDescriptorContext context)
        {
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.selectedColor = color;
            this.InitializeRecentColors();
        }

        /// <summary>
        /// Reads slots RecentColor0 to RecentColor9 in order and skips empty or missing ones, so
        /// gaps in the settings collapse; for example, values only in slots 0 and 3 give a two-item
        /// list.
        /// </summary>
        private void InitializeRecentColors()
        {
            StiSettings.Load();

            for (int i = 0; i < MaxRecentColorsCount; i++)
            {
                var color = StiSettings.GetStr("StiDesigner", "RecentColor" + i, null);
                if (!string.IsNullOrEmpty(color))
                {
                    this.recentColors.Add(color);
                }
            }
        }

        /// <summary>
        /// Moves the color to the front of the list, removing any earlier copy, then rewrites all
        /// ten slots and blanks the unused ones. Example: list [A, B, C] and color B give [B, A,
        /// C]; slots 0 to 2 receive B, A, C and slots 3 to 9 receive empty strings, which
        /// InitializeRecentColors later skips.
        /// </summary>
        private void SaveRecentColor(Color color)
        {
            var colorText = ColorTranslator.ToHtml(color);
            this.recentColors = this.recentColors.Where(c => c != colorText).ToList();
            this.recentColors.Insert(0, colorText);

            StiSettings.Load();
            for (int dx = 0; dx < MaxRecentColorsCount; dx++)
            {
                if (dx < recentColors.Count)
                {
                    StiSettings.Set("StiDesigner", "RecentColor" + dx, this.recentColors[dx]);
                }
                else
                {
                    StiSettings.Set("StiDesigner", "RecentColor" + dx, string.Empty);
                }
            }
            StiSettings.Save();
        }

        /// <summary>
        /// Lays out and draws every section starting at the top edge, moving nextY down by each
        /// title height, swatch size and margin, and registers each hit area as it goes.
        /// </summary>
        private void Build(Graphics g)
        {
            int x = 0;
            int y = 0;

            // Reset on each paint so that only the first swatch matching the selected color, and
            // only the first hovered match, get the highlight frame.
            this.isSelected = false;
            this.isFocused = false;

            int nextX = x;
            int nextY = y;
            Rectangle titleRect = new Rectangle(nextX, nextY, this.GetWidth(), StiScaleUI.XXI(20));
            this.DrawItemTitle(g, titleRect, this.LocThemeColors);

            nextY = nextY + titleRect.Height + this.marginStep;
            ArrayList colors = this.GetThemeColors();
            for (int colorRow = 0; colorRow < colors.Count; colorRow++)
            {
                var rowObj = colors[colorRow];

                nextX = x + this.marginStep;

                // An extra margin separates the first theme row from the five rows below it.
                if (colorRow == 1)
                {
                    nextY = nextY + this.marginStep;
                }

                // Each theme row is a string[] of HTML color texts held in the ArrayList.
                foreach (var colorText in (string[])rowObj)
                {
                    this.DrawColorRect(g, new Rectangle(nextX, nextY, this.sizeItemColor, this.sizeItemColor), colorText);
                    nextX = nextX + this.sizeItemColor + this.marginStep;
                }

                nextY = nextY + this.sizeItemColor;
            }

            nextX = x;
            nextY = nextY + this.marginStep;

            titleRect = new Rectangle(nextX, nextY, this.GetWidth(), StiScaleUI.XXI(20));
            this.DrawItemTitle(g, titleRect, this.LocStandardColors);

            nextY = nextY + titleRect.Height;
            var standardColors = GetStandardColors();
            nextX = x + this.marginStep;
            nextY = nextY + this.marginStep;
            foreach (var colorText in standardColors)
            {
                this.DrawColorRect(g, new Rectangle(nextX, nextY, this.sizeItemColor, this.sizeItemColor), colorText);
                nextX = nextX + this.sizeItemColor + this.marginStep;
            }

            nextY = nextY + this.sizeItemColor + this.marginStep;

            var recentColorCollection = this.GetRecentColors();
            // The recent section, title included, is drawn only when GetRecentColors returns at
            // least one entry, matching the extra height GetHeight adds for it.
            if (recentColorCollection.Count > 0)
            {
                nextX = x;

                titleRect = new Rectangle(nextX, nextY, this.GetWidth(), StiScaleUI.XXI(20));
                this.DrawItemTitle(g, titleRect, this.LocRecent);

                nextY = nextY + titleRect.Height;

                nextX = x + this.marginStep;
                nextY = nextY + this.marginStep;
                foreach (var colorText in recentColorCollection)
                {
                    this.DrawColorRect(g, new Rectangle(nextX, nextY, this.sizeItemColor, this.sizeItemColor), colorText);
                    nextX = nextX + this.sizeItemColor + this.marginStep;
                }

                nextY = nextY + this.sizeItemColor + this.marginStep;
            }

            nextX = x;
            this.DrawSeparator(g, nextX, nextY);
            nextY++;

            // The whole full-width row is registered under the transparent color's HTML text, so a
            // click anywhere on it selects transparent.
            this.transparentRectangle = new Rectangle(nextX, nextY, this.GetWidth(), StiScaleUI.XXI(20));
            var transparentColorText = ColorTranslator.ToHtml(Color.Transparent);
            this.SetColotToHash(this.transparentRectangle, transparentColorText);
            this.DrawFocusItem(g, this.transparentRectangle, this.transparentFocus);

            var colorRect = new Rectangle(nextX + this.marginStep, nextY + this.marginStep, this.sizeItemColor, this.sizeItemColor);
            // The small square shows the selection frame when transparent is selected, and
            // otherwise a plain button border.
            if (this.SelectedColotText.Equals(transparentColorText))
            {
                this.DrawSelectedRect(g, colorRect);
            }
            else
            {
                StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, colorRect);
            }

            var textRect = new Rectangle(colorRect.Right + this.marginStep, this.transparentRectangle.Y, this.transparentRectangle.Right - colorRect.Right + this.marginStep, this.transparentRectangle.Height);
            // IsFromStyle swaps only the label; the row still selects transparent.
            var textTransparent = this.IsFromStyle ? this.LocFromStyle : this.LocNoFill;
            this.DrawItemText(g, textRect, textTransparent);

            nextY = nextY + this.transparentRectangle.Height;
            nextX = x;
            this.DrawSeparator(g, nextX, nextY);
            nextY++;

            nextX = x;
            // The more-colors row is kept as a rectangle for hover and click checks, but it is not
            // added to the hash.
            this.moreColorsRectangle = new Rectangle(nextX, nextY, this.GetWidth(), StiScaleUI.XXI(20));
            this.DrawFocusItem(g, this.moreColorsRectangle, this.moreColorsFocus);

            var colorImgRect = new Rectangle(nextX + this.marginStep, nextY + this.marginStep, this.sizeItemColor, this.sizeItemColor);
            using (var imageMoreColor = this.GetImageMoreColor())
            {
                g.DrawImage(imageMoreColor, colorImgRect);
            }

            textRect = new Rectangle(colorImgRect.Right + this.marginStep, colorImgRect.Y, this.moreColorsRectangle.Right - colorImgRect.Right + this.marginStep, colorImgRect.Height);
            this.DrawItemText(g, textRect, this.LocMoreColors);

            nextY = nextY + this.moreColorsRectangle.Height;
        }

        /// <summary>
        /// When the selected color appears nowhere else in the palette, it is put at the front of a
        /// copy of the recent list, and the copy loses its last entry if that pushes it past
        /// MaxRecentColorsCount; ten stored colors plus an unlisted selection give eleven, so the
        /// last stored one is dropped. Otherwise the stored list itself is returned.
        /// </summary>
        private List<string> GetRecentColors()
        {
            var collection = new List<string>();

            if (!this.IsShowSelectedColor())
            {
                collection.Add(this.SelectedColotText);
                collection.AddRange(this.recentColors);

                if (collection.Count > MaxRecentColorsCount)
                {
                    collection.RemoveAt(collection.Count - 1);
                }
            }
            else
            {
                collection = this.recentColors;
            }
            
            return collection;
        }

        /// <summary>
        /// Returns true when the selected color's text is empty, is transparent, or already appears
        /// among the standard, theme or recent colors, so it needs no extra recent entry; false
        /// otherwise.
        /// </summary>
        private bool IsShowSelectedColor()
        {
            if (string.IsNullOrEmpty(this.SelectedColotText))
            {
                return true;
            }

            var standardColors = this.GetStandardColors();
            if (this.SelectedColotText == ColorTranslator.ToHtml(Color.Transparent))
            {
                return true;
            }

            foreach (var colorText in standardColors)
            {
                if (colorText == this.SelectedColotText)
                {
                    return true;
                }
            }

            var colors = GetThemeColors();
            foreach (string[] rowObj in colors)
            {
                foreach (var colorText in rowObj)
                {
                    if (colorText == this.SelectedColotText)
                    {
                        return true;
                    }
                }
            }

            foreach (var colorText in this.recentColors)
            {
                if (colorText == this.SelectedColotText)
                {
                    return true;
                }
            }

            return false;
        }

        private bool isSelected;

        private bool isFocused;

        private void DrawSeparator(Graphics g, int x, int y)
        {
            using (var pen = new Pen(StiUX.Separator))
            {
                g.DrawLine(pen, new Point(x, y), new Point(x + this.GetWidth(), y));
            }
        }

        /// <summary>
        /// Fills the row with the hover background only when the flag is set; otherwise it draws
        /// nothing.
        /// </summary>
        private void DrawFocusItem(Graphics g, Rectangle rect, bool isFocus)
        {
            if (isFocus)
            {
                StiDrawing.FillRectangle(g, StiUX.ItemBackgroundMouseOver, rect.X, rect.Y, rect.Width + 1, rect.Height);
            }            
        }

        private void DrawItemTitle(Graphics g, Rectangle rectTitle, string textTitle)
        {
            StiDrawing.FillRectangle(g, StiUX.HeaderBackground, rectTitle.X, rectTitle.Y, rectTitle.Width + 1, rectTitle.Height);

            using (var font = new Font("Arial", 8))
            {
                var flags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, textTitle, font, rectTitle, StiUX.HeaderForeground, flags);
            }
        }

        private void DrawItemText(Graphics g, Rectangle rectItem, string textItem)
        {
            using (var font = new Font("Arial", 8))
            {
                var flags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, textItem, font, rectItem, StiUX.HeaderForeground, flags);
            }
        }

        /// <summary>
        /// Picks the resource suffix from the largest threshold StiScale2.Factor reaches, 4, 3, 2
        /// or 1.5; below 1.5 the unsuffixed image is used. Example: a factor of 2.5 selects _x2.
        /// </summary>
        private Image GetImageMoreColor()
        {
            string factorStr = "";
            if (StiScale2.Factor >= 4) { factorStr = "_x4"; }
            else if (StiScale2.Factor >= 3) { factorStr = "_x3"; }
            else if (StiScale2.Factor >= 2) { factorStr = "_x2"; }
            else if (StiScale2.Factor >= 1.5) { factorStr = "_x1_5"; }

            var resName = "SystemImages.ColorPickerCustomColors" + factorStr + ".png";

            // A new Bitmap is created on every paint; the painter disposes it. The copy lets the
            // resource stream be closed here.
            using (var stream = typeof(DotNetBarManager).Assembly.StiGetManifestResourceStream("Stimulsoft.Controls.Win." + resName))
            using (var image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Registers the rectangle before drawing so hit-testing covers every swatch. The selection
        /// frame wins over the hover frame, and the hover frame also requires the live cursor
        /// position to lie inside this rect, since the same color text may be drawn in several
        /// places.
        /// </summary>
        private void DrawColorRect(Graphics g, Rectangle rect, string colorText)
        {
            this.SetColotToHash(rect, colorText);
            var color = ColorTranslator.FromHtml(colorText);
            StiDrawing.FillRectangle(g, color, rect);

            if (!this.isSelected && colorText.Equals(this.SelectedColotText))
            {
                this.DrawSelectedRect(g, rect);
                this.isSelected = true;
            }
            else if (!this.isFocused && colorText.Equals(this.colorFocus) && rect.Contains(this.PointToClient(Cursor.Position)))
            {
                this.DrawSelectedRect(g, rect);
                this.isFocused = true;
            }
        }

        /// <summary>
        /// Draws an orange outer frame on the rectangle's edge and a yellow frame one pixel inside
        /// it.
        /// </summary>
        private void DrawSelectedRect(Graphics g, Rectangle rect)
        {
            StiDrawing.DrawRectangle(g, Color.Yellow, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3));
            StiDrawing.DrawRectangle(g, Color.Orange, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
        }

        /// <summary>
        /// Appends the rectangle to the list for this color text, creating the list on first use.
        /// </summary>
        private void SetColotToHash(Rectangle rect, string colorText)
        {
            List<Rectangle> rectCollection;
            if (!this.colorRectanglesHash.Contains(colorText))
            {
                rectCollection = new List<Rectangle>()
                {
                    rect
                };

                this.colorRectanglesHash[colorText] = rectCollection;
            }
            else
            {
                var collection = this.colorRectanglesHash[colorText] as List<Rectangle>;
                collection.Add(rect);
            }
        }

        /// <summary>
        /// Six rows of ten HTML color texts; Build draws each row left to right.
        /// </summary>
        private ArrayList GetThemeColors()
        {
            var collection = new ArrayList();

            collection.Add(new string[]
            {
                "#FFFFFF",
                "#000000",
                "#EEECE1",
                "#1F497D",
                "#4F81BD",
                "#C0504D",
                "#9BBB59",
                "#8064A2",
                "#4BACC6",
                "#F79646",
            });

            collection.Add(new string[]
            {
                "#F2F2F2",
                "#7F7F7F",
                "#DDD9C3",
                "#C6D9F0",
                "#DBE5F1",
                "#F2DCDB",
                "#EBF1DD",
                "#E5E0EC",
                "#DBEEF3",
                "#FDEADA",
            });

            collection.Add(new string[]
            {
                "#D8D8D8",
                "#595959",
                "#C4BD97",
                "#8DB3E2",
                "#B8CCE4",
                "#E5B9B7",
                "#D7E3BC",
                "#CCC1D9",
                "#B7DDE8",
                "#FBD5B5",
            });

            collection.Add(new string[]
            {
                "#BFBFBF",
                "#3F3F3F",
                "#938953",
                "#548DD4",
                "#95B3D7",
                "#D99694",
                "#C3D69B",
                "#B2A1C7",
                "#92CDDC",
                "#FAC08F",
            });

            collection.Add(new string[]
            {
                "#A5A5A5",
                "#262626",
                "#494429",
                "#17365D",
                "#366092",
                "#953734",
                "#76923C",
                "#5F497A",
                "#31859B",
                "#E36C09",
            });

            collection.Add(new string[]
            {
                "#7F7F7F",
                "#0C0C0C",
                "#1D1B10",
                "#0F243E",
                "#244061",
                "#632423",
                "#4F6128",
                "#3F3151",
                "#205867",
                "#974806",
            });

            return collection;
        }

        private string[] GetStandardColors()
        {
            return new string[]
            {
                "#C00000",
                "#FF0000",
                "#FFC000",
                "#FFFF00",
                "#92D050",
                "#00B050",
                "#00B0F0",
                "#0070C0",
                "#002060",
                "#7030A0",
            };
        }

        private int GetWidth()
        {
            return this.Width;
        }

        /// <summary>
        /// Sums fixed scaled heights: YYI(144), plus YYI(40) when recent colors exist, plus
        /// YYI(41). It calls GetRecentColors, so the result changes with the selected color and the
        /// stored recents.
        /// </summary>
        public int GetHeight()
        {
            int y = StiScaleUI.YYI(144);
            bool hasRecentColors = this.GetRecentColors().Count > 0;

            if (hasRecentColors)
            {
                y += StiScaleUI.YYI(40);
            }

            y += StiScaleUI.YYI(41);

            return y;
        }
        #endregion

        private Rectangle transparentRectangle;
        private bool transparentFocus;

        //more colors
        private Rectangle moreColorsRectangle;
        private bool moreColorsFocus;

        //Tooltip
        private ToolTip tooltTip;

        /// <summary>
        /// Finds the first recorded rectangle containing the point and makes its color text the
        /// hover focus. When the focus changes, it updates colorFocus, shows a tooltip unless the
        /// point is in the transparent row, repaints and returns. When nothing is hit, it clears
        /// the focus and hides the tooltip. In both remaining cases it then sets the transparent
        /// and more-colors hover flags from the point.
        /// </summary>
        private void SetFocusColor(int xPoin, int yPoint)
        {
            var pointCursor = new Point(xPoin, yPoint);
            bool?  isFind = false;
            this.moreColorsFocus = false;

            this.transparentFocus = false;
            
            // Starts from the current focus, so if no rectangle is hit the comparison below sees
            // no change and falls to the clearing branch.
            var prevColorFocus = this.colorFocus;
            var exit = false;

            foreach (string colorText in this.colorRectanglesHash.Keys)
            {
                var rectCollection = this.colorRectanglesHash[colorText] as List<Rectangle>;
                foreach (var rect in rectCollection)
                {
                    if (rect.Contains(xPoin, yPoint))
                    {
                        exit = true;
                        isFind = true;
                        prevColorFocus = (string)colorText;

                        // The transparent row shows no tooltip.
                        if (this.transparentRectangle.Contains(pointCursor))
                        {
                            break;
                        }
                        else
                        {
                            this.ShowTooltip(colorText);
                        }
                        break;
                    }
                }

                if (exit)
                {
                    break;
                }
            }

            if (prevColorFocus != this.colorFocus)
            {
                this.colorFocus = prevColorFocus;

                if (!this.transparentRectangle.Contains(pointCursor))
                {
                    this.ShowTooltip(prevColorFocus);
                }

                this.Invalidate();
                return;
            }
            else if (!isFind.GetValueOrDefault(false))
            {
		        this.colorFocus = null;       
                this.HideTooltip();
            }

            this.transparentFocus = this.transparentRectangle.Contains(pointCursor); 
            this.moreColorsFocus = this.moreColorsRectangle.Contains(pointCursor);

            this.Invalidate();
        }

        /// <summary>
        /// Selects the color of the first recorded rectangle containing the point; assigning the
        /// property raises ColorChanged. Points outside every recorded rectangle leave the
        /// selection unchanged.
        /// </summary>
        private void SetSelectedColor(int xPoin, int yPoint)
        {
            foreach (string colorText in this.colorRectanglesHash.Keys)
            {
                var rectCollection = this.colorRectanglesHash[colorText] as List<Rectangle>;
                foreach (var rect in rectCollection)
                {
                    if (rect.Contains(xPoin, yPoint))
                    {
                        this.SelectedColor = ColorTranslator.FromHtml(colorText);
                        return;
                    }
                }
            }
        }

        //more colors
        private void CheckMoreColorsClick(int x, int y) 
        {
            // Opens the custom color dialog modally, owned by the last open form and seeded with
            // the current color when it is not empty; an OK result with a non-empty color is saved
            // to the recents and then assigned to SelectedColor, which raises ColorChanged.
            if (this.moreColorsRectangle.Contains(new Point(x, y)))
            {
                var dialog = new CustomColorDialogMetro();
                dialog.StartPosition = FormStartPosition.CenterScreen;

				if (!this.SelectedColor.IsEmpty)
				{
					dialog.SetNewColor(this.SelectedColor, true);
					dialog.CurrentColor = this.SelectedColor;
				}

                dialog.ShowDialog(Application.OpenForms.Cast<Form>().LastOrDefault());
                if (dialog.DialogResult == DialogResult.OK)
                {
                    if (!dialog.NewColor.IsEmpty)
                    {
                        this.SaveRecentColor(dialog.NewColor);
                        this.SelectedColor = dialog.NewColor;
                    }
                }
                
                dialog.Dispose();
            }
        }

        //tooltip
        private void ShowTooltip(string text)
        {
            // The tooltip is created on first use with one-second initial and reshow delays.
            if (this.tooltTip == null)
            {
                this.tooltTip = new ToolTip()
                {
                    InitialDelay = 1000,
                    ReshowDelay = 1000
                };
            }

            // Resets the tooltip only when it is inactive or its text differs, so moving within
            // the same swatch leaves the pending or shown tooltip alone.
            if (!this.tooltTip.Active || this.tooltTip.GetToolTip(this) != text)
            {
                this.tooltTip?.Hide(this);
                this.tooltTip?.SetToolTip(this, text);
            }
        }

        private void HideTooltip()
        {
            this.tooltTip?.Hide(this);
        }
    }
}
