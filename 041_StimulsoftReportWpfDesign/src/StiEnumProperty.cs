/*
 * Builds the drop-down editor for an enum-typed property of the selected objects, listing every
 * enum value under a localized caption and selecting the one the first object currently holds.
 * When the first object's property carries the expression enum converter, the list also gets an
 * Expression header, an item showing the stored expression (only if one is set) and an item that
 * opens the expression editor. Picking the edit item sends the expression through the text editor,
 * and picking an enum value writes it to every selected object. The items and the initial index
 * are set before SelectionChanged is subscribed, so filling the list never runs the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiEnumProperty : StiProperty
    {
        #region class
        /// <summary>
        /// Pairs a caption with its enum value; ToString returns the caption, which is what the
        /// combo box displays for the item.
        /// </summary>
        public class EnumProp
        {
            private string text;
            public object Value;

            public override string ToString()
            {
                return this.text;
            }

            public EnumProp(string text, object value)
            {
                this.text = text;
                this.Value = value;
            }
        }
        #endregion

        #region Properties
        public PropertyGridComboBoxV1 ComboBox { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Both item fields stay null unless the property uses the expression converter, so the
        /// handler's comparisons against them then never match a real item.
        /// </summary>
        private StiComboBoxItem editComboBoxItem;
        private string currentExpression = "";
        private StiComboBoxItem currentExpressionComboBoxItem;
        /// <summary>
        /// Captions in the same order as Enum.GetValues; the first two are quoted as sample values
        /// in the expression editor.
        /// </summary>
        private List<string> names = new List<string>();
        private string propName;
        private bool isExpressionEditor;
        #endregion

        private string LocExpression
        {
            get
            {
                return Base.Localization.Loc.GetMain("Expression");
            }
        }
        private string LocEditExpression
        {
            get
            {
                return Base.Localization.Loc.Get("Dashboard", "EditExpression");
            }
        }
        private string LocInsertExpression
        {
            get
            {
                return Base.Localization.Loc.Get("FormRichTextEditor", "Insert");
            }
        }

        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Re-selecting the item that shows the current expression does nothing, since that
            // expression is already stored.
            if (this.ComboBox.SelectedItem != this.currentExpressionComboBoxItem)
            {
                if (this.ComboBox.SelectedItem == this.editComboBoxItem)
                {
                    // The report is taken from the first object only when it is a component;
                    // otherwise the editor gets null.
                    var report = this.values[0] is Report.Components.StiComponent ? (this.values[0] as Report.Components.StiComponent).Report : null;
                    var expression = this.currentExpression;

                    // The hint quotes names[0] and names[1], so this path needs an enum with at
                    // least two values.
                    var res = StiWpfTextEditor.EditText(report, ref expression,
                        StiCodeEditorMode.EditorAppExpression, null, true, $"\"{this.names[0]}\", \"{this.names[1]}\", MyStringVariable, MyData.MyColumn");
                    if (res)
                    {
                        // An accepted edit is stored only on the first object; a cancelled edit
                        // leaves the expression untouched.
                        Base.StiAppExpressionHelper.SetExpression(this.values[0], this.propName, expression);
                    }
                    // The grid is refreshed whether or not the edit was accepted.
                    this.PropertyGrid?.RefreshPropertyGrid();
                }
                else
                {
                    // The stored expression is removed from the first object before the plain enum
                    // value is written.
                    Base.StiAppExpressionHelper.RemoveExpression(this.values[0], this.propName);

                    int ind = 0;

                    // The old value is read before the loop so the change notification can carry
                    // the first object's value before and after the write.
                    object oldValue = this.properties[0].GetValue(this.values[0]);
                    object newValue = ((EnumProp)this.ComboBox.SelectedItem).Value;

                    // Descriptors and objects are paired by position: properties[i] writes to
                    // values[i], and every object gets the same newValue.
                    foreach (System.ComponentModel.PropertyDescriptor property in this.properties)
                    {
                        property.SetValue(this.values[ind], newValue);
                        ind++;
                    }

                    this.PropertyGrid?.InvokePropertyChanged(this.properties[0].Name, oldValue, this.properties[0].GetValue(this.values[0]));

                    this.OnValueChanged();
                    this.PropertyGrid?.RefreshPropertyGrid();
                }
            }
        }

        public StiEnumProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            this.propName = properties[0].Name;
            this.ComboBox = new PropertyGridComboBoxV1();

            Array enumValues = Enum.GetValues(properties[0].PropertyType);
            int index = 0;
            // Only the first object's value decides which item starts selected.
            var currentEnum = properties[0].GetValue(values[0]);
            int ind = 0;

            foreach (var enumValue in enumValues)
            {
                Type enumType = enumValue.GetType();
                // The lookup key joins the enum type name and the value name, so value Bar of an
                // enum Foo is looked up as "FooBar" in the PropertyEnum section; a null result
                // falls back to the value's own name.
                string enumValueName = Base.Localization.StiLocalization.Get($"PropertyEnum", enumType.Name + enumValue, false);

                if (enumValueName == null)
                    enumValueName = enumValue.ToString();

                // If no enum value equals the current one, index stays 0 and the first value is
                // selected.
                if (enumValue.Equals(currentEnum))
                    index = ind;

                this.names.Add(enumValueName);
                this.ComboBox.Items.Add(new EnumProp(enumValueName, enumValue));

                ind++;
            }

            // The converter is found by reflection on the first object's runtime type and matched
            // by assembly-qualified name, not by converter instance.
            var propertyInfo = values[0].GetType().GetProperty(this.propName);
            var typeConverterAttribute = propertyInfo?.GetCustomAttributes(typeof(TypeConverterAttribute), true)
                .FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (typeConverterAttribute != null)
            {
                if (typeConverterAttribute.ConverterTypeName == typeof(Base.Localization.StiExpressionEnumConverter).AssemblyQualifiedName)
                    this.isExpressionEditor = true;
            }

            if (this.isExpressionEditor)
            {
                this.ComboBox.Items.Add(new StiCategoryComboBoxItem { Content = this.LocExpression });
                bool isExpressionSpecified = Base.StiAppExpressionHelper.IsExpressionSpecified(values[0], this.propName);
                this.currentExpression = Base.StiAppExpressionHelper.GetExpressionValue(values[0], this.propName);

                // A stored expression takes precedence: its item becomes the selection instead of
                // the enum value found above.
                if (isExpressionSpecified)
                {
                    this.currentExpressionComboBoxItem = new StiComboBoxItem { Content = this.currentExpression };
                    this.ComboBox.Items.Add(this.currentExpressionComboBoxItem);
                    index = this.ComboBox.Items.Count - 1;
                }

                // The caption reads Edit when an expression exists and Insert when none does.
                this.editComboBoxItem = new StiComboBoxItem { Content = isExpressionSpecified ? this.LocEditExpression : this.LocInsertExpression };
                this.ComboBox.Items.Add(this.editComboBoxItem);
            }

            this.ComboBox.SelectedIndex = index;

            this.ComboBox.SelectionChanged += this.ComboBox_SelectionChanged;
        }
    }
}
