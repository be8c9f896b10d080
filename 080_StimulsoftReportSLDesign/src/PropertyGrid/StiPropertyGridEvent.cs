/*
 * Shows one event row in the designer's property grid. A 100-pixel label column holds the
 * localized event name, and the second column holds a read-only text box and a button. The
 * constructor stores the grid, the selected objects and the event name, then builds the row. If
 * exactly one object is selected, the text box shows its script. Pressing the button opens a code
 * editor on that text. When the editor is accepted, the new script is written by reflection into
 * the event property named eventName on every selected object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiPropertyGridEvent : ContentControl
    {
        #region Fields
        private StiPropertyGrid propertyGrid;
        private object[] objs;
        private string eventName;
        private PropertyGridTextBox textBox;
        #endregion

        #region EventHandlers
        /// <summary>
        /// The editor opens modelessly with Show, so this handler returns at once. The result is
        /// applied later in textEditorWindow_Closed.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var textEditorWindow = new StiSLTextEditorWindow(
                this.propertyGrid.DesignerControl.Report, this.propertyGrid.DesignerControl,
                this.textBox.Text, StiCodeEditorMode.EditorCode);
            // The script is applied only when the window closes with an accepted result.
            textEditorWindow.Closed += this.textEditorWindow_Closed;
            textEditorWindow.Show();
        }

        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            var textEditorWindow = (StiSLTextEditorWindow)sender;
            // An accepted editor's text goes to every selected object, replacing any scripts that
            // differed.
            if (textEditorWindow.DialogResult) SetNewValue(textEditorWindow.TextValue);
            if (this.propertyGrid.designerControl != null) this.propertyGrid.DesignerControl.ResetFocus();
        }
        #endregion

        /// <summary>
        /// Each selected object must expose a public readable and writable property named eventName
        /// that holds a StiEvent. Otherwise GetProperty returns null and the loop throws. Script is
        /// changed on the fetched event, which is then assigned back through the property's setter.
        /// </summary>
        private void SetNewValue(object value)
        {
            var script = (string)value;
            this.textBox.Text = script;
            int index = -1;
            while (++index < objs.Length)
            {
                var type = objs[index].GetType();
                var prop = type.GetProperty(eventName);
                var evnt = (StiEvent)prop.GetValue(objs[index], null);
                evnt.Script = script;
                prop.SetValue(objs[index], evnt, null);
            }
        }

        /// <summary>
        /// Returns an empty string for a multi-selection, so differing scripts are not shown. A
        /// single selection shows its own script. An empty objs array would fail on objs[0], so at
        /// least one object is required.
        /// </summary>
        private string CheckValue()
        {
            if (this.objs.Length > 1) return string.Empty;

            var type = objs[0].GetType();
            var prop = type.GetProperty(this.eventName);
            var evnt = (StiEvent)prop.GetValue(objs[0], null);
            return evnt.Script;
        }

        /// <summary>
        /// Expects the grid from CreateGrid, and it relies on objs and eventName already being set
        /// because the text box text comes from CheckValue.
        /// </summary>
        private void CreateEditor(Grid rootGrid)
        {
            this.textBox = new PropertyGridTextBox
            {
                Margin = new Thickness(3, 0, 2, 0),
                Text = this.CheckValue(),
                IsReadOnly = true
            };

            // Column 1 is the second, star-sized column, while the label keeps the default column
            // 0.
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            rootGrid.Children.Add(this.textBox);

            var button = new PropertyGridButton();
            // The button is placed in the same cell as the text box, so both share column 1.
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.btn_Click;
            rootGrid.Children.Add(button);
        }

        /// <summary>
        /// Sets the control's own height and content before any editor is added. The label has no
        /// column set, so it falls into column 0.
        /// </summary>
        private Grid CreateGrid()
        {
            this.Height = 22;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var grid = new Grid { Margin = new Thickness(0, 1, 0, 1) };
            var column1 = new ColumnDefinition { Width = new GridLength(100, GridUnitType.Pixel) };
            var column2 = new ColumnDefinition();

            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(column2);

            var text = StiPropertyGridHelper.GetLocalizeEvent(eventName);
            var label = new TextBlock { Text = text };
            grid.Children.Add(label);
            this.Content = grid;

            return grid;
        }

        /// <summary>
        /// CreateGrid must run first, because CreateEditor adds its children to the grid that
        /// CreateGrid returns.
        /// </summary>
        private void Initialize()
        {
            var rootGrid = this.CreateGrid();
            this.CreateEditor(rootGrid);
        }

        /// <summary>
        /// The fields are assigned before Initialize, because the editor's initial text reads objs
        /// and eventName.
        /// </summary>
        public StiPropertyGridEvent(StiPropertyGrid propertyGrid, object[] objs, string eventName)
        {
            this.propertyGrid = propertyGrid;
            this.objs = objs;
            this.eventName = eventName;

            this.Initialize();
        }
    }
}
