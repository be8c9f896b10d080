/*
 * Edits a bool property shared by one or more selected objects in a WPF property grid. The editor
 * is a check box, or a combo box when the property's type converter is StiExpressionBoolConverter.
 * In the combo box the user can pick true or false, or attach an expression edited in a
 * StiTextEditorWindow. Values are read and written by reflection on every selected object, but
 * expressions live only on the first one. Picking true or false removes any stored expression
 * before the new value is written.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using Stimulsoft.Report.App;
using ObtaFen.Editors;
using Stimulsoft.Report.Components;

using DesignerLoc = Stimulsoft.Base.Localization.StiLocalization;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiBoolProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Localized captions for the combo box's expression entries, looked up again on every
        /// read.
        /// </summary>
        private string LocExpression =>  Stimulsoft.Base.Localization.Loc.GetMain("Expression");

        private string LocEditExpression => Stimulsoft.Base.Localization.Loc.Get("Dashboard", "EditExpression");

        private string LocInsertExpression => Stimulsoft.Base.Localization.Loc.Get("FormRichTextEditor", "Insert");
        #endregion

        #region Methods.override
        protected override void SetNewValue(object value)
        {
            // Ends up holding the value read from the last object that has the property, so a
            // mixed selection reports only that one as the old value.
            object oldValue = null;

            foreach (object obj in Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, value, null);
                }
            }

            // The report is refreshed with the constructor's flags before listeners are told of
            // the change.
            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid);
            InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the value shared by all selected objects, or null when any differs, which the
        /// check box shows as indeterminate. For example, true,true gives true and true,false gives
        /// null. Reading values[0] means at least one object is required.
        /// </summary>
        private bool? CheckValue()
        {
            var values = new List<bool>();

            foreach (object obj in Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(PropertyName);
                // Unlike SetNewValue, there is no null check here, so every object must expose a
                // bool property with this name.
                bool value = (bool)property.GetValue(obj, null);
                values.Add(value);
            }

            bool? result;
            result = values[0];
            if (values.Count > 1)
            {
                for (int index = 1; index < values.Count; index++)
                {
                    bool value = values[index];
                    if (!result.Equals(value))
                    {
                        result = null;
                        break;
                    }
                }
            }

            return result;
        }

        private void Initialize()
        {
            PropertyInfo p = Objs[0].GetType().GetProperty(PropertyName);
            // The converter is looked up on the first object's type only. The combo box is used
            // only when the converter's name equals StiExpressionBoolConverter's
            // assembly-qualified name.
            var typeConverterAtribute = p?.GetCustomAttributes(typeof(TypeConverterAttribute), true).FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (typeConverterAtribute != null &&
                typeConverterAtribute.ConverterTypeName == typeof(Stimulsoft.Base.Localization.StiExpressionBoolConverter).AssemblyQualifiedName)
            {
                this.isExpressionEditor = true;
            }

            bool? value = this.CheckValue();
            Grid grid = this.CreateGrid();

            if (this.isExpressionEditor)
            {
                var comboBox = new StiComboBox();
                comboBox.SetValue(Grid.ColumnProperty, 1);
                comboBox.Items.Add(DesignerLoc.Get("PropertyEnum", "boolTrue"));
                comboBox.Items.Add(DesignerLoc.Get("PropertyEnum", "boolFalse"));
                // Item order fixes what each index means: 0 is true, 1 is false and 2 is the
                // category header. After them come the optional current-expression item and then
                // the edit item.
                comboBox.Items.Add(new StiCategoryComboBoxItem { Content = this.LocExpression });

                this.currentExpression = StiAppExpressionHelper.GetExpressionValue(this.Objs[0], this.PropertyName);

                if (!string.IsNullOrEmpty(this.currentExpression))
                {
                    this.currentExpressionComboBoxItem = new StiComboBoxItem { Content = this.currentExpression };
                    comboBox.Items.Add(this.currentExpressionComboBoxItem);
                    // The expression item is still last here because the edit item is added later.
                    // A stored expression wins over the bool value, and mixed values with no
                    // expression leave nothing selected.
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
                else if (value != null)
                    comboBox.SelectedIndex = value.GetValueOrDefault() ? 0 : 1;

                // The caption reads as insert when no expression exists yet, and as edit
                // otherwise.
                this.editComboBoxItem = new StiComboBoxItem { Content = string.IsNullOrEmpty(this.currentExpression) ? this.LocInsertExpression : this.LocEditExpression };
                comboBox.Items.Add(this.editComboBoxItem);

                comboBox.SelectionChanged += this.ComboBox_SelectionChanged;

                grid.Children.Add(comboBox);
            }
            else
            {
                var checkBox = new StiCheckBox { IsChecked = value };
                checkBox.SetValue(Grid.ColumnProperty, 1);
                checkBox.Checked += this.CheckBox_CheckedChanged;
                checkBox.Unchecked += this.CheckBox_CheckedChanged;

                grid.Children.Add(checkBox);
            }
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // A null IsChecked is written as false.
            SetNewValue(((StiCheckBox)sender).IsChecked.GetValueOrDefault());

            if (this.objectId == StiPropertyObjectId.UserDefinedPropertyId)
            {
                PropertyGridV2Helper.RemovePropery(StiComponentId.StiDashboard);
                this.Shell.RefreshPropertyGrid();
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (StiComboBox)sender;
            // Items are compared by reference, so selecting the current-expression item again does
            // nothing.
            if (comboBox.SelectedItem != this.currentExpressionComboBoxItem)
            {
                if (comboBox.SelectedItem == this.editComboBoxItem)
                {
                    var wnd = new StiTextEditorWindow(
                        this.Shell.designerControl,
                        this.Shell.designerControl.Report,
                        this.currentExpression,
                        StiCodeEditorMode.EditorAppExpression,
                        true,
                        new[] { "True", "false", "MyVariable", "MyData.MyColumn > 15", "MyVariable == 5" })
                    { Owner = this.Shell.designerControl.Parameters.GetRootWindow() };

                    wnd.ShowDialog();
                    // Only a confirmed dialog stores the expression, on the first object, and then
                    // reprocesses that object's expressions when it is a StiComponent. The grid is
                    // refreshed either way.
                    if (wnd.ResDialogResult)
                    {
                        this.currentExpression = wnd.TextValue;
                        StiAppExpressionHelper.SetExpression(this.Objs[0], this.PropertyName, this.currentExpression);
                        StiAppParser.ProcessExpressions(this.Objs[0] as StiComponent);
                    }

                    this.Shell.RefreshPropertyGrid();
                }
                else
                {
                    StiAppExpressionHelper.RemoveExpression(this.Objs[0], this.PropertyName);
                    // Only index 0 means true. Any other item reaching this branch, including the
                    // header at index 2, writes false once the expression has been removed.
                    bool value = comboBox.SelectedIndex == 0;
                    this.SetNewValue(value);
                }
            }            
        }
        #endregion

        #region Fields
        private string currentExpression = "";
        private StiComboBoxItem editComboBoxItem;
        private StiComboBoxItem currentExpressionComboBoxItem;
        private bool isExpressionEditor;
        private StiPropertyObjectId objectId;
        #endregion

        /// <summary>
        /// Initialize runs straight from the constructor, so the editor is built when the property
        /// object is created.
        /// </summary>
        public StiBoolProperty(IStiPropertyGrid propertyGrid, object[] objs, StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, 
            bool updatePropertyGrid, bool startEvent) : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.objectId = objectId;
            this.Initialize();
        }
    }
}
