using Stimulsoft.Base.Design;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// The drop-down of a number property (its value is typed in the grid): an expression or a data binding in
    /// place of the fixed value. Item codes: 0 insert an expression, 1 the header, 2 the current expression,
    /// 3 edit it, 4 remove it, 5 bind to data. The string and date editors derive from it.
    /// </summary>
    public class StiExpressionNumberEditor : StiUITypeEditor, IStiBindingValueCompatibilityProvider
    {
        #region Properties
        protected string LocRemoveExpression => Loc.Get("Buttons", "Remove") + " " + LocExpression;
        #endregion

        #region Methods.virtual
        protected virtual string GetCurrentExpression(bool isExpressionSpecified, string propName, object instance, object value)
        {
            return isExpressionSpecified
                ? StiAppExpressionHelper.GetExpressionValue(instance, propName)
                : value?.ToString();
        }

        protected virtual string GetCurrentDataBinding(bool isDataBindingSpecified, string propName, object instance, object value)
        {
            return isDataBindingSpecified
                ? StiAppBindingHelper.GetBindingValue(instance, propName)
                : value?.ToString();
        }

        protected virtual bool CallExpressionEditor(Report.StiReport report, ref string str)
        {
            return Report.Design.Editors.StiTextEditor.EditExpression(report, ref str, StiExpressionTip.AppNumber, null, null);
        }

        internal virtual bool IsBindingCompatibilityFilterEnabled()
        {
            return true;
        }

        /// <summary>
        /// Number columns and variables (not categories) can be bound.
        /// </summary>
        internal virtual bool IsBindingValueCompatible(object value)
        {
            if (value is Report.Dictionary.StiDataColumn dataColumn)
                return IsNumberType(dataColumn.Type);

            if (value is Report.Dictionary.StiVariable variable)
                return !variable.IsCategory && IsNumberType(variable.Type);

            return false;
        }

        /// <summary>
        /// The value the property takes when its expression is removed: the default of the value's type.
        /// </summary>
        protected virtual object DefaultValue(object value)
        {
            return value == null ? null : Activator.CreateInstance(value.GetType());
        }

        bool IStiBindingValueCompatibilityProvider.IsBindingCompatibilityFilterEnabled() => IsBindingCompatibilityFilterEnabled();

        bool IStiBindingValueCompatibilityProvider.IsBindingValueCompatible(object value) => IsBindingValueCompatible(value);
        #endregion

        #region PaintValue
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return
                StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name) ||
                StiAppBindingHelper.IsBindingSpecified(context.Instance, context.PropertyDescriptor.Name);
        }

        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
        {
            if (StiAppExpressionHelper.IsExpressionSpecified(e.Context.Instance, e.Context.PropertyDescriptor.Name))
                Report.Components.Design.StiExpressionEditor.PaintExpressionMarker(e);

            else if (StiAppBindingHelper.IsBindingSpecified(e.Context.Instance, e.Context.PropertyDescriptor.Name))
                base.PaintDataBindingValue(e);
        }
        #endregion

        #region EditValue
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context?.Instance == null || provider == null)
                return null;

            this.Cancel = true;
            this.Editor = this.GetEditor(provider);

            var propName = context.PropertyDescriptor.Name;
            var component = context.Instance;
            var comp = component as Report.Components.StiComponent;

            var dataBindingAllowed = StiAppBindingHelper.IsDataBindingAllowed(context.PropertyDescriptor);
            var dataBindingSpecified = dataBindingAllowed && StiAppBindingHelper.IsBindingSpecified(component, propName);
            var expressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(component, propName);

            // A binding opens the binding panel at once.
            if (dataBindingSpecified)
            {
                this.Editor.DropDownControl(new StiDataTreeViewBuilder(this.Editor, comp, propName, false, this).CreateDataBindingPanel());
                return value;
            }

            var currentExpression = GetCurrentExpression(expressionSpecified, propName, component, value);
            var listBox = new DoubleBufferedListBox(this);
            var index = -1;
            if (expressionSpecified)
            {
                listBox.Items.Add(new ListBoxItem(this.LocExpression, 1));
                listBox.Items.Add(new ListBoxItem(currentExpression, 2));
                listBox.Items.Add(new ListBoxItem(this.LocEditExpression, 3));
                listBox.Items.Add(new ListBoxItem(this.LocRemoveExpression, 4));
                index = 1;
            }
            else
            {
                listBox.Items.Add(new ListBoxItem(this.LocInsertExpression, 0));
                if (dataBindingAllowed)
                    listBox.Items.Add(new ListBoxItem(this.LocBindToData, 5));
            }

            listBox.Width = (this.CellSize + this.CellStep) * 6 + this.CellStep;
            listBox.Height = Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
            listBox.SelectedIndex = index;
            listBox.DoubleClick += this.ListBox_DoubleClick;
            listBox.Click += this.ListBox_DoubleClick;
            listBox.MeasureItem += this.ListBox_MeasureItem;
            listBox.MouseMove += this.ListBox_MouseMove;
            listBox.MouseLeave += this.ListBox_MouseLeave;

            this.Editor.DropDownControl(listBox);

            var selectedItem = listBox.SelectedItem as ListBoxItem;
            if (this.Cancel || selectedItem == null)
                return value;

            switch (selectedItem.Index)
            {
                case 0:
                case 3:
                    var report = this.GetReport(context);
                    var str = expressionSpecified ? currentExpression : string.Empty;
                    if (CallExpressionEditor(report, ref str))
                    {
                        StiAppExpressionHelper.SetExpression(component, propName, str);
                        Report.App.StiAppParser.ProcessExpressions(component, false);
                        report?.Designer?.Refresh();
                    }
                    break;

                case 4:
                    StiAppExpressionHelper.RemoveExpression(component, propName);
                    return this.DefaultValue(value);

                case 5:
                    this.Editor.DropDownControl(new StiDataTreeViewBuilder(this.Editor, comp, propName, false, this).CreateDataBindingPanel());
                    break;
            }

            return value;
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }
        #endregion

        #region Methods
        private static bool IsNumberType(Type type)
        {
            return (Nullable.GetUnderlyingType(type) ?? type).IsNumericType();
        }
        #endregion
    }
}
