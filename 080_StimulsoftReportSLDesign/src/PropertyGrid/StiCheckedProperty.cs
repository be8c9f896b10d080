/*
 * Edits the Checked expression of the selected report objects through a read-only text box and a
 * "..." button that opens a text editor window. The expression is read and written by reflection
 * on a property named Checked, so each selected object must expose one holding a
 * StiCheckedExpression. The constructor builds the row at once. When the editor window closes with
 * a positive result, the text is written to the objects and the box is reloaded from them.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiCheckedProperty : StiProperty
    {
        private PropertyGridTextBox valueTextBox;

        #region Methods

        /// <summary>
        /// Opens the editor on the current text, which is empty when several objects are selected.
        /// Show returns before the user finishes, so the result is taken in the Closed handler.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var editorWindow = new StiSLTextEditorWindow(
                this.propertyGrid.DesignerControl.Report,
                GetValue(),
                StiCodeEditorMode.EditorText);

            editorWindow.Closed += new EventHandler(textEditorWindow_Closed);
            editorWindow.Show();
        }

        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            StiSLTextEditorWindow textEditorWindow = sender as StiSLTextEditorWindow;

            // Nothing changes unless the window reports a positive result. The box is then
            // reloaded from the objects, not from the editor, so with several objects selected it
            // goes back to empty.
            if (textEditorWindow.DialogResult)
            {
                SetNewValue(textEditorWindow.TextValue);
                this.valueTextBox.Text = GetValue();
            }
        }

        protected override void SetNewValue(object value)        
        {
            // Every selected object is written, as in the other expression editors.
            foreach (var obj in this.objs)
            {
                // The property is looked up on each object's own runtime type, so objects of
                // different classes can share the edit if each has a Checked property of this
                // type.
                var objType = obj.GetType();
                var objProperty = objType.GetProperty("Checked");
                var objPropertyValue = (StiCheckedExpression)objProperty.GetValue(obj, null);
                objPropertyValue.Value = (string)value;
                // The changed expression is assigned back so that each object's property setter
                // runs.
                objProperty.SetValue(obj, objPropertyValue, null);
            }
        }

        private string GetValue()
        {
            // Only a single selection shows its text; zero or several objects give an empty
            // string.
            if (this.objs.Length == 1)
            {
                var objType = this.objs[0].GetType();
                var objProperty = objType.GetProperty("Checked");
                var objPropertyValue = (StiCheckedExpression)objProperty.GetValue(this.objs[0], null);
                return objPropertyValue.Value;
            }

            return string.Empty;
        }

        private void CreateEditor(Grid rootGrid)
        {
            var valueEditor = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                Text = GetValue()
            };
            this.valueTextBox = valueEditor;

            valueEditor.SetValue(Grid.ColumnProperty, 1);
            // Read-only, so typing cannot change the expression; edits go through the editor
            // window.
            valueEditor.IsReadOnly = true;

            var btn = new PropertyGridButton()
            {
                Content = "...",
                Width = 18,
                Height = 13,
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalAlignment = HorizontalAlignment.Right
            };

            // The button shares column 1 with the text box and is right-aligned over its end. It
            // is added after the box, so it is drawn on top.
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(btn_Click);


            rootGrid.Children.Add(valueEditor);
            rootGrid.Children.Add(btn);
        }

        private void Initialize()
        {
            // The label is localized from the PropertyMain group when the grid localizes,
            // otherwise it is the plain name Checked.
            var grid = CreateGrid(this.propertyGrid.IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", "Checked") : "Checked");
            this.localizeName = null;

            CreateEditor(grid);
        }

        #endregion

        #region this
        /// <summary>
        /// The base receives null for the label and property name and false for the three flags,
        /// since this row uses the fixed Checked property and builds its own label.
        /// </summary>
        public StiCheckedProperty(
            StiPropertyGrid propertyGrid,
            object[] objs)
            : base(propertyGrid, objs, null, null, false, false, false)
        {
            Initialize();
        }
        #endregion
    }
}
