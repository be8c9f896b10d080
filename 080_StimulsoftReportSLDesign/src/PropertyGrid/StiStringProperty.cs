using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A design String property object for the Stimulsoft Property Grid: a text box (with a button that opens the
    /// text editor when the row is a text editor's) whose text is written into the selected objects.
    /// </summary>
    public class StiStringProperty : StiProperty
    {
        #region Fields
        private bool isTextEditor;
        private bool canBeEmpty;
        private bool isReadOnly;
        private string defaultValue;
        private bool isChanged;
        private PropertyGridTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// Writes the box's text into every selected object; an empty text is refused (the value shown before comes
        /// back) when the property can't be empty.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            if (!canBeEmpty && textBox.Text.Length == 0)
            {
                textBox.Text = defaultValue;
                return;
            }

            defaultValue = textBox.Text;
            for (int index = 0; index < objs.Length; index++)
            {
                PropertyInfo pi = objs[index].GetType().GetProperty(this.propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }

            UpdateReport();
            InvokeChangeValue();
        }

        /// <summary>
        /// With several objects selected the box starts empty.
        /// </summary>
        private void CheckValue()
        {
            if (this.objs.Length > 1)
            {
                this.defaultValue = string.Empty;
                return;
            }

            PropertyInfo pi = objs[0].GetType().GetProperty(propertyName);
            this.defaultValue = pi.GetValue(objs[0], null) as string ?? string.Empty;
        }

        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);
            CheckValue();

            textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Margin = new Thickness(3, 0, 2, 0);
            textBox.Text = defaultValue;
            rootGrid.Children.Add(this.textBox);

            if (this.isReadOnly)
            {
                textBox.IsReadOnly = true;
                return;
            }

            textBox.KeyDown += textBoxKeyDown;
            textBox.TextChanged += textBoxTextChanged;
            textBox.LostFocus += textBoxLostFocus;

            if (this.isTextEditor)
            {
                var button = new PropertyGridButton();
                button.SetValue(Grid.ColumnProperty, 1);
                button.Click += buttonClick;
                rootGrid.Children.Add(button);
            }
        }
        #endregion

        #region Handlers
        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;

            // Enter writes the value; clearing isChanged keeps the following LostFocus from writing it again.
            e.Handled = true;
            isChanged = false;
            if (this.textBox.Text != this.defaultValue)
                SetNewValue(null);
        }

        private void textBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            isChanged = true;
        }

        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (isChanged)
                SetNewValue(null);
            isChanged = false;
        }

        private void buttonClick(object sender, RoutedEventArgs e)
        {
            var window = new StiSLTextEditorWindow(propertyGrid.DesignerControl.Report, propertyGrid.DesignerControl, textBox.Text, StiCodeEditorMode.EditorText);
            window.Closed += textEditorWindowClosed;
            window.Show();
        }

        private void textEditorWindowClosed(object sender, EventArgs e)
        {
            var window = (StiSLTextEditorWindow)sender;
            if (window.DialogResult)
            {
                textBox.Text = window.TextValue;
                isChanged = false;
                SetNewValue(null);
            }
            DesignerResetFocus();
        }
        #endregion

        public StiStringProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage,
            bool updateOnlyComponents, bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.isTextEditor = isTextEditor;
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;

            Initialize();
        }
    }
}
