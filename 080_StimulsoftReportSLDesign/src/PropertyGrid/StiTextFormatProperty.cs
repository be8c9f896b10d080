/*
 * Edits a text component's TextFormat. The read-only box shows the format's ServiceName for a
 * single selection and stays empty for several, and the button opens the format editor on the
 * first selected object cast to StiText. When the editor closes with an accepted result, the
 * caption is refreshed and the first object's format is copied to the rest of the selection.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Reflection;

    using Stimulsoft.Report.SL.PropertyGrid;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.TextFormats;

    public class StiTextFormatProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox;
        #endregion

        #region EventHandler
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            StiTextFormatEditorWindow editorWindow = new StiTextFormatEditorWindow((StiText)this.objs[0]);
            editorWindow.Closed += this.textEditorWindow_Closed;
            editorWindow.Show();
        }

        private void textEditorWindow_Closed(object sender, EventArgs e)
        {
            var form = (StiTextFormatEditorWindow)sender;
            if (form.DialogResult)
            {
                this.CheckValue();
                // CheckValue runs first so the caption shows the new format, and SetNewValue then
                // spreads that format to the other objects.
                this.SetNewValue(null);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ignores value and takes the first object as the source, so with one object nothing is
        /// written. Example: with three texts selected, objects 1 and 2 each receive the result of
        /// a separate Clone call on object 0's format, not a shared reference.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            if (this.objs.Length > 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                StiFormatService val = (StiFormatService)info.GetValue(this.objs[0], null);

                for (int index = 1; index < this.objs.Length; index++)
                {
                    Type t = this.objs[index].GetType();
                    PropertyInfo i = t.GetProperty(this.propertyName);
                    i.SetValue(this.objs[index], val.Clone(), null);
                }
            }
        }

        private void CheckValue()
        {
            if (this.objs.Length > 1)
            {
                // A multi-selection always shows an empty caption, even after an accepted edit.
                this.textBox.Text = string.Empty;
                return;
            }

            Type type = this.objs[0].GetType();
            PropertyInfo info = type.GetProperty(this.propertyName);
            this.textBox.Text = ((StiFormatService)info.GetValue(this.objs[0], null)).ServiceName;
        }

        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            this.textBox = new PropertyGridTextBox
            {
                Margin = new Thickness(3, 0, 2, 0),
                IsReadOnly = true
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.CheckValue();

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.btn_Click;

            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(button);
        }
        #endregion

        public StiTextFormatProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "TextFormat")
        {
            this.Initialize();
        }
    }
}
