/*
 * An owner-drawn palette control that paints its whole layout from top to bottom in Build: a
 * six-by-ten theme grid, a standard row, optional recent colors, an optional no-fill row, a "more
 * colors" row and, for expression-capable properties, expression rows. Each paint also rebuilds
 * the hit map (colorRectanglesHash plus the stored item rectangles), and the mouse handlers test
 * against it, so hover and click only work after a first paint. Choosing a color clears any stored
 * expression and raises ColorChanged. Setting Expression stores it and raises ExpressionChanged.
 * Recent colors live in a static list that is persisted through StiSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.ColorPickerItem;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Base;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.App;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiColorSelectionControlUX : Control
    {
        #region Fields & Constants
        /// <summary>
        /// Caps how many recent colors are persisted (keys RecentColor0 to RecentColor9) and how
        /// many GetRecentColors returns when it prepends the selected color.
        /// </summary>
        private const int MaxRecentColorsCount = 10;
        /// <summary>
        /// Static, so every instance shares one list; each constructor clears it and reloads it
        /// from settings.
        /// </summary>
        private static List<string> recentColors = new List<string>();

        /// <summary>
        /// Swatch edge length and the gap between swatches, both already scaled for the current
        /// DPI; every layout step in Build is built from these two values.
        /// </summary>
        private int sizeItemColor = StiScaleUI.I12;
        private int marginStep = StiScaleUI.I4;

        /// <summary>
        /// Maps a color's HTML text to a List&lt;Rectangle&gt; of every spot where it was drawn. It
        /// is cleared and refilled on each paint. One color can map to several rectangles, for
        /// example "#7F7F7F" sits in two theme rows.
        /// </summary>
        Hashtable colorRectanglesHash = new Hashtable();

        /// <summary>
        /// HTML text of the hovered swatch color, or null when nothing is hovered; DrawColorRect
        /// frames a matching swatch only if it also holds the cursor.
        /// </summary>
        string colorFocus;

        /// <summary>
        /// Whole-row hit rectangles assigned during Build; until the first paint they are
        /// Rectangle.Empty, whose Contains never returns true.
        /// </summary>
        Rectangle transparentRectangle;
        bool transparentFocus;

        Rectangle moreColorsRectangle;
        bool moreColorsFocus;

        Rectangle editInsertExpressionRectangle;
        bool editInsertExpressionFocus;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowTransparent { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowRecent { get; set; } = true;
        #endregion

        #region Events
        public event EventHandler ColorChanged;
        protected void InvokeColorChanged()
        {
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ExpressionChanged;
        protected void InvokeExpressionChanged()
        {
            ExpressionChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// When isExpression is true, context and its PropertyDescriptor must be non-null; the
        /// property name and instance are kept so the expression helper can read, set or remove the
        /// expression. Otherwise propName and instance stay null and are passed as null to the
        /// helper by the SelectedColor and Expression setters.
        /// </summary>
        public StiColorSelectionControlUX(Color color, bool isExpression, ITypeDescriptorContext context)
        {
            // ResizeRedraw repaints on every resize because widths in Build come from the control
            // width, and double buffering avoids flicker when the whole palette is redrawn on each
            // mouse move.
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.selectedColor = color;
            this.isExpression = isExpression;
            if (isExpression)
            {
                this.propName = context.PropertyDescriptor.Name;
                this.instance = context.Instance;
                this.expression = StiAppExpressionHelper.GetExpressionValue(instance, propName);
            }
            InitializeRecentColors();
        }

        #region Localization
        private string LocThemeColors { get { return Loc.Get("Wizards", "Themes"); } }
        private string LocStandardColors { get { return Loc.Get("Gui", "colorpickerdialog_tabstandard"); } }
        private string LocNoFill { get { return Loc.GetColor("Transparent"); } }
        private string LocFromStyle { get { return StiLocalization.Get("FormStyleDesigner", "FromStyle"); } }
        /// <summary>
        /// Removes every '&amp;' and '.' character from the localized text before it is drawn as a
        /// plain label.
        /// </summary>
        private string LocMoreColors { get { return Loc.Get("Gui", "colorpicker_morecolors").Replace("&", "").Replace(".", ""); } }
        private string LocRecent { get { return Loc.Get("FormDatabaseEdit", "RecentConnections"); } }
        private string LocExpression { get { return Loc.GetMain("Expression"); } }
        private string LocEditExpression { get { return Loc.Get("Dashboard", "EditExpression"); } }
        private string LocNewExpression { get { return Loc.Get("FormRichTextEditor", "Insert"); } }
        #endregion

        #region Properties - Overrided
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // The getter always returns the theme background, whatever was assigned; the setter
            // only forwards to the base class.
            get
            {
                return StiUX.Background;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            // Also moves the hover marker to the new color, then drops any stored expression for
            // the property so the color and the expression never both apply, and finally raises
            // ColorChanged. It does not repaint by itself.
            set
            {
                this.selectedColor = value;
                this.colorFocus = ColorTranslator.ToHtml(value);

                StiAppExpressionHelper.RemoveExpression(instance, propName);
                this.expression = null;

                InvokeColorChanged();
            }
        }
        /// <summary>
        /// ColorTranslator.ToHtml gives "#RRGGBB" for unnamed colors but the name for named ones
        /// (Color.White gives "White", not "#FFFFFF"). All palette matching below is plain string
        /// equality against the upper-case hex lists.
        /// </summary>
        public string SelectedColotText
        {
            get
            {
                return ColorTranslator.ToHtml(SelectedColor);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Expression
        {
            get
            {
                return expression;
            }
            // Writes the expression through the helper before caching it locally, then raises
            // ExpressionChanged; a Build that follows shows the expression rows.
            set
            {
                StiAppExpressionHelper.SetExpression(instance, propName, value);
                this.expression = value;

                InvokeExpressionChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsFromStyle { get; set; }
        #endregion

        #region Variables
        private string propName;
        private object instance;
        private bool isExpression;
        private bool isSelected;
        private bool isFocused;
        private Color selectedColor;
        private string expression;
        #endregion

        #region Recent
        /// <summary>
        /// Reads slots 0 to 9 in order and skips null or empty ones, so cleared slots leave no gaps
        /// in the list.
        /// </summary>
        private void InitializeRecentColors()
        {
            recentColors.Clear();
            StiSettings.Load();
            for (int index = 0; index < MaxRecentColorsCount; index++)
            {
                string str = StiSettings.GetStr("StiDesigner", "RecentColor" + index, null);
                if (!string.IsNullOrEmpty(str))
                    recentColors.Add(str);
            }
        }

        /// <summary>
        /// Moves the color to the front, with the most recent first and any earlier copy removed.
        /// For example [A,B,C] with B saved becomes [B,A,C]. Then it writes the first ten entries
        /// and sets the remaining slots to empty so that dropped colors disappear on the next load.
        /// Entries past the tenth stay in memory only.
        /// </summary>
        private void SaveRecentColor(Color color)
        {
            string colorText = ColorTranslator.ToHtml(color);
            recentColors = recentColors.Where(c => c != colorText).ToList();
            recentColors.Insert(0, colorText);

            StiSettings.Load();
            for (int index = 0; index < MaxRecentColorsCount; index++)
            {
                if (index < recentColors.Count)
                    StiSettings.Set("StiDesigner", "RecentColor" + index, recentColors[index]);
                else
                    StiSettings.Set("StiDesigner", "RecentColor" + index, string.Empty);

            }
            StiSettings.Save();
        }
        #endregion

        #region Events - Overrided
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hover state is derived only from the rectangles recorded by the last paint.
            SetFocusColor(e.Location.X, e.Location.Y);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears every hover flag so no highlight stays after the cursor leaves.
            base.OnMouseLeave(e);
            this.colorFocus = null;
            this.moreColorsFocus = false;
            this.transparentFocus = false;
            this.editInsertExpressionFocus = false;
            this.Invalidate();
        }

        /// <summary>
        /// All three checks run in turn. Each hit-tests only its own rectangles, so one click acts
        /// on at most the area it lands in. A swatch or no-fill click goes through
        /// SetSelectedColor, a "more colors" click opens the dialog, and the expression row opens
        /// the editor.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            SetSelectedColor(e.Location.X, e.Location.Y);
            CheckMoreColorsClick(e.Location.X, e.Location.Y);
            CheckEditInsertExpressionClick(e.Location.X, e.Location.Y);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested height is always replaced by GetHeight, so the control sizes itself
            // vertically and only width is taken from the caller. The value is recomputed only
            // when bounds are set.
            base.SetBoundsCore(x, y, width, GetHeight(), specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Build both paints and rebuilds the hit map.
            Build(e.Graphics);
        }
        #endregion

        #region Methods
        private void Build(Graphics g)
        {
            int x = 0;
            int y = 0;

            // The frame flags are reset so that at most one swatch per paint gets the selected
            // frame and one gets the hover frame, even when a color repeats.
            this.isSelected = false;
            this.isFocused = false;
            this.colorRectanglesHash.Clear();

            // Draw Theme colors
            int cw = x;
            int ch = y;
            // Each section title is a full-width strip 20 units high, scaled.
            Rectangle themeColorsRect = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
            DrawItemTitle(g, themeColorsRect, LocThemeColors);
            ch += themeColorsRect.Height + this.marginStep;
            ArrayList colorsList = this.GetThemeColors();
            for (int i = 0; i < colorsList.Count; i++)
            {
                string[] colors = (string[])colorsList[i];
                cw = x + this.marginStep;
                // Adds an extra gap only before the second row, which sets the bordered base row
                // apart from the five shade rows. Later rows stack with no vertical gap.
                if (i == 1)
                {
                    ch += this.marginStep;
                }
                foreach (string itemColor in colors)
                {
                    Rectangle rect = new Rectangle(cw, ch, this.sizeItemColor, this.sizeItemColor);
                    // Only the first theme row gets individual borders (i == 0).
                    DrawColorRect(g, rect, itemColor, i == 0);
                    // While drawing the last row, it outlines each column across rows 1 to 5. The
                    // top is title + gap + one swatch + gap, the top of row 1, and the height is
                    // five swatches, because those rows touch.
                    if (i == 5)
                    {
                        StiDrawing.DrawRectangle(g, Color.FromArgb(226, 228, 231), new Rectangle(cw, y + themeColorsRect.Height + this.marginStep + this.sizeItemColor + this.marginStep, this.sizeItemColor, this.sizeItemColor * 5));
                    }
                    cw += this.sizeItemColor + this.marginStep;
                }
                ch += this.sizeItemColor;
            }

            // Draw Standard Color
            cw = x;
            ch += this.marginStep;
            Rectangle standardRect = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
            DrawItemTitle(g, standardRect, LocStandardColors);
            ch += standardRect.Height;
            string[] standardColors = this.GetStandardColors();
            cw = x + this.marginStep;
            ch += this.marginStep;
            // Ten standard swatches in one bordered row, stepping right by swatch plus gap.
            foreach (string itemColor in standardColors)
            {
                Rectangle rect = new Rectangle(cw, ch, this.sizeItemColor, this.sizeItemColor);
                DrawColorRect(g, rect, itemColor, true);
                cw += this.sizeItemColor + this.marginStep;
            }
            ch += this.sizeItemColor + this.marginStep;

            // Draw Recent Colors
            if (ShowRecent)
            {
                // This local list shadows the static field: it may carry the current color
                // prepended, see GetRecentColors.
                List<string> recentColors = GetRecentColors();
                if (recentColors.Count > 0)
                {
                    cw = x;
                    Rectangle recentRect = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
                    DrawItemTitle(g, recentRect, LocRecent);
                    ch += recentRect.Height;
                    cw = x + this.marginStep;
                    ch += this.marginStep;
                    foreach (string itemColor in recentColors)
                    {
                        Rectangle rect = new Rectangle(cw, ch, this.sizeItemColor, this.sizeItemColor);
                        DrawColorRect(g, rect, itemColor, true);
                        cw += this.sizeItemColor + this.marginStep;
                    }
                    ch += this.sizeItemColor + this.marginStep;
                }
                // The separator is drawn whenever ShowRecent is true, even if no recent colors
                // were listed.
                cw = x;
                DrawSeparator(g, cw, ch);

                ch += 1;
            }

            // Transparent
            if (ShowTransparent)
            {
                // The whole row is registered under the transparent color's HTML text, so hovering
                // or clicking anywhere on it behaves like a swatch of Color.Transparent.
                transparentRectangle = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
                string transparentColorText = ColorTranslator.ToHtml(Color.Transparent);
                this.SetColotToHash(transparentRectangle, transparentColorText);
                DrawFocusItem(g, transparentRectangle, this.transparentFocus);
                Rectangle rect = new Rectangle(cw + this.marginStep, ch + this.marginStep, this.sizeItemColor, this.sizeItemColor);
                // The small box is framed as selected only when the current color is Transparent;
                // otherwise it gets a plain border.
                if (SelectedColotText.Equals(transparentColorText))
                {
                    DrawSelectedRect(g, rect);
                }
                else
                {
                    StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, rect);
                }

                Rectangle textRect = new Rectangle(rect.Right + this.marginStep, transparentRectangle.Y, transparentRectangle.Right - rect.Right + this.marginStep, transparentRectangle.Height);
                // The same row reads "from style" instead of "no fill" when IsFromStyle is set;
                // the selected color is still Transparent.
                string text = this.IsFromStyle ? LocFromStyle : LocNoFill;
                DrawItemText(g, textRect, text);
                ch += transparentRectangle.Height;
            }

            // More Colors...
            cw = x;
            DrawSeparator(g, cw, ch);
            ch += 1;
            cw = x;
            moreColorsRectangle = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
            DrawFocusItem(g, moreColorsRectangle, this.moreColorsFocus);
            Rectangle imageColorRect = new Rectangle(cw + this.marginStep, ch + this.marginStep, this.sizeItemColor, this.sizeItemColor);
            // The icon bitmap is loaded anew and disposed on each paint.
            using (var imageMoreColor = GetImageMoreColor())
            {
                g.DrawImage(imageMoreColor, imageColorRect);
            }
            Rectangle moreTextRect = new Rectangle(imageColorRect.Right + this.marginStep, imageColorRect.Y, moreColorsRectangle.Right - imageColorRect.Right + this.marginStep, imageColorRect.Height);
            DrawItemText(g, moreTextRect, LocMoreColors);
            ch += moreColorsRectangle.Height;

            // Non-expression properties end here, so editInsertExpressionRectangle stays empty and
            // expression clicks never match.
            if (!isExpression) return;

            // Draw Expression
            cw = x;
            // An existing expression gets a title and a row that is always framed as selected,
            // since swatches are never framed in expression mode.
            if (!string.IsNullOrEmpty(expression))
            {
                themeColorsRect = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
                DrawItemTitle(g, themeColorsRect, LocExpression);
                ch += themeColorsRect.Height;
                Rectangle rect = new Rectangle(cw + this.marginStep, ch + this.marginStep, this.sizeItemColor, this.sizeItemColor);
                DrawSelectedRect(g, rect);
                Rectangle textRect = new Rectangle(rect.Right + this.marginStep, ch, GetWidth() - rect.Right + this.marginStep, StiScaleUI.XXI(20));
                DrawItemText(g, textRect, expression);
                ch += textRect.Height;
                ch += 1;
            }
            cw = x;
            editInsertExpressionRectangle = new Rectangle(cw, ch, GetWidth(), StiScaleUI.XXI(20));
            DrawFocusItem(g, this.editInsertExpressionRectangle, this.editInsertExpressionFocus);
            // The row is labeled for inserting when no expression exists and for editing
            // otherwise; the separator is drawn along its top edge.
            string text2 = string.IsNullOrEmpty(expression) ? LocNewExpression : LocEditExpression;
            DrawItemText(g, new Rectangle(GetItemTextX(), ch, GetWidth() - GetItemTextX(), StiScaleUI.XXI(20)), text2);
            cw = x;
            DrawSeparator(g, cw, ch);
        }

        /// <summary>
        /// If the current color appears nowhere in the palette, it is shown first in the recent row
        /// as a display-only entry that is not persisted. The list is trimmed back to ten by
        /// dropping the last one. For example, #123456 plus ten stored colors gives eleven, and the
        /// last is removed. Otherwise it returns the static list itself.
        /// </summary>
        private List<string> GetRecentColors()
        {
            List<string> colors = new List<string>();

            if (!IsShowSelectedColor())
            {
                colors.Add(SelectedColotText);
                colors.AddRange(recentColors);
                if (colors.Count > MaxRecentColorsCount)
                {
                    colors.RemoveAt(colors.Count - 1);
                }
            }
            else
            {
                colors = recentColors;
            }

            return colors;
        }

        /// <summary>
        /// True when the current color already has a visible spot: empty text, Transparent, a
        /// standard or theme swatch, or (only with ShowRecent) a stored recent color. Matching is
        /// exact string comparison.
        /// </summary>
        private bool IsShowSelectedColor()
        {
            //The selected color is empty or undefined
            if (string.IsNullOrEmpty(SelectedColotText)) return true;

            //Check standards colors
            string[] standardColors = this.GetStandardColors();
            if (SelectedColotText == ColorTranslator.ToHtml(Color.Transparent)) return true;

            foreach (string itemColor in standardColors)
            {
                if (itemColor == SelectedColotText)
                    return true;
            }

            //Check theme colors
            ArrayList colorsList = this.GetThemeColors();
            for (int firstIndex = 0; firstIndex < colorsList.Count; firstIndex++)
            {
                string[] colors = (string[])colorsList[firstIndex];

                foreach (string itemColor in colors)
                {
                    if (itemColor == SelectedColotText)
                        return true;
                }
            }

            if (ShowRecent)
            {
                //Check is Recent
                foreach (string itemColor in recentColors)
                {
                    if (itemColor == SelectedColotText)
                        return true;
                }
            }

            return false;
        }

        private void DrawSeparator(Graphics g, int x, int y)
        {
            // A one-pixel line across the full control width at the given y.
            using (Pen pen = new Pen(StiUX.Separator))
            {
                g.DrawLine(pen, new Point(x, y), new Point(x + GetWidth(), y));
            }
        }

        private void DrawFocusItem(Graphics g, Rectangle rect, bool isFocus)
        {
            if (isFocus)
            {
                // The hover fill is one pixel wider than the rectangle to cover the right edge.
                StiDrawing.FillRectangle(g, StiUX.ItemBackgroundMouseOver, rect.X, rect.Y, rect.Width + 1, rect.Height);
            }
        }

        private void DrawItemTitle(Graphics g, Rectangle rectTitle, string textTitle)
        {
            StiDrawing.FillRectangle(g, StiUX.HeaderBackground, rectTitle.X, rectTitle.Y, rectTitle.Width + 1, rectTitle.Height);

            // A new 8-point Arial font is created and disposed on each call, so nothing is cached
            // between paints.
            using (Font font = new Font("Arial", 8))
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, textTitle, font, rectTitle, StiUX.HeaderForeground, flags);
            }
        }

        private void DrawItemText(Graphics g, Rectangle rectItem, string textItem)
        {
            using (Font font = new Font("Arial", 8))
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, textItem, font, rectItem, StiUX.HeaderForeground, flags);
            }
        }

        /// <summary>
        /// Picks the resource suffix from the highest threshold the scale factor reaches. For
        /// example, a factor of 2.5 gives "_x2", and anything below 1.5 uses the unsuffixed image.
        /// </summary>
        private Image GetImageMoreColor()
        {
            string pathPrefix = "";
            if (StiScale2.Factor >= 4)
            {
                pathPrefix = "_x4";
            }
            else if (StiScale2.Factor >= 3)
            {
                pathPrefix = "_x3";
            }
            else if (StiScale2.Factor >= 2)
            {
                pathPrefix = "_x2";
            }
            else if (StiScale2.Factor >= 1.5)
            {
                pathPrefix = "_x1_5";
            }

            string pathImage = "SystemImages.ColorPickerCustomColors" + pathPrefix + ".png";

            // The resource is read from the DotNetBar assembly. The bitmap is copied because a
            // GDI+ Bitmap built from a stream needs that stream to stay open, and the stream is
            // disposed here. The caller owns and disposes the returned copy.
            using (var stream = Stimulsoft.Base.AssemblyExt.StiGetManifestResourceStream(typeof(Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager).Assembly, "Stimulsoft.Controls.Win." + pathImage))
            using (var image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }

        private void DrawColorRect(Graphics g, Rectangle rect, string colorText, bool drawBorder)
        {
            // Every swatch is registered before drawing, so hit tests cover all of them whether or
            // not they get a frame.
            this.SetColotToHash(rect, colorText);

            Color rectColor = ColorTranslator.FromHtml(colorText);
            StiDrawing.FillRectangle(g, rectColor, rect);
            if (drawBorder)
            {
                StiDrawing.DrawRectangle(g, Color.FromArgb(226, 228, 231), rect);
            }

            // Only the first swatch matching the current color gets the selected frame, and never
            // in expression mode. Otherwise the hover frame goes to the first swatch of the
            // hovered color that actually contains the cursor, which matters when a color repeats.
            if (!this.isSelected && colorText.Equals(SelectedColotText) && !isExpression)
            {
                this.DrawSelectedRect(g, rect);
                this.isSelected = true;
            }
            else if (!this.isFocused && colorText.Equals(this.colorFocus))
            {
                if (rect.Contains(PointToClient(Cursor.Position)))
                {
                    this.DrawSelectedRect(g, rect);
                    this.isFocused = true;
                }
            }
        }

        private void DrawSelectedRect(Graphics g, Rectangle rect)
        {
            // Two nested frames: an orange outer one on the swatch edge and a yellow inner one
            // inset by a pixel.
            StiDrawing.DrawRectangle(g, Color.Yellow, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3));
            StiDrawing.DrawRectangle(g, Color.Orange, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
        }

        /// <summary>
        /// Appends to the color's rectangle list, creating the list on first use.
        /// </summary>
        private void SetColotToHash(Rectangle rect, string colorText)
        {
            if (!this.colorRectanglesHash.Contains(colorText))
            {
                List<Rectangle> rectList = new List<Rectangle>();
                rectList.Add(rect);
                this.colorRectanglesHash[colorText] = rectList;
            }
            else
            {
                List<Rectangle> rectList = this.colorRectanglesHash[colorText] as List<Rectangle>;
                rectList.Add(rect);
            }
        }
        #endregion

        #region Data Color
        private ArrayList GetThemeColors()
        {
            ArrayList colors = new ArrayList();

            colors.Add(new string[] { "#FFFFFF", "#000000", "#EEECE1", "#1F497D", "#4F81BD", "#C0504D", "#9BBB59", "#8064A2", "#4BACC6", "#F79646" });
            colors.Add(new string[] { "#F2F2F2", "#7F7F7F", "#DDD9C3", "#C6D9F0", "#DBE5F1", "#F2DCDB", "#EBF1DD", "#E5E0EC", "#DBEEF3", "#FDEADA" });
            colors.Add(new string[] { "#D8D8D8", "#595959", "#C4BD97", "#8DB3E2", "#B8CCE4", "#E5B9B7", "#D7E3BC", "#CCC1D9", "#B7DDE8", "#FBD5B5" });
            colors.Add(new string[] { "#BFBFBF", "#3F3F3F", "#938953", "#548DD4", "#95B3D7", "#D99694", "#C3D69B", "#B2A1C7", "#92CDDC", "#FAC08F" });
            colors.Add(new string[] { "#A5A5A5", "#262626", "#494429", "#17365D", "#366092", "#953734", "#76923C", "#5F497A", "#31859B", "#E36C09" });
            colors.Add(new string[] { "#7F7F7F", "#0C0C0C", "#1D1B10", "#0F243E", "#244061", "#632423", "#4F6128", "#3F3151", "#205867", "#974806" });

            return colors;
        }

        private string[] GetStandardColors()
        {
            string[] colors = { "#C00000", "#FF0000", "#FFC000", "#FFFF00", "#92D050", "#00B050", "#00B0F0", "#0070C0", "#002060", "#7030A0" };
            return colors;
        }
        #endregion

        #region Utils
        private int GetItemTextX()
        {
            // Left edge of item labels: gap, swatch, gap.
            return this.marginStep * 2 + this.sizeItemColor;
        }

        private int GetWidth()
        {
            return this.Width;
        }

        public int GetHeight()
        {
            // Heights are in unscaled units: a base of 144 units, plus 40 for a non-empty recent
            // section, 21 for "more colors" with its separator, 20 for the no-fill row and, in
            // expression mode, 20 for the edit row plus 40 when an expression exists. With
            // transparency only, 144 + 21 + 20 = 185 units before YYI scaling.
            int height = StiScaleUI.YYI(20 + 20 * 6 + 4);

            if (ShowRecent && GetRecentColors().Count > 0)
            {
                height += StiScaleUI.YYI(20 * 2);
            }

            height += StiScaleUI.YYI(21);

            if (ShowTransparent)
            {
                height += StiScaleUI.YYI(20);
            }

            if (isExpression)
            {
                height += StiScaleUI.YYI(20);
                if (!string.IsNullOrEmpty(expression))
                {
                    height += StiScaleUI.YYI(20 * 2);
                }
            }

            return height;
        }

        /// <summary>
        /// It finds the first recorded rectangle under the point and takes its color. Tooltips are
        /// skipped on the no-fill row, which is registered in the map too. If the hovered color
        /// changed, it stores it and repaints with all row flags left false. Otherwise it clears
        /// the hover when nothing was hit and sets the no-fill, "more colors" and expression row
        /// flags from their rectangles. So a row highlight appears on a move where the hovered
        /// color did not change.
        /// </summary>
        private void SetFocusColor(int xPoin, int yPoint)
        {
            Point point = new Point(xPoin, yPoint);
            bool isAccess = false;
            this.moreColorsFocus = false;
            this.transparentFocus = false;
            this.editInsertExpressionFocus = false;

            string tempColorFocus = this.colorFocus;
            bool isContinue = false;
            foreach (string colorText in this.colorRectanglesHash.Keys)
            {
                List<Rectangle> rectList = this.colorRectanglesHash[colorText] as List<Rectangle>;
                foreach (Rectangle rect in rectList)
                {
                    if (rect.Contains(xPoin, yPoint))
                    {
                        isContinue = true;
                        isAccess = true;
                        tempColorFocus = colorText;
                        if (transparentRectangle.Contains(point)) break;

                        ShowTooltip(colorText);

                        break;
                    }
                }
                if (isContinue)
                    break;
            }

            if (tempColorFocus != this.colorFocus)
            {
                this.colorFocus = tempColorFocus;
                if (!transparentRectangle.Contains(point))
                    ShowTooltip(tempColorFocus);
                this.Invalidate();
            }
            else
            {
                if (!isAccess)
                {
                    this.colorFocus = null;
                    HideTooltip();
                }

                if (this.ShowTransparent)
                {
                    this.transparentFocus = transparentRectangle.Contains(point);
                }
                this.moreColorsFocus = moreColorsRectangle.Contains(point);
                this.editInsertExpressionFocus = editInsertExpressionRectangle.Contains(point);
                this.Invalidate();
            }
        }

        /// <summary>
        /// The first recorded rectangle under the point wins. Assigning SelectedColor drops any
        /// expression and raises ColorChanged. Swatch clicks are not added to the recent list.
        /// </summary>
        private void SetSelectedColor(int xPoin, int yPoint)
        {
            foreach (string colorText in this.colorRectanglesHash.Keys)
            {
                List<Rectangle> rectList = this.colorRectanglesHash[colorText] as List<Rectangle>;
                foreach (Rectangle rect in rectList)
                {
                    if (rect.Contains(xPoin, yPoint))
                    {
                        this.SelectedColor = ColorTranslator.FromHtml(colorText);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The dialog is preseeded with the current color unless it is Color.Empty and owned by the
        /// last open form. Only an OK with a non-empty color is saved to the recent list and then
        /// applied.
        /// </summary>
        private void CheckMoreColorsClick(int x, int y)
        {
            if (moreColorsRectangle.Contains(new Point(x, y)))
            {
                CustomColorDialogMetro customColorDialogMetro = new CustomColorDialogMetro();
                customColorDialogMetro.StartPosition = FormStartPosition.CenterScreen;
                if (!this.SelectedColor.IsEmpty)
                {
                    customColorDialogMetro.SetNewColor(this.SelectedColor, true);
                    customColorDialogMetro.CurrentColor = this.SelectedColor;
                }

                customColorDialogMetro.ShowDialog(Application.OpenForms.Cast<Form>().LastOrDefault());
                if (customColorDialogMetro.DialogResult == DialogResult.OK)
                {
                    if (!customColorDialogMetro.NewColor.IsEmpty)
                    {
                        SaveRecentColor(customColorDialogMetro.NewColor);
                        this.SelectedColor = customColorDialogMetro.NewColor;
                    }
                }
                customColorDialogMetro.Dispose();
            }
        }

        /// <summary>
        /// It seeds the editor with the existing expression, or with the selected color's ToHex
        /// text in double quotes when none exists.
        /// </summary>
        private void CheckEditInsertExpressionClick(int x, int y)
        {
            if (this.editInsertExpressionRectangle.Contains(new Point(x, y)))
            {
                var seedExpression = this.expression;
                if (string.IsNullOrWhiteSpace(this.expression))
                {
                    seedExpression = $"\"{SelectedColor.ToHex()}\"";
                }

                StiReport report;
                // The report is taken from the first element when the instance is an array of a
                // multi-selection, and only if that element is a StiComponent. Any other instance
                // yields null.
                switch (instance)
                {
                    case Array array:
                        report = array.Cast<object>().FirstOrDefault() is StiComponent firstComponent ? firstComponent.Report : null;
                        break;

                    case StiComponent stiComponent:
                        report = stiComponent.Report;
                        break;

                    default:
                        report = null;
                        break;
                }

                var expressionsValue = seedExpression;
                // On success the Expression setter stores and raises the event, and then
                // ProcessExpressions runs on the same instance.
                var isOk = StiTextEditor.EditExpression(report, ref expressionsValue, StiExpressionTip.Default, null, null);
                if (isOk)
                {
                    Expression = expressionsValue;
                    StiAppParser.ProcessExpressions(instance);
                }
            }
        }
        #endregion

        #region Tooltip
        private ToolTip tooltTip;
        /// <summary>
        /// The tooltip is created lazily with one-second delays. While it is active, its text is
        /// reset only when it differs, so repeated moves over the same swatch keep the current tip.
        /// </summary>
        private void ShowTooltip(string text)
        {
            if (this.tooltTip == null)
            {
                this.tooltTip = new ToolTip();
                this.tooltTip.InitialDelay = 1000;
                this.tooltTip.ReshowDelay = 1000;
            }

            if (!this.tooltTip.Active)
            {
                this.tooltTip?.Hide(this);
                this.tooltTip?.SetToolTip(this, text);
            }
            else
            {
                if (this.tooltTip.GetToolTip(this) != text)
                {
                    this.tooltTip?.Hide(this);
                    this.tooltTip?.SetToolTip(this, text);
                }
            }
        }

        private void HideTooltip()
        {
            this.tooltTip?.Hide(this);
        }
        #endregion

    }
}
