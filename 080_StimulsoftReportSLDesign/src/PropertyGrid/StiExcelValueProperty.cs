/*
 * Edits a StiExcelValueExpression property, chosen by the propertyName constructor argument, on
 * every selected object. The value is shown in a read-only text box beside a "..." button that
 * opens a text editor window. A positive close hands the text to SetNewValue, which stores it by
 * reflection in each object's expression and reloads the box through CheckValue.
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
    public class StiExcelValueProperty : StiProperty
    {
        /// <summary>
        /// Stays null until CreateEditor runs, which is why SetNewValue guards it.
        /// </summary>
        private PropertyGridTextBox valueEditor;

        #region Methods

        /// <summary>
        /// The editor starts from CheckValue's text and is shown without blocking; the result is
        /// handled when it closes.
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
                // The named property is resolved separately on each object's runtime type. Its
                // expression is changed and then set back, so the property setter is invoked.
                var objProperty = objType.GetProperty(this.propertyName);
                var objPropertyValue = (StiExcelValueExpression)objProperty.GetValue(this.objs[index], null);
                objPropertyValue.Value = val;
                objProperty.SetValue(this.objs[index], objPropertyValue, null);
            }

            // The refreshed box reads back one object's stored text, or an empty string when
            // several are selected.
            if (valueEditor != null)
                valueEditor.Text = CheckValue();
        }

        private string CheckValue()
        {
            // With more than one object selected, no single value is shown, so the result is
            // empty.
            if (this.objs.Length > 1)
            {
                return string.Empty;
            }

            var objType = this.objs[0].GetType();
            var objProperty = objType.GetProperty(this.propertyName);
            var objPropertyValue = (StiExcelValueExpression)objProperty.GetValue(this.objs[0], null);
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
            // Read-only: the value changes through the editor window, not by typing.
            valueEditor.IsReadOnly = true;

            var btn = new PropertyGridButton()
            {
                Content = "...",
                Width = 18,
                Height = 13,
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalAlignment = HorizontalAlignment.Right
            };

            // Placed in column 1 with the text box, right-aligned, and added second so it renders
            // above the box's right end.
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(btn_Click);

            rootGrid.Children.Add(valueEditor);
            rootGrid.Children.Add(btn);
        }

        private void Initialize()
        {
            // The supplied localizeName labels the row and is cleared once the grid exists.
            var grid = CreateGrid(this.localizeName);
            this.localizeName = null;

            CreateEditor(grid);
        }

        #endregion

        #region this
        public StiExcelValueProperty(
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
