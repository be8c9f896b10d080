/*
 * Lets a property grid pick a style by name, showing a small preview of each style. PaintValue
 * draws the preview next to the current value by looking that name up in the edited component's
 * report. EditValue asks the subclass to fill Styles, builds an owner-drawn list and shows it as a
 * drop-down. The list holds a blank "No" row, an optional edit-styles command row and then the
 * style names. It returns the selected text, or the original value when the click handler sets
 * Cancel. StiCrossTabStyleEditor keeps only cross-tab styles and draws each one as a small table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Subclasses supply the style list and the two drawing routines; this base builds the
    /// drop-down, maps list rows back to styles and handles the command rows.
    /// </summary>
    public abstract class StiBaseStyleEditor : Base.Design.StiUITypeEditor
    {
        /// <summary>
        /// Set in EditValue from the edited instance; the click handler and FillStyles in
        /// subclasses reach the report through it.
        /// </summary>
        protected StiComponent Component { get; set; }
        /// <summary>
        /// Rebuilt by FillStyles on every EditValue call; ListBox_DrawItem indexes it by row minus
        /// the number of command rows, and GetMaxWidth measures its names.
        /// </summary>
        protected List<StiBaseStyle> Styles { get; set; }

        protected abstract void FillStyles();
        protected abstract void DrawStyleAsPaintValue(Graphics g, Rectangle rect, StiBaseStyle style);
        protected abstract void DrawStyleAsItem(Graphics g, Rectangle rect, StiBaseStyle style);

        /// <summary>
        /// Nothing is drawn when the instance is not a component, the component has no report, or
        /// no style in that report carries the name.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value == null) return;

            var styleName = e.Value as string;
            var comp = e.Context.Instance as StiComponent;
            
            if (comp == null || comp.Report == null) return;

            var style = comp.Report.Styles[styleName];
            if (style != null)
                DrawStyleAsPaintValue(e.Graphics, e.Bounds, style);
        }

        /// <summary>
        /// Turns the preview on only while the property holds a non-blank string, so an unset style
        /// shows no swatch.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return !string.IsNullOrWhiteSpace(context.PropertyDescriptor.GetValue(context.Instance) as string);
        }

        /// <summary>
        /// Preview box for a list row: offset by I2 from the row's corner, I(34) wide and I4
        /// shorter than the row; ListBox_DrawItem starts the text at I(38), just past this box.
        /// </summary>
        protected Rectangle GetStyleRect(Rectangle bounds)
        {
            return new Rectangle(bounds.X + Base.StiScaleUI.I2, bounds.Y + Base.StiScaleUI.I2, Base.StiScaleUI.I(34), bounds.Height - Base.StiScaleUI.I4);
        }

        /// <summary>
        /// Returns the widest measured style name plus 10, passed through YYI; names measuring 60
        /// and 95 give YYI(105). Only style names are measured, not the command rows.
        /// </summary>
        protected int GetMaxWidth(Graphics g,  Font font)
        {
            int maxWidth = 0;

            foreach (StiBaseStyle style in this.Styles)
            {
                int width = (int)g.MeasureString(style.Name, font).Width;
                maxWidth = Math.Max(maxWidth, width);
            }

            return Base.StiScaleUI.YYI(maxWidth + 10);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returning null here leaves the grid with no new value.
            if (context == null || context.Instance == null || provider == null) return null;
            // Reset for each drop-down; the click handler sets it when the edit command is chosen
            // instead of a style.
            Cancel = false;
            
            Editor = this.GetEditor(provider);

            Component = GetComponent(context) as StiComponent;
            if (Component == null)
                return null;

            FillStyles();
            
            var lb = new DoubleBufferedListBox(this);
            lb.ItemHeight = Base.StiScaleUI.YYI(30);
            using (var g = Graphics.FromHwnd(lb.Handle))
            {
                using (Font font = new Font("Arial", 8))
                    lb.Width = GetMaxWidth(g, font);
            }
            lb.SelectedIndex = -1;

            // Row that the first named style will occupy: row 0 is the blank entry and row 1 the
            // edit command when AllowEditStyle is on. With the option on, the third named style
            // lands at row 4.
            var selectedIndex = StiOptions.Designer.PropertyGrid.AllowEditStyle ? 2 : 1;
            lb.Items.Add(string.Empty);
            if (StiOptions.Designer.PropertyGrid.AllowEditStyle)
                lb.Items.Add(Base.Localization.StiLocalization.Get("Report", "EditStyles"));

            foreach (StiBaseStyle style in Styles)
            {
                if (!string.IsNullOrEmpty(style.Name))
                
                {
                    lb.Items.Add(style.Name);
                    // Names are compared without regard to case, so a value of "header" selects a
                    // style named "Header". Only named styles advance the counter.
                    if (value != null && style.Name.ToLowerInvariant() == ((string)value).ToLowerInvariant())
                        lb.SelectedIndex = selectedIndex;

                    selectedIndex++;
                }
            }
            // The list grows by one row height per item up to YYI(300), and scrolls beyond that;
            // five items give YYI(30) times 5.
            lb.Height = Math.Min(lb.ItemHeight * lb.Items.Count, Base.StiScaleUI.YYI(300));
           
            lb.DoubleClick += ListBox_DoubleClick;
            // Click shares the double-click handler, so a single click commits the choice and
            // closes the drop-down.
            lb.Click += ListBox_DoubleClick;
            lb.DrawItem += ListBox_DrawItem;
            lb.MouseMove += ListBox_MouseMove;
            lb.MouseLeave += ListBox_MouseLeave;

            // Does not return until the drop-down closes.
            Editor.DropDownControl(lb);
            
            // After the edit command the original value is kept. Otherwise the selected text is
            // returned: the empty string for the blank row, or null if nothing was selected.
            return Cancel ? value : lb.SelectedItem;
        }

        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var g = e.Graphics;
            Color foreColor = this.GetItemForeground(e);
            Color backColor = this.GetItemBackground(e);

            Rectangle bounds = e.Bounds;

            var text = "";
            // Rows below this count are commands, not styles.
            var numOfCommands = StiOptions.Designer.PropertyGrid.AllowEditStyle ? 2 : 1;
            if (e.Index < numOfCommands)
            {
                text = Base.Localization.StiLocalization.Get("Report", "EditStyles");
                // Row 0 always shows the "No" caption; row 1 keeps the edit-styles caption, which
                // exists only when AllowEditStyle is on.
                if (e.Index == 0) text = Base.Localization.StiLocalization.Get("Report", "No");
            }

            // Paints only the row background and selection state; the caption is drawn further
            // down with an offset.
            Base.Drawing.StiControlPaint.DrawItem(g, bounds, e.State, "", null, -1, null, backColor, foreColor, RightToLeft.No);

            // Style rows take their caption from Styles and draw the preview box before the text.
            if (bounds.Height > 0 && e.Index >= numOfCommands)
            {
                var style = this.Styles[e.Index - numOfCommands];
                text = style.Name;

                this.DrawStyleAsItem(g, GetStyleRect(bounds), style);
            }

            // A separator under the last command row divides the commands from the styles.
            if (e.Index == numOfCommands - 1)
            {
                Base.Drawing.StiDrawing.DrawLine(e.Graphics, Base.Drawing.StiUX.Separator, bounds.X + Base.StiScaleUI.I6, bounds.Bottom - 1, bounds.Right - Base.StiScaleUI.I6, bounds.Bottom - 1);
            }

            if ((!string.IsNullOrWhiteSpace(text)))
            {
                // Text starts to the right of the preview box on every row, command rows included.
                bounds.X += Base.StiScaleUI.I(38);
                bounds.Width -= Base.StiScaleUI.I(38);

                using (StringFormat format = new StringFormat())
                using (SolidBrush brush = new SolidBrush(foreColor))
                using (Font font = new Font("Arial", 8))
                {
                    // Single line, vertically centred, and trimmed with an ellipsis when the name
                    // is wider than the row.
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(text, font, brush, bounds, format);
                }
            }
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            var lb = sender as ListBox;
            // Row 1 is the edit command only when AllowEditStyle is on. Choosing it opens the
            // style designer for the component's report in the properties panel and marks the edit
            // as cancelled.
            if (lb.SelectedIndex == 1 && StiOptions.Designer.PropertyGrid.AllowEditStyle && Component.Report != null)
            {
                Design.Panels.StiPropertiesPanelHelper.ShowAtGrid(new StiStyleDesigner(Component.Report), Component, Base.Localization.Loc.GetMain("Styles"), false, false);
                Cancel = true;
            }
            // Every click closes the drop-down, which hands control back to EditValue.
            this.Editor.CloseDropDown();
        }
    }

    public class StiCrossTabStyleEditor : StiBaseStyleEditor
    {
        /// <summary>
        /// Grid preview: the upper half is filled with the column header back colour and the lower
        /// half with the cell back colour. The lower part takes any odd pixel, so a 15-high box
        /// splits into 7 and 8. A style that is not a cross-tab style draws nothing.
        /// </summary>
        protected override void DrawStyleAsPaintValue(Graphics g, Rectangle rect, StiBaseStyle style)
        {
            var st = style as StiCrossTabStyle;
            if (st != null)
            {
                Rectangle rc1 = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / 2);
                Rectangle rc2 = new Rectangle(rect.X, rc1.Bottom, rect.Width, rect.Bottom - rc1.Bottom);

                Base.Drawing.StiDrawing.FillRectangle(g, st.ColumnHeaderBackColor, rc1);

                Base.Drawing.StiDrawing.FillRectangle(g, st.CellBackColor, rc2);
            }
        }

        protected override void DrawStyleAsItem(Graphics g, Rectangle rect, StiBaseStyle baseStyle)
        {
            var style = baseStyle as StiCrossTabStyle;

            // The thumbnail is five cells tall, and its height and width are cut down to whole
            // cells. For a 34 by 26 box, cell is 5, height becomes 25, cells is 6 and width
            // becomes 30.
            int cell = rect.Height / 5;
            if (cell * 5 > rect.Height) cell -= Base.StiScaleUI.XXI(1);

            rect.Height = cell * 5;

            int cells = rect.Width / cell;

            rect.Width = cell * cells;

            // White body below the header row and to the right of the header column.
            g.FillRectangle(Brushes.White, new Rectangle(rect.X + cell, rect.Y + cell, rect.Width - cell, rect.Height - cell));

            // The header row and header column use the style colour. White is replaced by a fixed
            // light gray, so the headers stand out against the white body.
            using (SolidBrush brush = new SolidBrush(style.Color == Color.White ? Color.FromArgb(255, 236, 236, 236) : style.Color))
            {

                g.FillRectangle(brush, new Rectangle(rect.X + cell, rect.Y, rect.Width - cell, cell));
                g.FillRectangle(brush, new Rectangle(rect.X, rect.Y + cell, cell, rect.Height - cell));
            }

            // Six horizontal lines bound the five rows; the top one starts one cell in, leaving
            // the top-left corner open.
            for (int i = 0; i < 6; i++)
            {
                if (i == 0)
                    g.DrawLine(Pens.LightGray, rect.X + cell, rect.Y + cell * i, rect.Right, rect.Y + cell * i);
                else
                    g.DrawLine(Pens.LightGray, rect.X, rect.Y + cell * i, rect.Right, rect.Y + cell * i);
            }
            // A vertical line at each cell boundary; the leftmost one starts one row down, for the
            // same open corner.
            for (int i = 0; i <= cells; i++)
            {
                if (i == 0)
                    g.DrawLine(Pens.LightGray, rect.X + cell * i, rect.Y + cell, rect.X + cell * i, rect.Bottom);
                else
                    g.DrawLine(Pens.LightGray, rect.X + cell * i, rect.Y, rect.X + cell * i, rect.Bottom);
            }
        }

        protected override void FillStyles()
        {
            this.Styles = new List<StiBaseStyle>();
            // Keeps the report's cross-tab styles in report order; no other kind of style appears
            // in this editor.
            foreach (StiBaseStyle style in this.Component.Report.Styles)
            {
                if (style is StiCrossTabStyle)
                    this.Styles.Add((StiCrossTabStyle)style);
            }
        }
    }
}
