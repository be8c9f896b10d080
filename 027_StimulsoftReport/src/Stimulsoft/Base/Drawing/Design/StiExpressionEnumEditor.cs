/*
 * Provides a drop-down editor for enum-typed properties that can also hold an expression instead
 * of a fixed value. EditValue fills a list box with the enum names. When an expression is set, it
 * then adds a header row and the expression text, and it always ends with an insert or edit entry.
 * A click or double-click clears the shared Cancel flag and closes the drop-down. EditValue then
 * either returns the chosen enum value and drops any expression, or opens the expression text
 * editor and stores the edited text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionEnumEditor : StiUITypeEditor
    {
        #region Methods.Override
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var rect = e.Bounds;
            var list = sender as ListBox;
            var item = list.Items[e.Index];
            var g = e.Graphics;
            var itemText = item as string;
            var foreColor = GetItemForeground(e);
            var backColor = GetItemBackground(e);

            // The header row gets header colours, while the expression text row below it keeps the
            // normal item colours.
            if (itemText == LocExpression)
            {
                backColor = StiUX.HeaderBackground;
                foreColor = StiUX.HeaderForeground;
            }

            {
                StiDrawing.FillRectangle(g, backColor, rect.X, rect.Y, rect.Width, rect.Height);

                // A separator is drawn along the top of the insert/edit row, inset by I8 at each
                // end.
                if (itemText == LocInsertExpression || itemText == LocEditExpression)
                {
                    StiDrawing.DrawLine(g, StiUX.Separator,
                        rect.Left + StiScaleUI.I8, rect.Top, rect.Right - StiScaleUI.I8, rect.Top);
                }
            }

            // Only string items get text drawn; any other item leaves just the filled background.
            if (itemText != null)
            {
                using (var font = new Font("Arial", 8))
                {
                    rect.Inflate(-StiScaleUI.I4, 0);

                    var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter;
                    TextRenderer.DrawText(g, itemText, font, rect, foreColor, flags);
                }
            }
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            // EditValue sets Cancel to true before opening the drop-down. Clearing it here tells
            // EditValue to apply the selection, and since Click is wired here too, a single click
            // commits.
            Cancel = false;
            Editor.CloseDropDown();
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // The value box gets the expression marker only while the property holds an
            // expression.
            return StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name);
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            StiExpressionEditor.PaintExpressionMarker(e);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns null, not the incoming value, when the context, its instance or the provider
            // is missing.
            if (context == null || context.Instance == null || provider == null) return null;

            Cancel = true;
            Editor = GetEditor(provider);

            var propertyName = context.PropertyDescriptor.Name;
            var component = context.Instance;

            var handler = new DoubleBufferedListBox(this);

            // A selectedIndex of -1 leaves no row selected when the value is null or matches no
            // member.
            int selectedIndex = -1;
            var type = context.PropertyDescriptor.PropertyType;
            var values = GetValues(type).ToArray();
            var names = GetNames(type);

            handler.Items.AddRange(names);

            int index = 0;

            if (value != null)
            {
                foreach (object enumValue in values)
                {
                    // Matching is by member name, and the position in values equals the row in
                    // names because both come from GetValues in the same order.
                    if (Enum.GetName(type, enumValue) == Enum.GetName(type, value))
                    {
                        selectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
            bool isExpression = StiAppExpressionHelper.IsExpressionSpecified(component, propertyName);
            string expression = StiAppExpressionHelper.GetExpressionValue(component, propertyName);

            if (isExpression)
            {
                handler.Items.Add(LocExpression);
                handler.Items.Add(expression);
                // When an expression exists, its text row is selected instead of any matching enum
                // row.
                selectedIndex = handler.Items.Count - 1;
            }
            handler.Items.Add(isExpression ? LocEditExpression : LocInsertExpression);

            handler.Width = GetTotalWidth(handler);
            handler.Height = GetTotalHeight(handler);

            handler.SelectedIndex = selectedIndex;
            handler.DoubleClick += ListBox_DoubleClick;
            handler.Click += ListBox_DoubleClick;
            handler.MouseMove += ListBox_MouseMove;
            handler.MouseLeave += ListBox_MouseLeave;

            Editor.DropDownControl(handler);

            // Closing the drop-down without a click leaves Cancel true, so the value is returned
            // unchanged.
            if (Cancel) return value;

            var selection = handler.SelectedItem?.ToString();

            // Only rows below names.Count are enum members. For example, with 3 members and an
            // expression, rows 0-2 are names, 3 is the header, 4 is the expression and 5 is the
            // edit entry; choosing 3 or 4 returns the value unchanged.
            if (handler.SelectedIndex >= 0 && handler.SelectedIndex < names.Count())
            {
                StiAppExpressionHelper.RemoveExpression(component, propertyName);
                string enumName = Enum.GetName(type, values[handler.SelectedIndex]);
                object enumValue = Enum.Parse(type, enumName);

                return enumValue;
            }

            if (selection == LocEditExpression || selection == LocInsertExpression)
            {
                var report = GetReport(context);
                var expr = expression;
                bool editResult = StiTextEditor.EditExpression(report, ref expr, StiExpressionTip.Enums, names, null);
                if (editResult)
                {
                    // The expression is stored and processed only when the editor reports success,
                    // and the designer is then refreshed if the report has one.
                    StiAppExpressionHelper.SetExpression(component, propertyName, expr);
                    StiAppParser.ProcessExpressions(component, false);
                    report?.Designer?.Refresh();
                }
            }

            return value;
        }

        #endregion

        #region Methods
        protected virtual string[] GetNames(Type type)
        {
            var values = GetValues(type);

            if (StiPropertyGridOptions.Localizable)
            {
                // The localization key is the type name joined to the member name, so type Foo
                // with member Bar looks up "FooBar" and falls back to "Bar" when no entry is
                // found.
                return values.Select(value => Enum.GetName(type, value))
                    .Select(n => StiLocalization.Get("PropertyEnum", type.Name + n, false) ?? n).ToArray();
            }

            return values.Select(value => Enum.GetName(type, value)).ToArray();
        }

        protected virtual object[] GetValues(Type type)
        {
            return Enum.GetValues(type).Cast<object>().ToArray();
        }

        protected virtual int GetTotalWidth(ListBox listBox)
        {
            // The minimum width is six cells with a step between each and at both edges.
            var width = (CellSize + CellStep) * 6 + CellStep;

            int maxTextWidth = listBox.Items.Cast<object>().Select(i=> i.ToString()).Cast<string>().Max(
              i => TextRenderer.MeasureText(i, listBox.Font).Width);

            // When text is wider than that, the width leaves room for a vertical scrollbar plus an
            // I4 margin.
            if (maxTextWidth > width)
                return maxTextWidth + SystemInformation.VerticalScrollBarWidth + StiScaleUI.I4;

            return width;
        }

        protected virtual int GetTotalHeight(ListBox listBox)
        {
            // At most 12 rows are shown; for example, 20 items with ItemHeight 15 give 180.
            return Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
        }
        #endregion
    }
}
