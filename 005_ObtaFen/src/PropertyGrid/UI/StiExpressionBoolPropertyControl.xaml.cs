/*
 * Edits a boolean property on one or more selected objects through a combo box that offers True,
 * False, the current app expression when one exists, and an item that opens an expression editor.
 * The constructor reads the property from every object by reflection to choose the starting item,
 * and only then wires the selection handler. Picking True or False removes any expression and
 * writes the value to all objects. Picking the edit item opens a modal editor and stores the
 * accepted text on the first object.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiExpressionBoolPropertyControl : UserControl
    {
        #region Localization

        private string LocExpression => Loc.GetMain("Expression");

        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");

        #endregion

        #region Fields

        /// <summary>
        /// Expression text for the property on the first object. When it is empty, no expression is
        /// set and the edit item reads as Insert.
        /// </summary>
        private string currentExpression = "";

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        /// <summary>
        /// These items are compared by reference in the selection handler. The expression item
        /// stays null when there is no expression.
        /// </summary>
        private StiComboBoxItem editComboBoxItem;
        private StiComboBoxItem currentExpressionComboBoxItem;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the property on every object by reflection and returns the value they share, or
        /// null when any two differ. For example, true and false across two components gives null,
        /// so no item is preselected. It assumes at least one object and a bool property, since the
        /// value is unboxed directly.
        /// </summary>
        private bool? GetActualValue()
        {
            bool actualValue = (bool)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    bool value2 = (bool)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (actualValue != value2) return null;
                }
            }
            return actualValue;
        }

        /// <summary>
        /// Writes the value to every selected object, then has the shell update the report and
        /// raise the global change notification for the property name.
        /// </summary>
        private void ApplyNewValue(bool newValue)
        {
            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);

            this.propertyState.Shell.UpdateReport(propertyState);
            this.propertyState.Shell.OnGlobalChangeValue(property.Name, !newValue, newValue, null);
        }

        #endregion

        #region Handlers
        
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (StiComboBox)sender;

            // Reselecting the item that shows the current expression does nothing, so the stored
            // expression is left in place.
            if (comboBox.SelectedItem != this.currentExpressionComboBoxItem)
            {
                if (comboBox.SelectedItem == this.editComboBoxItem)
                {
                    var editor = new StiTextEditorWindow(propertyState.Shell.designerControl, propertyState.Shell.designerControl.Report, this.currentExpression,
                        StiCodeEditorMode.EditorAppExpression, true, new string[] { "True", "false", "MyVariable", "MyData.MyColumn > 15", "MyVariable == 5" })
                    {
                        Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
                    };
                    editor.ShowDialog();

                    // The expression is stored and processed only when the dialog is accepted. The
                    // grid refresh below runs either way.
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
                    // Choosing a literal value first removes the expression from every object, so
                    // the expression no longer drives the property.
                    StiAppExpressionHelper.RemoveExpression(objs, property.Name);

                    // Item 0 is True and item 1 is False, so only the first index yields true.
                    bool value = comboBox.SelectedIndex == 0;
                    ApplyNewValue(value);
                }
            }
        }

        #endregion

        #region Constructor

        public StiExpressionBoolPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // Read before the items are built, so the plain value can preselect True or False when
            // there is no expression.
            var oldValue = GetActualValue();
            
            this.comboBox.Items.Add(StiLocalization.Get("PropertyEnum", "boolTrue"));
            this.comboBox.Items.Add(StiLocalization.Get("PropertyEnum", "boolFalse"));
            // The list runs True, False, a separator, the expression item when one exists, and the
            // edit item last.
            this.comboBox.Items.Add(new StiComboBoxSeparatorItem { Padding = new Thickness(2, 1, 2, 1) });
            currentExpression = StiAppExpressionHelper.GetExpressionValue(this.objs[0], property.Name);
            // An existing expression takes precedence over the plain value: it is added after the
            // separator and selected.
            if (!string.IsNullOrEmpty(currentExpression))
            {
                this.currentExpressionComboBoxItem = new StiComboBoxItem { Content = currentExpression };
                this.comboBox.Items.Add(this.currentExpressionComboBoxItem);
                this.comboBox.SelectedIndex = this.comboBox.Items.Count - 1;
            }
            else if (oldValue != null)
                this.comboBox.SelectedIndex = oldValue.Value ? 0 : 1;

            this.editComboBoxItem = new StiComboBoxItem { Content = string.IsNullOrEmpty(currentExpression) ? LocInsertExpression : LocEditExpression };
            this.comboBox.Items.Add(editComboBoxItem);
            // Subscribed only after the starting selection is set, so building the list neither
            // writes a value nor opens the editor.
            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
