/*
 * Edits a StiZipCodeExpression property, named by propertyName, on the selected objects. A
 * read-only text box shows the value, and a "..." button opens a text editor window on it. A
 * positive close calls SetNewValue, which writes the text into each object's expression by
 * reflection, puts that text in the box and calls UpdateReport.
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
    public class StiZipCodeProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox valueEditor;
        #endregion

        #region Methods

        /// <summary>
        /// The editor opens on CheckValue's text and is shown without waiting; its answer arrives
        /// through textEditorWindow_Closed.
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

            // Only a positive result reaches SetNewValue; any other close leaves the objects
            // untouched.
            if (textEditorWindow.DialogResult)
                SetNewValue(textEditorWindow.TextValue);
        }

        protected override void SetNewValue(object value)
        {
            string val = (string)value;

            for (int index = 0; index < this.objs.Length; index++)
            {
                var objType = this.objs[index].GetType();
                // The property is resolved by name on each object's runtime type, so differing
                // classes work if each has it.
                var objProperty = objType.GetProperty(this.propertyName);
                var objPropertyValue = (StiZipCodeExpression)objProperty.GetValue(this.objs[index], null);
                objPropertyValue.Value = val;
                // The expression object is changed and assigned back so each object's setter runs.
                objProperty.SetValue(this.objs[index], objPropertyValue, null);
            }
            // The box takes the written text directly, so, unlike the initial load, it shows the
            // text even when several objects are selected.
            this.valueEditor.Text = val;
            // Called once after all objects are written.
            UpdateReport();
        }

        private string CheckValue()
        {

            // For several objects the box starts empty rather than showing one object's text.
            if (this.objs.Length > 1)
            {
                return string.Empty;
            }

            var objType = this.objs[0].GetType();
            var objProperty = objType.GetProperty(this.propertyName);
            var objPropertyValue = (StiZipCodeExpression)objProperty.GetValue(this.objs[0], null);
            return objPropertyValue.Value;
        }

        private void CreateEditor(Grid rootGrid)
        {
            valueEditor = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0)
            };

            valueEditor.SetValue(Grid.ColumnProperty, 1);
            // Read-only: the text changes through the editor window, not by typing.
            valueEditor.IsReadOnly = true;
            valueEditor.Text = this.CheckValue();

            var btn = new PropertyGridButton()
            {
                Content = "...",
                Width = 18,
                Height = 13,
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalAlignment = HorizontalAlignment.Right
            };

            // Shares column 1 with the text box, right-aligned with a 5-pixel right margin, and is
            // added last so it is drawn over the box.
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(btn_Click);

            rootGrid.Children.Add(valueEditor);
            rootGrid.Children.Add(btn);
        }

        private void Initialize()
        {
            // The row label is the localizeName given to the constructor; the field is cleared
            // once the grid exists.
            var grid = CreateGrid(this.localizeName);
            this.localizeName = null;

            CreateEditor(grid);
        }

        #endregion

        #region this
        public StiZipCodeProperty(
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
