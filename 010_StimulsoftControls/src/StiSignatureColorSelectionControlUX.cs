/*
 * A colour picker made of swatch grids, drawn entirely in OnPaint. Each paint runs Build, which
 * lays out a themes title, a block of six rows of ten theme colours, a standard-colours title and
 * row, a separator and a More colours entry. Build also records every swatch's rectangle under its
 * hex text in a hashtable. The mouse handlers read that table to track the hovered swatch and show
 * its hex as a tooltip; a click sets SelectedColor, which raises ColorChanged. Clicking More
 * colours opens a custom colour dialog found by reflection, and GetHeight fixes the control's
 * height whatever bounds are requested.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Image = System.Drawing.Image;
#endregion;

namespace Stimulsoft.Controls
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public sealed class StiSignatureColorSelectionControlUX : System.Windows.Forms.Control
    {
        #region Properties.BackColor
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor
        {
            // The getter never returns an assigned value: the dark theme yields the theme's button
            // background and the light theme always yields white. Assignments reach the base only
            // in the light theme.
            get { return StiUX.IsDark ? StiUX.ButtonBackground : Color.White; }
            set { if (!StiUX.IsDark) base.BackColor = value; }
        }
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color SelectedColor
        {
            set
            {
                this.selectedColor = value;
                // colorFocus is set to the same hex text, so the hover logic in DrawColorRect
                // treats the chosen swatch as hovered while the pointer stays on it.
                this.colorFocus = ColorTranslator.ToHtml(value);
                this.InvokeColorChanged();
            }
            get
            {
                return this.selectedColor;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SelectedColorText
        {
            get
            {
                return ColorTranslator.ToHtml(this.SelectedColor);
            }
        }

        /// <summary>
        /// This is picked once when the control is created, so a later theme switch does not change
        /// the colour of the title and item text.
        /// </summary>
        private Color foregroundTitle = StiUX.IsDark ? StiUX.Foreground : Color.Gray;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StiPopup OwnerPopup { get; set; }


        #region Fields
        private string colorFocus;

        private Rectangle moreColorsRectangle;
        private bool moreColorsFocus;

        private ToolTip tooltTip = null;

        /// <summary>
        /// Maps hex text to a List&lt;Rectangle&gt; of every cell drawn in that colour. It is
        /// rebuilt on each paint and read by the mouse handlers, so hit testing always reflects the
        /// last paint.
        /// </summary>
        private Hashtable colorRectanglesHash = new Hashtable();

        private int sizeItemColor = StiScaleUI.I12;
        private int marginStep = StiScaleUI.I4;

        /// <summary>
        /// Per-paint flags that make sure only the first matching cell gets the selected outline
        /// and only one cell gets the hover outline.
        /// </summary>
        private bool isSelected;
        private bool isFocused;

        /// <summary>
        /// When set, ColorPopup_Closing cancels exactly one popup close and then clears the flag.
        /// </summary>
        private bool lockClosePopup;

        private Color selectedColor = Color.Empty;
        #endregion
        #endregion

        #region Events
        public event EventHandler ColorChanged;
        private void InvokeColorChanged()
        {
            this.ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ExpressionChanged;
        private void InvokeExpressionChanged()
        {
            this.ExpressionChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        private void Build(Graphics g)
        {
            int x = 0;
            int y = 0;

            // These are reset before drawing because DrawColorRect reads and updates the flags and
            // the table as it goes.
            this.isSelected = false;
            this.isFocused = false;
            this.colorRectanglesHash.Clear();

            int rectStartX = x;
            int rectStartY = y;
            Rectangle rectTitle = new Rectangle(rectStartX, rectStartY, this.GetWidth(), StiScaleUI.XXI(20));
            this.DrawItemTitle(g, rectTitle, this.LocThemeColors);

            rectStartY += rectTitle.Height + this.marginStep;

            List<string[]> themeColors = this.GetThemeColors();
            for (int i = 0; i < themeColors.Count; i++)
            {
                string[] colorArray = themeColors[i];

                rectStartX = x + this.marginStep;
                // An extra gap separates the first theme row from the five rows drawn below it.
                if (i == 1)
                {
                    rectStartY += this.marginStep;
                }

                foreach (var colorText in colorArray)
                {
                    // Only the first theme row draws a border around each cell.
                    this.DrawColorRect(g, new Rectangle(rectStartX, rectStartY, this.sizeItemColor, this.sizeItemColor), colorText, i == 0);

                    // On the last row, each column also gets one outline around its five lower
                    // cells. The outline starts at the y of row 1 (title, margin, one cell,
                    // margin) and is five cells tall, because rows 1 to 5 stack without gaps.
                    if (i == 5)
                    {
                        StiDrawing.DrawRectangle(g, Color.FromArgb(226, 228, 231), new Rectangle(rectStartX, y + rectTitle.Height + this.marginStep + this.sizeItemColor + this.marginStep, this.sizeItemColor, this.sizeItemColor * 5));
                    }

                    rectStartX += this.sizeItemColor + this.marginStep;
                }

                rectStartY += this.sizeItemColor;
            }

            rectStartX = x;
            rectStartY += this.marginStep;
            rectTitle = new Rectangle(rectStartX, rectStartY, this.GetWidth(), StiScaleUI.XXI(20));
            this.DrawItemTitle(g, rectTitle, this.LocStandardColors);
            rectStartY += rectTitle.Height;

            var standardColors = this.GetStandardColors();
            rectStartX = x + this.marginStep;
            rectStartY += this.marginStep;

            foreach (var colorText in standardColors)
            {
                this.DrawColorRect(g, new Rectangle(rectStartX, rectStartY, this.sizeItemColor, this.sizeItemColor), colorText, true);

                rectStartX += this.sizeItemColor + this.marginStep;
            }

            rectStartY += this.sizeItemColor + this.marginStep;
            this.DrawSeparator(g, x, rectStartY);
            // Steps past the one-pixel separator line.
            rectStartY++;

            {
                rectStartX = x;
                // Stored for hit testing in OnMouseMove and CheckMoreColorsClick.
                this.moreColorsRectangle = new Rectangle(rectStartX, rectStartY, this.GetWidth(), StiScaleUI.XXI(20));
                this.DrawFocusItem(g, this.moreColorsRectangle, this.moreColorsFocus);

                Rectangle rectMoreColor = new Rectangle(rectStartX + this.marginStep, rectStartY + this.marginStep, this.sizeItemColor, this.sizeItemColor);
                using (var imageMoreColor = this.GetImageMoreColor())
                {
                    g.DrawImage(imageMoreColor, rectMoreColor);
                }
                Rectangle rectMoreColorText = new Rectangle(rectMoreColor.Right + this.marginStep,
                    rectMoreColor.Y, this.moreColorsRectangle.Right - rectMoreColor.Right + this.marginStep, rectMoreColor.Height);

                this.DrawItemText(g, rectMoreColorText, this.LocMoreColors);
                rectStartY += this.moreColorsRectangle.Height;
            }
        }

        private void DrawSeparator(Graphics g, int x, int y)
        {
            using (Pen pen = new Pen(StiUX.IsDark ? StiUX.Separator : Color.LightGray, 1))
            {
                g.DrawLine(pen, new Point(x, y), new Point(x + this.GetWidth(), y));
            }
        }

        private void DrawFocusItem(Graphics g, Rectangle rect, bool isFocus)
        {
            if (isFocus)
            {
                Color colorFocus = StiUX.IsDark ? StiUX.ItemBackgroundMouseOver : Color.FromArgb(224, 236, 255);

                // The width is increased by 1 so the fill reaches the rightmost pixel column,
                // matching the title band.
                StiDrawing.FillRectangle(g, colorFocus, rect.X, rect.Y, rect.Width + 1, rect.Height);
            }
        }

        private void DrawItemTitle(Graphics g, Rectangle rectTitle, string textTitle)
        {
            Color bgTitle = StiUX.HeaderBackground;
            StiDrawing.FillRectangle(g, bgTitle, rectTitle.X, rectTitle.Y, rectTitle.Width + 1, rectTitle.Height);

            using (var font = new Font("Arial", 8F))
            {
                TextFormatFlags textFormatFlags = TextFormatFlags.VerticalCenter;
                // Shifting the rectangle moves only the text; the fill has already been drawn at
                // the original position.
                rectTitle.X += StiScaleUI.XXI(2);
                TextRenderer.DrawText(g, textTitle, font, rectTitle, this.foregroundTitle, textFormatFlags);
            }
        }

        private void DrawItemText(Graphics g, Rectangle rectItem, string textItem)
        {
            using (var font = new Font("Arial", 8F))
            {
                TextFormatFlags textFormatFlags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, textItem, font, rectItem, this.foregroundTitle, textFormatFlags);
            }
        }

        private Image GetImageMoreColor()
        {
            string imgName = string.Empty;
            // Picks the resource variant for the UI scale: a factor of 2.5 gives _x2, 1.5 gives
            // _x1_5, and anything below 1.5 uses the base image.
            if (StiScaleUI.Factor >= 4)
                imgName = "_x4";
            else if (StiScaleUI.Factor >= 3)
                imgName = "_x3";
            else if (StiScaleUI.Factor >= 2)
                imgName = "_x2";
            else if (StiScaleUI.Factor >= 1.5)
                imgName = "_x1_5";

            string resourceName = $"SystemImages.ColorPickerCustomColors{imgName}.png";
            using (var stream = AssemblyExt.StiGetManifestResourceStream(typeof(StiSignatureColorSelectionControlUX).Assembly, "Stimulsoft.Controls." + resourceName))
            using (var image = new Bitmap(stream))
            {
                // A Bitmap built from a stream needs that stream for its whole lifetime, so a copy
                // is returned that outlives the disposed stream and source image. The caller
                // disposes the copy.
                return new Bitmap(image);
            }
        }

        private void DrawColorRect(Graphics g, Rectangle rect, string colorText, bool drawBorder = false)
        {
            // Every drawn cell is registered for hit testing before it is painted.
            SetColotToHash(rect, colorText);
            Color color = ColorTranslator.FromHtml(colorText);
            StiDrawing.FillRectangle(g, color, rect);
            if (drawBorder)
            {
                StiDrawing.DrawRectangle(g, Color.FromArgb(226, 228, 231), rect);
            }

            // The selection is matched by exact hex text against SelectedColorText. The hover
            // outline also needs the pointer inside this very cell, so a colour that appears twice
            // is outlined only where the mouse is.
            if (!this.isSelected && colorText.Equals(this.SelectedColorText))
            {
                this.DrawSelectedRect(g, rect);
                this.isSelected = true;
            }
            else if (!this.isFocused &&
                        colorText.Equals(this.colorFocus) &&
                        rect.Contains(this.PointToClient(Control.MousePosition)))
            {
                this.DrawSelectedRect(g, rect);
                this.isFocused = true;
            }
        }

        private void DrawSelectedRect(Graphics g, Rectangle rect)
        {
            // Draws two nested outlines: orange on the cell edge and yellow one pixel inside it.
            StiDrawing.DrawRectangle(g, Color.Yellow, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3));
            StiDrawing.DrawRectangle(g, Color.Orange, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
        }

        /// <summary>
        /// A colour can appear more than once, for example #7F7F7F is in both the second and the
        /// last theme rows, so each key holds a list of rectangles.
        /// </summary>
        private void SetColotToHash(Rectangle rect, string colorText)
        {
            if (!this.colorRectanglesHash.Contains(colorText))
            {
                List<Rectangle> rectList = new List<Rectangle>() { rect };
                this.colorRectanglesHash[colorText] = rectList;
                return;
            }
            List<Rectangle> rectList2 = this.colorRectanglesHash[colorText] as List<Rectangle>;
                rectList2.Add(rect);
        }

        /// <summary>
        /// Six arrays of ten hex strings. Build draws array 0 as a separate bordered row and arrays
        /// 1 to 5 as a block beneath it.
        /// </summary>
        private List<string[]> GetThemeColors()
        {
            List<string[]> colorArrays = new List<string[]>();
            colorArrays.Add(new[]
            {
                "#FFFFFF", "#000000", "#EEECE1", "#1F497D", "#4F81BD", "#C0504D", "#9BBB59", "#8064A2", "#4BACC6", "#F79646"
            });
            colorArrays.Add(new[]
            {
                "#F2F2F2", "#7F7F7F", "#DDD9C3", "#C6D9F0", "#DBE5F1", "#F2DCDB", "#EBF1DD", "#E5E0EC", "#DBEEF3", "#FDEADA"
            });
            colorArrays.Add(new[]
            {
                "#D8D8D8", "#595959", "#C4BD97", "#8DB3E2", "#B8CCE4", "#E5B9B7", "#D7E3BC", "#CCC1D9", "#B7DDE8", "#FBD5B5"
            });
            colorArrays.Add(new[]
            {
                "#BFBFBF", "#3F3F3F", "#938953", "#548DD4", "#95B3D7", "#D99694", "#C3D69B", "#B2A1C7", "#92CDDC", "#FAC08F"
            });
            colorArrays.Add(new[]
            {
                "#A5A5A5", "#262626", "#494429", "#17365D", "#366092", "#953734", "#76923C", "#5F497A", "#31859B", "#E36C09"
            });
            colorArrays.Add(new[]
            {
                "#7F7F7F", "#0C0C0C", "#1D1B10", "#0F243E", "#244061", "#632423", "#4F6128", "#3F3151", "#205867", "#974806"
            });

            return colorArrays;
        }

        private string[] GetStandardColors()
        {
            string[] colorArray = { "#C00000", "#FF0000", "#FFC000", "#FFFF00", "#92D050", "#00B050", "#00B0F0", "#0070C0", "#002060", "#7030A0" };

            return colorArray;
        }

        private int GetWidth()
        {
            return this.Width;
        }

        public int GetHeight()
        {
            // Fixed at 144 + 21 scaled vertical units; SetBoundsCore applies this on every bounds
            // change.
            int height = StiScaleUI.YYI(144);
            height += StiScaleUI.YYI(21);
            return height;
        }

        private void SetSelectedColor(int xPoin, int yPoint)
        {
            // Hashtable order is unspecified, but all rectangles under one key share a colour and
            // cells never overlap, so the first hit is the correct answer.
            foreach (var key in this.colorRectanglesHash.Keys)
            {
                List<Rectangle> rectList = this.colorRectanglesHash[key] as List<Rectangle>;
                foreach (var rect in rectList)
                {
                    if (rect.Contains(xPoin, yPoint))
                    {
                        // Assigning through the property raises ColorChanged.
                        this.SelectedColor = ColorTranslator.FromHtml(key as String);
                        return;
                    }
                }
            }
        }

        private void CheckMoreColorsClick(int x, int y)
        {
            if (this.moreColorsRectangle.Contains(new Point(x, y)))
            {
                // The dialog type is resolved late by its assembly-qualified name; if it cannot be
                // found, the click does nothing.
                var dialogType = Type.GetType("Stimulsoft.Controls.Win.DotNetBar.ColorPickerItem.CustomColorDialogMetro, Stimulsoft.Controls.Win");
                if (dialogType == null) return;

                var customColorDialog = Activator.CreateInstance(dialogType) as Form;
                customColorDialog.StartPosition = FormStartPosition.CenterScreen;

                // An empty selection leaves the dialog at its own default. Otherwise the current
                // colour is pushed in through both SetNewColor and CurrentColor.
                if (!this.SelectedColor.IsEmpty)
                {
                    var setNewColorMethod = dialogType.GetMethod("SetNewColor");
                    setNewColorMethod.Invoke(customColorDialog, new object[] { this.SelectedColor });

                    var currentColorProperty = dialogType.GetProperty("CurrentColor");
                    currentColorProperty.SetValue(customColorDialog, this.SelectedColor);
                }

                // The last open form becomes the dialog's owner, or there is no owner when no
                // forms are open.
                customColorDialog.ShowDialog(Application.OpenForms.Cast<Form>().LastOrDefault());
                if (customColorDialog.DialogResult == DialogResult.OK)
                {
                    var dialogColor = (Color)dialogType.GetProperty("NewColor").GetValue(customColorDialog);
                    // An empty result from the dialog leaves the selection unchanged.
                    if (!dialogColor.IsEmpty)
                    {
                        this.SelectedColor = dialogColor;
                    }
                }
                customColorDialog.Dispose();
            }
        }

        private void ShowTooltip(string text)
        {
            // Created on first hover, with one-second initial and reshow delays.
            if (this.tooltTip == null)
            {
                this.tooltTip = new ToolTip();
                this.tooltTip.InitialDelay = 1000;
                this.tooltTip.ReshowDelay = 1000;
            }
            // The tooltip is reset only when its text changes, so it does not restart on every
            // mouse move.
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

        #region Localization
        private string LocThemeColors => Base.Localization.Loc.Get("Wizards", "Themes");
        private string LocStandardColors => Base.Localization.Loc.Get("Gui", "colorpickerdialog_tabstandard");
        /// <summary>
        /// Strips the ampersand mnemonic marker and the dots from the localized label.
        /// </summary>
        private string LocMoreColors => Base.Localization.Loc.Get("Gui", "colorpicker_morecolors").Replace("&", "").Replace(".", "");
        #endregion

        #region Handlers
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point mousePoint = new Point(e.Location.X, e.Location.Y);
            bool isColorRectColh = false;

            // Cleared first; it is set again below unless the early return is taken, and that
            // return happens only while the pointer is over a swatch.
            this.moreColorsFocus = false;

            // Starts equal to the current focus, so with no swatch under the pointer it compares
            // equal and control falls through to the clearing branch.
            string clearColorFocus = this.colorFocus;
            bool isExit = false;
            foreach (var key in this.colorRectanglesHash.Keys)
            {
                List<Rectangle> rectList = this.colorRectanglesHash[key] as List<Rectangle>;
                foreach (var rect in rectList)
                {
                    if (rect.Contains(mousePoint.X, mousePoint.Y))
                    {
                        isExit = true;
                        isColorRectColh = true;
                        clearColorFocus = key as String;

                        ShowTooltip(key as String);
                        break;
                    }
                }
                if (isExit)
                {
                    break;
                }
            }
            // Example: moving from #FFFFFF to #000000 updates the focus, retargets the tooltip and
            // repaints. Staying on the same swatch skips this branch.
            if (clearColorFocus != this.colorFocus)
            {
                this.colorFocus = clearColorFocus;
                ShowTooltip(clearColorFocus);
                Invalidate();
                return;
            }
            else if (!isColorRectColh)
            {
                this.colorFocus = null;
                HideTooltip();
            }

            this.moreColorsFocus = this.moreColorsRectangle.Contains(mousePoint);

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.colorFocus = null;
            this.moreColorsFocus = false;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Both checks run on every click; the More colours row lies below all the swatches, so
            // at most one of them acts.
            base.OnMouseClick(e);
            this.SetSelectedColor(e.Location.X, e.Location.Y);
            this.CheckMoreColorsClick(e.Location.X, e.Location.Y);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested height is replaced, so layout code cannot resize the control
            // vertically.
            base.SetBoundsCore(x, y, width, this.GetHeight(), specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Build(e.Graphics);
        }

        internal void ColorPopup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (this.lockClosePopup)
            {
                this.lockClosePopup = false;
                e.Cancel = true;
            }
        }
        #endregion

        public StiSignatureColorSelectionControlUX(Color color)
        {
            // ResizeRedraw repaints on width changes, which matters because the title and
            // separator widths come from Width.
            ResizeRedraw = true;
            DoubleBuffered = true;
            // Assigned to the field rather than the property, so construction neither raises
            // ColorChanged nor sets colorFocus.
            selectedColor = color;
        }
        #endregion
    }
}
