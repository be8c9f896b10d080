/*
 * Edits a bool property through a drop-down offering True, False and commands to insert or edit an
 * expression or to bind the property to data. EditValue builds rows tagged with fixed identifiers,
 * opens the list, and reads the result after it closes. The click handler either commits the row
 * or sets openDataBindingEditor, in which case a data binding panel opens as a second drop-down.
 * Literal choices remove any expression and binding; expression edits are stored on the component
 * and the old value is returned. The compatibility provider limits bindable sources to bool types.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionBoolEditor : StiUITypeEditor, IStiBindingValueCompatibilityProvider
    {
        #region Fields
        /// <summary>
        /// Saved by EditValue for the data binding panel, which needs the component and property
        /// after the list closes.
        /// </summary>
        private string propName;
        private Report.Components.StiComponent component;
        /// <summary>
        /// Set by the click handler when a binding row is chosen, so EditValue opens the binding
        /// panel instead of applying a value.
        /// </summary>
        private bool openDataBindingEditor;

        /// <summary>
        /// Identifiers stored in each ListBoxItem, not row positions: rows are added conditionally,
        /// so drawing, clicking and the final switch all read item.Index.
        /// </summary>
        private const int IndexTrueValue = 0;
        private const int IndexFalseValue = 1;
        private const int IndexInsertExpression = 2;
        private const int IndexHeader = 3;
        private const int IndexCurrentExpression = 4;
        private const int IndexEditExpression = 5;
        private const int IndexBindData = 6;
        private const int IndexCurrentDataBinding = 7;
        private const int IndexEditDataBinding = 8;
        #endregion

		#region Loc
        /// <summary>
        /// Plain True and False text is used unless the property grid is localizable.
        /// </summary>
        private string LocTrue
        {
            get
            {
                if (StiPropertyGridOptions.Localizable)
                    return Loc.Get("PropertyEnum", "boolTrue");

                return "True";
            }
        }

        private string LocFalse
        {
            get
            {
                if (StiPropertyGridOptions.Localizable)
                    return Loc.Get("PropertyEnum", "boolFalse");

                return "False";
            }
        }
        #endregion

        #region Listbox Draw Item
        /// <summary>
        /// The text area is one pixel narrower, while the fill adds that pixel back to cover the
        /// full row. The header row uses header colors, and a separator above the insert and edit
        /// expression rows sets them apart from True and False.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var r = e.Bounds;
            r.Width--;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index] as ListBoxItem;
            string str = item?.ToString();            
            int index = item?.Index ?? -1;
            var brush = e.Graphics;
            var foreColor = this.GetItemForeground(e);
            var backColor = this.GetItemBackground(e);

            if (index == IndexHeader)
            {
                backColor = Drawing.StiUX.HeaderBackground;
                foreColor = Drawing.StiUX.HeaderForeground;
            }
			
			StiDrawing.FillRectangle(brush, backColor, r.X, r.Y, r.Width + 1, r.Height);

            if (index == IndexInsertExpression || index == IndexEditExpression)
            {
                if (listBox.Items.Count > 2)
                    StiDrawing.DrawLine(brush, StiUX.ItemSeparator, r.Left + StiScaleUI.I8, r.Top, r.Right - StiScaleUI.I8, r.Top);
            }

            if (str == null) return;

            using (var font = new Font("Arial", 8))
            {
                r.Inflate(-StiScaleUI.I4, 0);
                var flags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(brush, str, font, r, foreColor, flags);
            }
        }
        #endregion

        #region Listbox MeasureItem
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;
            e.ItemWidth = this.GetTotalWidth();
        }
        #endregion

        #region Listbox DoubleClickBase
        /// <summary>
        /// A binding row keeps Cancel true so no value is applied and raises openDataBindingEditor
        /// so EditValue opens the binding panel; any other row clears Cancel to commit.
        /// </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            var item = listBox.SelectedItem as ListBoxItem;

            if (item.Index == IndexBindData || item.Index == IndexEditDataBinding)
            {
                this.Cancel = true;
                this.openDataBindingEditor = true;
                this.Editor.CloseDropDown();
                return;
            }

            this.Cancel = false;
            this.Editor.CloseDropDown();
        }
        #endregion

        #region PaintValue
        /// <summary>
        /// A paint box appears only when the property carries an expression or a data binding, not
        /// for a plain bool.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return
                StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name) ||
                StiAppBindingHelper.IsBindingSpecified(context.Instance, context.PropertyDescriptor.Name);
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // When both exist, only the expression marker is drawn.
            if (StiAppExpressionHelper.IsExpressionSpecified(e.Context.Instance, e.Context.PropertyDescriptor.Name))
            {
                Report.Components.Design.StiExpressionEditor.PaintExpressionMarker(e);
                return;
            }

            if (StiAppBindingHelper.IsBindingSpecified(e.Context.Instance, e.Context.PropertyDescriptor.Name))
            {
                base.PaintDataBindingValue(e);
            }
        }
        #endregion

        #region EditValue
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            // Both flags are reset on every call because the editor instance keeps them between
            // edits.
            this.Cancel = true;
            this.openDataBindingEditor = false;
            this.Editor = this.GetEditor(provider);

            this.propName = context.PropertyDescriptor.Name;
            this.component = context.Instance as Report.Components.StiComponent;

            var component = context.Instance;

            var listBox = new DoubleBufferedListBox(this);
            var index = -1;

            bool dataBindingAllowed = StiAppBindingHelper.IsDataBindingAllowed(context.PropertyDescriptor);
            bool dataBindingSpecified = dataBindingAllowed && StiAppBindingHelper.IsBindingSpecified(component, this.propName);
            bool expressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(component, this.propName);

            // True or False is preselected only when no expression is set; the expression or
            // binding branch below overrides it.
            if (!expressionSpecified && value is bool)
            {
                bool val = (bool)value;
                if (val == true) index = IndexTrueValue;
                else index = IndexFalseValue;
            }

            listBox.Items.Add(new ListBoxItem(this.LocTrue, IndexTrueValue));
            listBox.Items.Add(new ListBoxItem(this.LocFalse, IndexFalseValue));

            var expressionText = StiAppExpressionHelper.GetExpressionValue(component, this.propName);
            var bindingText = StiAppBindingHelper.GetBindingValue(component, this.propName);
            // An expression takes priority over a binding. Either way the rows are True, False,
            // header, current text and edit, so Count - 2 = 5 - 2 = 3 selects the current text
            // row.
            if (expressionSpecified)
            {
                listBox.Items.Add(new ListBoxItem(this.LocExpression, IndexHeader));
                listBox.Items.Add(new ListBoxItem(expressionText, IndexCurrentExpression));
                listBox.Items.Add(new ListBoxItem(this.LocEditExpression, IndexEditExpression));
                index = listBox.Items.Count - 2;
            }
            else if (dataBindingSpecified)
            {
                listBox.Items.Add(new ListBoxItem(this.LocDataBinding, IndexHeader));
                listBox.Items.Add(new ListBoxItem(bindingText, IndexCurrentDataBinding));
                listBox.Items.Add(new ListBoxItem(this.LocEditDataBinding, IndexEditDataBinding));
                index = listBox.Items.Count - 2;
            }
            else
            {
                // With neither set, the rows are True, False, Insert Expression and, when binding
                // is allowed, Bind to Data, and only the bool preselection applies.
                listBox.Items.Add(new ListBoxItem(this.LocInsertExpression, IndexInsertExpression));

                if (dataBindingAllowed)
                {
                    listBox.Items.Add(new ListBoxItem(this.LocBindToData, IndexBindData));
                }
            }

            listBox.Width = this.GetTotalWidth();
            listBox.Height = this.GetTotalHeight(listBox);
            listBox.SelectedIndex = index;

            listBox.DoubleClick += this.ListBox_DoubleClick;
            listBox.Click += this.ListBox_DoubleClick;
            listBox.MeasureItem += this.ListBox_MeasureItem;
            listBox.MouseMove += this.ListBox_MouseMove;
            listBox.MouseLeave += this.ListBox_MouseLeave;

            this.Editor.DropDownControl(listBox);

            // The binding panel opens after the list has closed, and the unchanged value is
            // returned.
            if (this.openDataBindingEditor)
            {
                var editor = new StiDataTreeViewBuilder(this.Editor, this.component, this.propName, false, this);
                var panel = editor.CreateDataBindingPanel();

                this.Editor.DropDownControl(panel);

                return value;
            }

            if (this.Cancel) return value;

            var selectedItem = listBox.SelectedItem as ListBoxItem;

            // Switches on the item identifier, not on SelectedIndex, since positions differ
            // between layouts.
            switch (selectedItem.Index)
            {
                // Picking a literal drops any expression and binding so the plain value takes
                // effect.
                case IndexTrueValue:
                    StiAppExpressionHelper.RemoveExpression(component, this.propName);
                    StiAppBindingHelper.RemoveBinding(component, this.propName);
                    return true;

                case IndexFalseValue:
                    StiAppExpressionHelper.RemoveExpression(component, this.propName);
                    StiAppBindingHelper.RemoveBinding(component, this.propName);
                    return false;

                case IndexHeader:
                case IndexCurrentExpression:
                case IndexCurrentDataBinding:
                    return value;

                // The expression is stored on the component rather than returned; when the text
                // editor reports a confirmed edit, expressions are reparsed and the designer is
                // refreshed, and the old value is still returned.
                case IndexInsertExpression:
                case IndexEditExpression:
                    var report = this.GetReport(context);

                    string str = expressionText;
                    if (Report.Design.Editors.StiTextEditor.EditExpression(
                        report, ref str, Base.StiExpressionTip.AllValues, null, null))
                    {
                        StiAppExpressionHelper.SetExpression(component, this.propName, str);
                        Report.App.StiAppParser.ProcessExpressions(component, false);
                        report?.Designer?.Refresh();
                    }
                    break;

                case IndexEditDataBinding:
                    break;
            }

            return value;
        }
		
		/// <summary>
		/// Turns on filtering of bindable sources by IsBindingValueCompatible for this editor.
		/// </summary>
		bool IStiBindingValueCompatibilityProvider.IsBindingCompatibilityFilterEnabled()
        {
            return true;
        }

        /// <summary>
        /// Only data columns, and variables that are not categories, of type bool or bool? are
        /// accepted.
        /// </summary>
        bool IStiBindingValueCompatibilityProvider.IsBindingValueCompatible(object value)
        {
            if (value is Report.Dictionary.StiDataColumn dataColumn)
                return IsBoolType(dataColumn.Type);

            if (value is Report.Dictionary.StiVariable variableColumn)
                return !variableColumn.IsCategory && IsBoolType(variableColumn.Type);

            return false;
        }
		
        /// <summary>
        /// Unwraps Nullable&lt;T&gt;, so bool? counts as bool.
        /// </summary>
        private static bool IsBoolType(Type type)
        {
            var underType = Nullable.GetUnderlyingType(type);
            return (underType ?? type).IsBooleanType();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fixed width of six cells plus one step, e.g. CellSize 20 and CellStep 2 give 134; item
        /// text is not measured.
        /// </summary>
        private int GetTotalWidth()
        {
            int minWidth = (this.CellSize + this.CellStep) * 6 + this.CellStep;
            return minWidth;
        }

        /// <summary>
        /// At most 12 rows are visible before scrolling.
        /// </summary>
        private int GetTotalHeight(ListBox listBox)
        {
            return System.Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
        }
        #endregion
    }
}
