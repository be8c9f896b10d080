/*
 * Edits an enum property on one or more selected objects through a combo box. The box lists every
 * member of the property's enum type by localized name, then the current app expression when one
 * is specified, then an item that opens an expression editor. Picking a member removes the
 * expression from every object, writes the value by reflection and refreshes the grid. Picking the
 * edit item opens a modal editor, and its accepted text is stored on the first object.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiExpressionEnumPropertyControl : UserControl
    {
        #region Localization

        private string LocExpression => Loc.GetMain("Expression");

        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");

        #endregion

        #region Fields

        /// <summary>
        /// Localized member names in enum order. The first two seed the editor's sample expressions
        /// as quoted strings.
        /// </summary>
        private List<string> names = new List<string>();
        private string currentExpression = "";

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        /// <summary>
        /// Value shared by all objects, or null when they differ. It is passed as the old value in
        /// change notifications.
        /// </summary>
        private object oldValue;

        private StiComboBoxItem editComboBoxItem;
        private StiComboBoxItem currentExpressionComboBoxItem;

        #endregion

        /// <summary>
        /// Pairs a display text with its enum value. ToString returns the text, which is what the
        /// combo box shows.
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

        #region Methods

        /// <summary>
        /// Compares each object's value with the first through Equals, so boxed enum values compare
        /// by value. Returns null on the first mismatch.
        /// </summary>
        private object GetActualValue()
        {
            object actualValue = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    object value2 = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (!actualValue.Equals(value2)) return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue(object newValue)
        {
            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);

            this.propertyState.Shell.UpdateReport(propertyState);
            this.propertyState.Shell.OnGlobalChangeValue(property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
        }

        #endregion

        #region Handlers

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The expression item and the edit item are matched by reference. Reselecting the
            // expression item changes nothing.
            if (comboBox.SelectedItem != this.currentExpressionComboBoxItem)
            {
                if (comboBox.SelectedItem == this.editComboBoxItem)
                {
                    var editor = new StiTextEditorWindow(propertyState.Shell.designerControl, propertyState.Shell.designerControl.Report, this.currentExpression,
                        StiCodeEditorMode.EditorAppExpression, true, new string[] { $"\"{names[0]}\"", $"\"{names[1]}\"", "MyStringVariable", "MyData.MyColumn" })
                    {
                        Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
                    };
                    editor.ShowDialog();

                    if (editor.ResDialogResult)
                    {
                        this.currentExpression = editor.TextValue;
                        StiAppExpressionHelper.SetExpression(objs[0], property.Name, currentExpression);
                        StiAppParser.ProcessExpressions(objs[0] as StiComponent);
                    }

                    this.propertyState.Shell.RefreshPropertyGrid();
                }
                else
                {
                    // Each object loses its expression before the literal value is written.
                    foreach (object obj in objs)
                        StiAppExpressionHelper.RemoveExpression(obj, property.Name);
                    // Here the selected item is an EnumProp, and its Value is the boxed enum
                    // member written to all objects.
                    ApplyNewValue(((EnumProp)((StiComboBox)sender).SelectedItem).Value);

                    this.propertyState.Shell.RefreshPropertyGrid();
                }
            }
        }

        #endregion

        #region Constructor

        public StiExpressionEnumPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            var oldValue = GetActualValue();
            this.oldValue = oldValue;
            
            var enumValues = Enum.GetValues(property.Type);

            // Defaults to the first member, which stays selected when the objects disagree,
            // because Equals against null never matches.
            int selectedIndex = 0;
            int counter = 0;
            foreach (object value in enumValues)
            {
                // Looks up a key made of the enum type name followed by the member, so type Foo
                // and member Bar give FooBar. Falls back to the member's own name when no
                // translation is found.
                var enumLocName = StiLocalization.Get("PropertyEnum", property.Type.Name + value, false) ?? value.ToString();

                if (value.Equals(oldValue))
                    selectedIndex = counter;

                this.names.Add(enumLocName);
                this.comboBox.Items.Add(new EnumProp(enumLocName, value));
                counter++;
            }

            this.comboBox.Items.Add(new StiComboBoxSeparatorItem { Padding = new Thickness(1) });
            // Uses IsExpressionSpecified to decide whether an expression exists, rather than
            // testing the text for emptiness.
            bool exIsSpecified = StiAppExpressionHelper.IsExpressionSpecified(objs[0], property.Name);
            this.currentExpression = StiAppExpressionHelper.GetExpressionValue(objs[0], property.Name);
            if (exIsSpecified)
            {
                this.currentExpressionComboBoxItem = new StiComboBoxItem { Content = this.currentExpression };
                this.comboBox.Items.Add(this.currentExpressionComboBoxItem);
                // When there is an expression, its item sits just before the edit item and
                // overrides the member selection.
                selectedIndex = this.comboBox.Items.Count - 1;
            }

            this.editComboBoxItem = new StiComboBoxItem { Content = exIsSpecified ? LocEditExpression : LocInsertExpression };
            this.comboBox.Items.Add(editComboBoxItem);
            // The selection is set before subscribing, so the initial choice is not written back
            // as a change.
            this.comboBox.SelectedIndex = selectedIndex;

            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
