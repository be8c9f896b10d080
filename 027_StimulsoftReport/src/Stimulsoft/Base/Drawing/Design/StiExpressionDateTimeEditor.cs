/*
 * Edits nullable DateTime properties through a drop-down of expression, data binding and reset
 * commands, and hands non-nullable ones to the number editor it derives from. When a binding
 * already exists, EditValue opens the binding panel directly. Otherwise it builds the list, waits
 * for the click handler to clear Cancel, and acts on the chosen item's identifier. CanShowReset
 * decides whether a Reset row appears. The overrides supply a Dates-tipped expression editor, the
 * current time as default and a DateTime compatibility check.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Helpers;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionDateTimeEditor : StiExpressionNumberEditor
    {
        /// <summary>
        /// Kept apart from identifiers 0 to 5 used by the other rows.
        /// </summary>
        private const int IndexReset = 100;

        private string LocReset =>
            Localization.Loc.Get("Gui", "cust_pm_reset");

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context?.Instance == null || provider == null)
                return null;

            var pd = context.PropertyDescriptor;
            bool isNullable = Nullable.GetUnderlyingType(pd.PropertyType) != null;

            if (!isNullable)
                return base.EditValue(context, provider, value);

            this.Cancel = true;
            string propName = pd.Name;
            var component = context.Instance;
            var comp = component as Report.Components.StiComponent;

            this.Editor = this.GetEditor(provider);

            bool dataBindingAllowed = StiAppBindingHelper.IsDataBindingAllowed(pd);
            bool dataBindingSpecified = dataBindingAllowed && StiAppBindingHelper.IsBindingSpecified(component, propName);
            bool expressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(component, propName);

            string currExpr = GetCurrentExpression(
                expressionSpecified,
                propName,
                component,
                value);

            // An existing binding skips the list entirely and reopens the binding panel, returning
            // the value unchanged.
            if (dataBindingSpecified)
            {
                var builder =
                    new StiDataTreeViewBuilder(this.Editor, comp, propName, false, this);

                var panel = builder.CreateDataBindingPanel();
                this.Editor.DropDownControl(panel);
                return value;
            }

            var listBox = new DoubleBufferedListBox(this);
            int index = -1;

            bool canReset = CanShowReset(component, propName, value);

            // Rows are header (1), current expression (2), edit (3), remove (4) and optional
            // reset; position 1, the current expression row, is preselected.
            if (expressionSpecified)
            {
                listBox.Items.Add(new ListBoxItem(this.LocExpression, 1));
                listBox.Items.Add(new ListBoxItem(currExpr, 2));
                listBox.Items.Add(new ListBoxItem(this.LocEditExpression, 3));
                listBox.Items.Add(new ListBoxItem(this.LocRemoveExpression, 4));

                if (canReset)
                    listBox.Items.Add(new ListBoxItem(this.LocReset, IndexReset));

                index = 1;
            }
            else
            {
                // Without an expression the rows are insert (0), bind (5) when allowed, and
                // optional reset, with nothing preselected.
                listBox.Items.Add(new ListBoxItem(this.LocInsertExpression, 0));

                if (dataBindingAllowed)
                {
                    listBox.Items.Add(new ListBoxItem(this.LocBindToData, 5));
                }

                if (canReset)
                    listBox.Items.Add(new ListBoxItem(this.LocReset, IndexReset));
            }

            listBox.Width = (this.CellSize + this.CellStep) * 6 + this.CellStep;
            listBox.Height = System.Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
            listBox.SelectedIndex = index;

            // Every row commits through this handler, including bind to data, which case 5 handles
            // after the list closes.
            listBox.DoubleClick += this.ListBox_DoubleClickInternal;
            listBox.Click += this.ListBox_DoubleClickInternal;
            listBox.MeasureItem += this.ListBox_MeasureItem;
            listBox.MouseMove += this.ListBox_MouseMove;
            listBox.MouseLeave += this.ListBox_MouseLeave;

            this.Editor.DropDownControl(listBox);

            if (this.Cancel)
                return value;

            var selectedItem = listBox.SelectedItem as ListBoxItem;

            if (selectedItem == null)
                return value;

            switch (selectedItem.Index)
            {
                case 1:
                case 2:
                    return value;

                case 0:
                case 3:
                    var report = this.GetReport(context);
                    string str = currExpr;
                    if (CallExpressionEditor(report, ref str))
                    {
                        StiAppExpressionHelper.SetExpression(component, propName, str);
                        Report.App.StiAppParser.ProcessExpressions(component, false);
                        report?.Designer?.Refresh();
                    }
                    break;

                case 5:
                    var builder = new StiDataTreeViewBuilder(this.Editor, comp, propName, false, this);
                    var panel = builder.CreateDataBindingPanel();
                    this.Editor.DropDownControl(panel);
                    return value;

                // Removing the expression sets the property to DefaultValue, which here is the
                // current date and time.
                case 4:
                    StiAppExpressionHelper.RemoveExpression(component, propName);
                    return this.DefaultValue(value);

                // Reset clears both expression and binding and returns null, emptying the nullable
                // property.
                case IndexReset:
                    StiAppExpressionHelper.RemoveExpression(component, propName);
                    StiAppBindingHelper.RemoveBinding(component, propName);

                    return null;
            }

            return value;
        }

        protected override bool CallExpressionEditor(
            Report.StiReport report,
            ref string str)
        {
            return Report.Design.Editors.StiTextEditor
                .EditExpression(report, ref str, Base.StiExpressionTip.Dates, null, null);
        }

        /// <summary>
        /// Accepts DateTime or DateTime? data columns, and variables of those types that are not
        /// categories.
        /// </summary>
        internal override bool IsBindingValueCompatible(object value)
        {
            if (value is Report.Dictionary.StiDataColumn dataColumn)
                return IsDateTimeType(dataColumn.Type);

            if (value is Report.Dictionary.StiVariable variableColumn)
                return !variableColumn.IsCategory && IsDateTimeType(variableColumn.Type);

            return false;
        }

        protected override object DefaultValue(object value)
        {
            return DateTime.Now;
        }

        private static bool IsDateTimeType(Type type)
        {
            var underType = Nullable.GetUnderlyingType(type);
            return (underType ?? type) == typeof(DateTime);
        }

        private void ListBox_DoubleClickInternal(object sender, EventArgs e)
        {
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }

        /// <summary>
        /// No reset for a value that is already null. Properties not named Value always allow it.
        /// For Value, the instance's GetAllowEmptyValueValue method is found and invoked by
        /// reflection: a missing method allows reset, a bool result decides, and any other result
        /// denies it.
        /// </summary>
        private static bool CanShowReset(object instance, string propName, object value)
        {
            if (value == null)
                return false;

            if (propName != "Value")
                return true;

            var prop = instance?.GetType().GetMethod("GetAllowEmptyValueValue");
            if (prop == null)
                return true;

            bool allow = false;
            object v = prop.Invoke(instance, null);
            if (v is bool)
            {
                allow = (bool)v;
            }

            return allow;
        }
    }
}
