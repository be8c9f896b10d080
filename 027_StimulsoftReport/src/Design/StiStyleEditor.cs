/*
 * Shows a property-grid drop-down for choosing a report style by name, or for binding the property
 * to an expression instead. EditValue builds the style list, filtered to indicator styles for
 * sparklines and to StiStyle entries otherwise, plus a second list of expression and edit-styles
 * commands, then opens both in one panel and waits. The owner-draw and mouse handlers paint and
 * hot-track the rows, and clicks close the drop-down. The fields filled by EditValue (context,
 * component, styles, the expression state) are read by those handlers, so EditValue must run
 * first.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Panels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public class StiStyleEditor : StiUITypeEditor
    {
        #region Fields
        /// <summary>
        /// The component being edited, resolved from the descriptor context in EditValue.
        /// </summary>
        private StiComponent component;
        /// <summary>
        /// Styles offered in the upper list; ListBox_DrawItem subtracts one from the row index to
        /// reach an entry, because row 0 is the empty "no style" row.
        /// </summary>
        private List<StiBaseStyle> styles;
        /// <summary>
        /// Set in EditValue; selects whether the command list uses the three-row expression layout
        /// or the single insert row.
        /// </summary>
        private bool isExpressionSpecified = false;
        private ITypeDescriptorContext context;
        private string currentExpression;

        /// <summary>
        /// Row positions in the command list: with an expression set, rows are header, current
        /// expression and edit command (0, 1, 2); without one, the insert command is row 0.
        /// </summary>
        private const int IndexInsertExpression = 0;
        private const int IndexCurrentExpression = 1;
        private const int IndexEditExpression = 2;
        #endregion

        #region Methods.Override
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Paints a row of the style list: row 0 shows the no-style label, and every later row
            // shows a style swatch with its name.
            var g = e.Graphics;
            var rect = e.Bounds;
            var offset = 1;
            var text = "";
            var foreColor = this.GetItemForeground(e);
            var backColor = this.GetItemBackground(e);

            // Rows at or past offset are style rows; a zero-height rectangle skips the swatch.
            if (rect.Height > 0 && e.Index >= offset)
            {
                var style = styles[e.Index - offset];

                var name = style.Name;
                var desc = style.Description;

                try
                {
                    StiDrawing.FillRectangle(g, backColor, rect);
                    var styleRect = rect;
                    styleRect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
                    // Name and description are blanked so DrawStyle paints only the swatch; the
                    // finally block restores them even if drawing throws.
                    style.Name = "";
                    style.Description = "";

                    StiBaseStyle.DrawStyle(g, styleRect, style, e.State, false, false);

                    if (style is StiIndicatorStyle)
                        rect = new Rectangle(rect.X + StiScaleUI.I8, rect.Y, rect.Width - StiScaleUI.I8, rect.Height);
                }
                finally
                {
                    style.Name = name;
                    style.Description = desc;

                    text = style.Name;

                    // Starts from the style's text-brush color; the block below may replace it for
                    // readability.
                    if (style is StiStyle tempStyle && tempStyle.AllowUseTextBrush)
                        foreColor = StiBrush.ToColor(tempStyle.TextBrush);
                }
            }
            else if (e.Index < offset)
            {
                // With offset 1 this branch only handles row 0, which ends up labelled with the
                // no-style text.
                using (var font = new Font("Arial", 8f))
                {
                    text = LocEditStyles;
                    if (e.Index == 0)
                        text = LocNoStyle;

                    StiControlPaint.DrawItem(g, rect, e.State, "", null, -1, font, backColor, foreColor, 0, RightToLeft.No, StringAlignment.Center);
                    if (e.Index == 0)
                        StiDrawing.DrawLine(g, StiUX.Separator, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                }
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                rect.Inflate(-StiScaleUI.I4, 0);

                int index = e.Index - offset;
                if (index >= 0 && index < styles.Count &&
                    styles[index] is StiStyle style)
                {
                    // A missing or transparent text brush falls back to black on a light theme and
                    // white on a dark one; on a dark theme a text color judged too dark is
                    // lightened by 100 so the name stays legible.
                    if (!style.AllowUseTextBrush || StiBrush.IsTransparent(style.TextBrush))
                        foreColor = StiUX.IsLight ? Color.Black : Color.White;
                    else if (StiUX.IsDark && StiColorUtils.IsItTooDark(StiBrush.ToColor(style.TextBrush)))
                        foreColor = StiColorUtils.ChangeLightness(StiBrush.ToColor(style.TextBrush), 100);
                }

                using (StringFormat format = new StringFormat())
                using (SolidBrush brush = new SolidBrush(foreColor))
                using (var font = new Font("Arial", 8f))
                {
                    format.LineAlignment = StringAlignment.Center;
                    // Long names stay on one line and end in an ellipsis instead of wrapping into
                    // the next row.
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(text, font, brush, rect, format);
                }
            }
        }

        /// <summary>
        /// Handles both click and double-click on the style list: choosing a style drops any
        /// expression bound to the property and closes the drop-down, after which EditValue returns
        /// the selected item.
        /// </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            var propertyName = this.context.PropertyDescriptor.Name;
            var obj = this.context.Instance;
            StiAppExpressionHelper.RemoveExpression(obj, propertyName);
            this.Editor.CloseDropDown();
        }

        private void ListBoxControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Paints a row of the command list, using header colors for the expression title row.
            var bounds = e.Bounds;
            var lb = sender as ListBox;
            var item = lb.Items[e.Index];
            var g = e.Graphics;
            var text = item as string;

            bool IsSelected = (e.State & DrawItemState.Selected) > 0;
            // Hot tracking comes from the index stored by ListBoxControl_MouseMove, not from the
            // control's own state.
            bool IsHot = e.Index == this.hotTrackingIndexControl;

            var foreColor = StiControlPaint.GetItemForeground(IsSelected, IsHot, false);
            var backColor = StiControlPaint.GetItemBackground(IsSelected, IsHot, false);

            if (text == LocExpression)
            {
                backColor = StiUX.HeaderBackground;
                foreColor = StiUX.HeaderForeground;
            }

            StiDrawing.FillRectangle(g, backColor, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            // The edit-expression row gets a separator inset by the scaled 8 px on each side,
            // separating it from the current expression above; otherwise row 0 gets a full-width
            // line at its top edge, dividing the list from the styles.
            if (text == LocEditExpression)
            {
                StiDrawing.DrawLine(g, StiUX.Separator, bounds.Left + StiScaleUI.I8, bounds.Top, bounds.Right - StiScaleUI.I8, bounds.Top);
            }
            else if (e.Index == 0)
                StiDrawing.DrawLine(g, StiUX.Separator, bounds.Left, bounds.Top, bounds.Right, bounds.Top);

            // Rows whose item is not a string draw only their background.
            if (text != null)
            {
                using (var font = new Font("Arial", 8f))
                {
                    bounds.Inflate(-StiScaleUI.I4, 0);
                    System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.Left | System.Windows.Forms.TextFormatFlags.VerticalCenter;
                    System.Windows.Forms.TextRenderer.DrawText(g, text, font, bounds, foreColor, flags);
                }
            }
        }

        /// <summary>
        /// Handles click and double-click on the command list.
        /// </summary>
        private void ListBoxControl_DoubleClick(object sender, EventArgs e)
        {
            var lb = sender as ListBox;
            var item = (lb.SelectedItem)?.ToString();

            // Opening the style designer sets Cancel, so EditValue returns the original value and
            // the property is left unchanged.
            if (item == LocEditStyles && StiOptions.Designer.PropertyGrid.AllowEditStyle && this.component.Report != null)
            {
                StiPropertiesPanelHelper.ShowAtGrid(new StiStyleDesigner(this.component.Report), this.component, Loc.GetMain("Styles"), false, false);
                this.Cancel = true;
                this.Editor.CloseDropDown();
                return;
            }

            // The editable command sits at row 2 when an expression exists and at row 0 otherwise;
            // clicks on other rows, such as the header or current expression, just close the
            // drop-down.
            int itemIndex = isExpressionSpecified ? IndexEditExpression : IndexInsertExpression;

            if (lb.SelectedIndex == itemIndex)
            {
                var report = (this.context.Instance as StiComponent)?.Report;
                var expression = this.currentExpression;

                // The expression is passed by ref and applied only when the editor reports
                // success; it is then stored, the instance's expressions are processed, and the
                // designer is refreshed.
                if (StiTextEditor.EditExpression(report, ref expression, StiExpressionTip.Text))
                {
                    StiAppExpressionHelper.SetExpression(this.context.Instance, this.context.PropertyDescriptor.Name, expression);
                    StiAppParser.ProcessExpressions(this.context.Instance, false);
                    report?.Designer?.Refresh();
                }
            }

            this.Editor.CloseDropDown();
        }

        private void ListBoxControl_MouseLeave(object sender, EventArgs e)
        {
            var lb = sender as ListBox;
            // Clears hot tracking and repaints so no row stays highlighted after the pointer
            // leaves.
            this.hotTrackingIndexControl = -1;
            lb.Invalidate();
        }

        private void ListBoxControl_MouseMove(object sender, MouseEventArgs e)
        {
            var lb = sender as ListBox;
            var index = lb.IndexFromPoint(e.Location);
            // Repaints only when the hovered row changes, avoiding a redraw on every mouse move.
            if (this.hotTrackingIndexControl != index)
            {
                this.hotTrackingIndexControl = index;
                lb.Invalidate();
            }
        }
        #endregion

        #region UITypeEditor.Methods.Overrides
        /// <summary>
        /// Draws the small preview in the property grid: an expression marker when one is bound,
        /// else a fill with the style's brush for StiStyle, or the style's box for other style
        /// kinds.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (StiAppExpressionHelper.IsExpressionSpecified(e.Context?.Instance, e.Context?.PropertyDescriptor?.Name) &&
                StiAppExpressionHelper.IsExpressionSpecified(e.Context.Instance, e.Context.PropertyDescriptor.Name))
            {
                StiExpressionEditor.PaintExpressionMarker(e);
                return;
            }

            if (e.Value == null)
                return;

            var styleName = e.Value as string;
            var component = e.Context.Instance as StiComponent;
            if (component?.Report == null)
                return;

            var style = component.Report.Styles[styleName];
            var tempStyle = style as StiStyle;
            if (tempStyle != null)
                StiDrawing.FillRectangle(e.Graphics, tempStyle.Brush, e.Bounds);
            else if (style != null)
                StiBaseStyle.DrawBox(e.Graphics, e.Bounds, style, true, false);
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // The preview is drawn for a bound expression or for a non-blank style name string;
            // anything else shows no preview.
            if (StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name))
                return true;

            return context.PropertyDescriptor.GetValue(context.Instance) is string styleName && !string.IsNullOrWhiteSpace(styleName);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider yields null, as does a non-StiComponent
            // instance below.
            if (context == null || context.Instance == null || provider == null) return null;

            // Cancel is reset each time so a prior edit-styles click does not affect this edit.
            this.Cancel = false;
            this.Editor = this.GetEditor(provider);
            this.context = context;

            this.component = GetComponent(context) as StiComponent;
            if (this.component == null)
                return null;

            bool isSparkline = this.component is StiSparkline;

            this.styles = new List<StiBaseStyle>();
            // Sparklines only list indicator styles; every other component lists only StiStyle
            // entries.
            foreach (StiBaseStyle style in this.component.Report.Styles)
            {
                if (isSparkline)
                {
                    if (style is StiIndicatorStyle)
                        this.styles.Add(style as StiIndicatorStyle);
                }
                else
                {
                    if (style is StiStyle)
                        this.styles.Add(style as StiStyle);
                }
            }

            var colorListBox = new DoubleBufferedListBox(this)
            {
                ItemHeight = StiScaleUI.YYI(30)
            };

            var colorListControl = new DoubleBufferedListBox2
            {
                ItemHeight = StiScaleUI.YYI(30)
            };

            // The list width is measured with a Graphics for the list's own window handle, in the
            // same font used when drawing the rows.
            using (Graphics g = Graphics.FromHwnd(colorListBox.Handle))
            {
                using (var font = new Font("Arial", 8f))
                {
                    colorListBox.Width = GetMaxWidth(g, font);
                }
            }

            colorListBox.SelectedIndex = -1;
            // The empty first item is the "no style" row; selecting it returns an empty string.
            colorListBox.Items.Add(string.Empty);

            #region ControlPart
            var propertyName = context.PropertyDescriptor.Name;
            var obj = context.Instance;

            this.isExpressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(obj, propertyName);
            int selectedIndex = -1;
            this.currentExpression = StiAppExpressionHelper.GetExpressionValue(obj, propertyName);

            // With an expression bound, the list shows a header row and the expression text, and
            // the current expression row starts selected.
            if (this.isExpressionSpecified)
            {
                colorListControl.Items.Add(LocExpression);
                colorListControl.Items.Add(this.currentExpression);

                selectedIndex = IndexCurrentExpression;
            }

            colorListControl.Items.Add(this.isExpressionSpecified ? LocEditExpression : LocInsertExpression);
            #endregion

            if (StiOptions.Designer.PropertyGrid.AllowEditStyle)
            {
                colorListControl.Items.Add(LocEditStyles);
            }

            foreach (var style in this.styles)
            {
                if (!string.IsNullOrEmpty(style.Name))
                {
                    colorListBox.Items.Add(style.Name);
                    // Style names match the current value ignoring case; no style row is
                    // preselected while an expression is bound.
                    if (value != null && style.Name.ToLowerInvariant() == ((string)value).ToLowerInvariant() && !this.isExpressionSpecified)
                        colorListBox.SelectedIndex = colorListBox.Items.Count - 1;
                }
            }

            // Style list height grows with the number of rows but is capped at scaled 300; for
            // example six rows at scaled 30 give 180, while twelve would give 360 and be capped.
            // The command list is never capped.
            colorListBox.Height = Math.Min(colorListBox.ItemHeight * colorListBox.Items.Count, StiScaleUI.YYI(300));
            colorListControl.Height = colorListControl.ItemHeight * colorListControl.Items.Count;
            colorListControl.SelectedIndex = selectedIndex;

            colorListBox.DoubleClick += ListBox_DoubleClick;
            // Click is bound to the same handler as double-click, so a single click commits the
            // choice.
            colorListBox.Click += ListBox_DoubleClick;
            colorListBox.DrawItem += ListBox_DrawItem;
            colorListBox.MouseMove += ListBox_MouseMove;
            colorListBox.MouseLeave += ListBox_MouseLeave;

            colorListControl.DoubleClick += this.ListBoxControl_DoubleClick;
            colorListControl.Click += this.ListBoxControl_DoubleClick;
            colorListControl.DrawItem += this.ListBoxControl_DrawItem;
            colorListControl.MouseMove += this.ListBoxControl_MouseMove;
            colorListControl.MouseLeave += this.ListBoxControl_MouseLeave;

            var panel = new Stimulsoft.Controls.StiPanel();
            panel.Height = colorListBox.Height + colorListControl.Height;
            panel.Controls.Add(colorListBox);
            panel.Controls.Add(colorListControl);

            // The style list docks to the top and the command list to the bottom of a panel sized
            // to their combined heights.
            colorListBox.Dock = DockStyle.Top;
            colorListControl.Dock = DockStyle.Bottom;

            // Blocks until a handler closes the drop-down.
            this.Editor.DropDownControl(panel);

            // Otherwise the style list's selected item is returned: a style name, the empty string
            // for no style, or null if nothing was selected.
            if (this.Cancel) return value;
            return colorListBox.SelectedItem;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the widest style name measured in the given font plus 10 pixels, scaled for the
        /// display; a widest name of 90 gives XXI(100), and an empty style list gives XXI(10).
        /// </summary>
        private int GetMaxWidth(Graphics g, Font font)
        {
            var maxWidth = 0;
            foreach (var style in this.styles)
            {
                var width = (int)g.MeasureString(style.Name, font).Width;
                maxWidth = Math.Max(maxWidth, width);
            }

            return StiScaleUI.XXI(maxWidth + 10);
        }
        #endregion

        #region Controls
        /// <summary>
        /// List box for the command rows: it paints its own background in the theme's item color,
        /// and owner-draw fixed mode makes every row go through ListBoxControl_DrawItem at the
        /// fixed ItemHeight.
        /// </summary>
        protected class DoubleBufferedListBox2 : ListBox
        {
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                pevent.Graphics.Clear(StiUX.ItemBackground);
            }

            public DoubleBufferedListBox2()
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.DoubleBuffered = true;
                this.BorderStyle = BorderStyle.None;
                this.DrawMode = DrawMode.OwnerDrawFixed;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Localized labels, looked up again on every access.
        /// </summary>
        private static string LocEditStyles => Loc.Get("Report", "EditStyles");
        private static string LocNoStyle => Loc.Get("Report", "No");
        #endregion

        #region Fields
        /// <summary>
        /// Row under the mouse in the command list; -1 means none.
        /// </summary>
        private int hotTrackingIndexControl = -1;
        #endregion
    }
}
