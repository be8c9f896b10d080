/*
 * Edits an enum property of one or more objects through a combo box that is built only when the
 * control first loads. If the property's TypeConverterAttribute names StiExpressionEnumConverter,
 * the list holds every localized enum value, then an expression header, the current expression if
 * one is set, and an item to insert or edit an expression. Otherwise the box starts with just the
 * common value and is filled with all values on the first drop-down. Enum choices in both modes
 * commit through SetNewValue, which writes every object and refreshes the report.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.App;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using System.Reflection;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiEnumProperty : StiProperty
    {
        #region Properties
        private string LocExpression => Loc.GetMain("Expression");

        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");
        #endregion

        #region Methods
        /// <summary>
        /// Every object that has the property gets the value, and oldVal ends with the last one
        /// read. After the report update, a change to CalculationMode also refreshes the ribbon's
        /// code page state.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldVal = null;
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    oldVal = pi.GetValue(obj);
                    pi.SetValue(obj, value);
                }
            }

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, allowAnimation);
            InvokeValueChanged(oldVal, value);

            if (PropertyName == "CalculationMode")
                Shell.designerControl.RibbonMenu.UpdateCodePageState();
        }

        /// <summary>
        /// enumType comes from the runtime type of the first value. defaultValue stays set only
        /// when every object holds an equal value, so for Left, Left, Right it becomes null. Objs
        /// must be non-empty.
        /// </summary>
        private void GetDefaultValue(out object defaultValue, out Type enumType)
        {
            defaultValue = null;
            enumType = null;
            var vals = new List<object>();
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                var val = pi.GetValue(obj, null);
                vals.Add(val);

                if (enumType == null)
                    enumType = val.GetType();
            }
            defaultValue = vals[0];
            if (vals.Count > 1)
                for (int index = 1; index < vals.Count; index++)
                {
                    var val = vals[index];
                    if (!defaultValue.Equals(val))
                    {
                        defaultValue = null;
                        break;
                    }
                }
        }

        /// <summary>
        /// Pairs the localized display text, which the combo box shows through ToString, with the
        /// raw enum value written on selection.
        /// </summary>
        private class EnumProp
        {
            private string text;
            public object Value;

            public override string ToString()
            {
                return text;
            }

            public EnumProp(string text, object value)
            {
                this.text = text;
                this.Value = value;
            }
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            comboBox = new StiComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            var prop = Objs[0].GetType().GetProperty(PropertyName);
            var attribute = prop?.GetCustomAttributes(typeof(TypeConverterAttribute), true)
                .FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (attribute != null && attribute.ConverterTypeName == typeof(StiExpressionEnumConverter).AssemblyQualifiedName)
                isExpressionEditor = true;

            GetDefaultValue(out object values, out Type enumType);

            // index tracks the position of the matching enum value. With mixed values nothing
            // matches and it stays 0, unless a stored expression moves the selection to the
            // expression item.
            if (isExpressionEditor)
            {
                var vals = Enum.GetValues(enumType);
                int index = 0;
                int ind = 0;
                foreach (var val in vals)
                {
                    // The localization key joins the enum type name and the value name, and when
                    // no text exists the value's own name is shown.
                    var str = StiLocalization.Get("PropertyEnum", enumType.Name + val, false);
                    if (str == null)
                        str = val.ToString();

                    if (val.Equals(values))
                        index = ind;

                    names.Add(str);
                    comboBox.Items.Add(new EnumProp(str, val));
                    ind++;
                }

                comboBox.Items.Add(new StiCategoryComboBoxItem { Content = LocExpression });
                // Expression state is read from the first object only.
                bool isExpressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(Objs[0], PropertyName);
                currentExpression = StiAppExpressionHelper.GetExpressionValue(Objs[0], PropertyName);
                if (isExpressionSpecified)
                {
                    currentExpressionComboBoxItem = new StiComboBoxItem { Content = currentExpression };
                    comboBox.Items.Add(currentExpressionComboBoxItem);
                    index = comboBox.Items.Count - 1;
                }

                editComboBoxItem = new StiComboBoxItem { Content = isExpressionSpecified ? LocEditExpression : LocInsertExpression };
                comboBox.Items.Add(editComboBoxItem);
                comboBox.SelectedIndex = index;

                // Subscribed after SelectedIndex is set, so the initial selection does not write a
                // value.
                comboBox.SelectionChanged += ComboBox_SelectionChanged;
            }
            else
            {
                // Only the current value goes into the list at first, so with mixed values the box
                // starts empty.
                if (values != null)
                    StiEnumHelper.FillOnlyCurrentValue(comboBox, values, StiEnumHelper.GetPropertyGridComboBoxItem);

                comboBox.DropDownOpened += OnDropDownOpened;
                comboBox.SelectionChanged += OnSelectionChanged;
            }
            grid.Children.Add(comboBox);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting the item that shows the stored expression does nothing.
            if (comboBox.SelectedItem != currentExpressionComboBoxItem)
            {
                if (comboBox.SelectedItem == editComboBoxItem)
                {
                    // The editor's sample list quotes the first two enum names, so this path
                    // expects the enum to have at least two values.
                    var window = new StiTextEditorWindow(
                        Shell.designerControl,
                        Shell.designerControl.Report,
                        currentExpression,
                        StiCodeEditorMode.EditorAppExpression,
                        true,
                        new string[] { $"\"{names[0]}\"", $"\"{names[1]}\"", $"MyStringVariable", $"MyData.MyColumn" })
                    { Owner = Shell.designerControl.Parameters.GetRootWindow() };
                    window.ShowDialog();

					// Only a confirmed dialog stores the new text on the first object and
					// reprocesses its expressions. The grid is refreshed either way, and the
					// method returns without writing an enum value.
					if (window.ResDialogResult)
					{
	                    currentExpression = window.TextValue;
	                    StiAppExpressionHelper.SetExpression(Objs[0], PropertyName, currentExpression);
	                    StiAppParser.ProcessExpressions(Objs[0] as StiComponent);
					}
                    Shell.RefreshPropertyGrid();
                    return;
                }

                // Any other choice is taken as an enum item: the stored expression on the first
                // object is removed before the value is written to every object.
                StiAppExpressionHelper.RemoveExpression(Objs[0], PropertyName);
                SetNewValue(((EnumProp)comboBox.SelectedItem).Value);
                Shell.RefreshPropertyGrid();
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Lock is set while OnDropDownOpened refills the items, so selection changes caused by
            // the refill are not written back.
            if (Lock)
            {
                return;
            }

            SetNewValue(((StiComboBoxItem)comboBox.SelectedItem).Tag);

            // For a Crossing object, the check box property is removed and the grid is refreshed
            // after the value is set.
            if (objectId == StiPropertyObjectId.Crossing)
            {
                PropertyGridV2Helper.RemovePropery(StiComponentId.StiCheckBox);
                Shell.RefreshPropertyGrid();
            }
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribes first so the full list is built only on the first opening. The values
            // are read again so the list reflects the objects' state at that moment.
            comboBox.DropDownOpened -= OnDropDownOpened;
            GetDefaultValue(out object values, out Type enumType);

            Lock = true;
            StiEnumHelper.FillValues(comboBox, enumType, values, StiEnumHelper.GetPropertyGridComboBoxItem);
            Lock = false;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialize runs once, on the first Loaded event, and not in the constructor.
            Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Fields
        private StiPropertyObjectId objectId;
        private bool Lock;
        private bool allowAnimation;
        private bool isExpressionEditor;
        private StiComboBoxItem editComboBoxItem;
        private StiComboBoxItem currentExpressionComboBoxItem;
        private StiComboBox comboBox;
        /// <summary>
        /// Localized enum names in declaration order, kept for the sample expressions offered by
        /// the editor.
        /// </summary>
        private List<string> names = new List<string>();
        private string currentExpression = "";
        #endregion

        #region Ctor.
        public StiEnumProperty(
            Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid,
            object[] objs,
            StiPropertyObjectId objectId,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid,
            bool allowAnimation = false)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.objectId = objectId;
            this.allowAnimation = allowAnimation;
            Loaded += This_Loaded;
        }
        #endregion
    }
}
