/*
 * Edits a StiExcelSheetExpression property, named by the propertyName constructor argument, on the
 * selected objects. A read-only text box shows the value, and a "..." button opens a text editor
 * window on it. When the window closes with a positive result, SetNewValue writes the text into
 * each object's expression by reflection and refreshes the box through CheckValue.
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
    public class StiExcelSheetProperty : StiProperty
    {
        /// <summary>
        /// Set by CreateEditor; SetNewValue checks it for null before refreshing it.
        /// </summary>
        private PropertyGridTextBox valueEditor;

        #region Methods

        /// <summary>
        /// Show does not wait for the user, so the answer is read in the Closed handler.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var editorWindow = new StiSLTextEditorWindow(
                this.propertyGrid.DesignerControl.Report,
                this.CheckValue(),
                StiCodeEditorMode.EditorText);

            editorWindow.Closed += new EventHandler(textEditorWindow_Closed);
            editorWindow.Show();
        }

        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            StiSLTextEditorWindow textEditorWindow = sender as StiSLTextEditorWindow;

            if (textEditorWindow.DialogResult)
                SetNewValue(textEditorWindow.TextValue);
        }

        protected override void SetNewValue(object value)
        {
            string val = (string)value;

            for (int index = 0; index < this.objs.Length; index++)
            {
                var objType = this.objs[index].GetType();
                // Each object's property is found on its runtime type under the same name. Its
                // current expression object is edited, then assigned back so the setter runs.
                var objProperty = objType.GetProperty(this.propertyName);
                var objPropertyValue = (StiExcelSheetExpression)objProperty.GetValue(this.objs[index], null);
                objPropertyValue.Value = val;
                objProperty.SetValue(this.objs[index], objPropertyValue, null);
            }

            // After a write, the box shows the stored text for one object and an empty string for
            // several.
            if (valueEditor != null)
                valueEditor.Text = CheckValue();
        }

        private string CheckValue()
        {
            // Several selected objects give an empty string rather than one object's text.
            if (this.objs.Length > 1)
            {
                return string.Empty;
            }
            
            var objType = this.objs[0].GetType();
            var objProperty = objType.GetProperty(this.propertyName);
            var objPropertyValue = (StiExcelSheetExpression)objProperty.GetValue(this.objs[0], null);
            return objPropertyValue.Value;
        }

        private void CreateEditor(Grid rootGrid)
        {
            valueEditor = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                Text = CheckValue()
            };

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

            // The button sits in the same column as the text box, right-aligned with a 5-pixel
            // right margin. It is added after the box, so it is drawn on top.
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(btn_Click);

            rootGrid.Children.Add(valueEditor);
            rootGrid.Children.Add(btn);
        }

        private void Initialize()
        {
            // The localizeName passed to the constructor becomes the row label and is then
            // cleared.
            var grid = CreateGrid(this.localizeName);
            this.localizeName = null;

            CreateEditor(grid);
        }

        #endregion

        #region this
        public StiExcelSheetProperty(
            StiPropertyGrid propertyGrid,
            object[] objs,
            string localizeName,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid)
            : base(propertyGrid, objs, localizeName, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
        #endregion
    }
}
