/*
 * Edits a char property of the selected objects in a text box that holds at most one character.
 * CheckValue loads the shown text once at construction; a space and a multi-selection both show as
 * empty. The Enter key and focus-loss handlers keep only the first character of the text and
 * commit it through SetNewValue. SetNewValue writes the char to every selected object and then
 * calls InvokeChangeValue. A read-only instance gets no handlers, so it never writes.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A design Char property object for the Stimulsoft Property Grid.
    /// </summary>
    public class StiCharProperty : StiProperty
    {
        #region Fields
        private bool isReadOnly;
        /// <summary>
        /// Text form of the last loaded or committed value: either empty or a single character.
        /// </summary>
        private string defaultValue;
        /// <summary>
        /// Set by every text change and cleared by Enter or focus loss, so focus loss writes only
        /// when the text was edited after the last commit.
        /// </summary>
        private bool isChanged;
        private PropertyGridTextBox textBox;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            // Empty text maps to a space, which matches CheckValue showing a space as empty.
            // Otherwise the first character is used.
            char val;
            if (string.IsNullOrEmpty(defaultValue))
            {
                val = ' ';
            }
            else
            {
                val = defaultValue.ToCharArray()[0];
            }

            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(this.propertyName);

                pi.SetValue(objs[index], val, null);
            }

            InvokeChangeValue();
        }
        #endregion

        #region CheckValue
        private void CheckValue()
        {
            // With several objects selected the box starts empty instead of showing one object's
            // value.
            if (this.objs.Length > 1)
            {
                this.defaultValue = string.Empty;
                return;
            }

            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);

            char val = (char)pi.GetValue(objs[0], null);
            // A space is shown as an empty box, and SetNewValue turns an empty box back into a
            // space.
            this.defaultValue = val == ' ' ? string.Empty : val.ToString();
        }
        #endregion

        #region Init
        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);
            CheckValue();

            textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            textBox.Text = defaultValue;

            if (this.isReadOnly)
            {
                textBox.IsReadOnly = true;
            }
            else
            {
                textBox.KeyDown += textBoxKeyDown;
                textBox.TextChanged += textBoxTextChanged;
                textBox.LostFocus += textBoxLostFocus;
            }
            rootGrid.Children.Add(this.textBox);
        }
        #endregion

        #region Handlers

        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            //event for enter button
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                isChanged = false;

                // Enter commits only when the text differs from the last committed value; "ab" is
                // cut to "a", shown and written. Clearing isChanged first keeps the focus loss
                // that follows from writing again.
                if (this.textBox.Text != this.defaultValue)
                {
                    this.defaultValue = this.textBox.Text.Length > 0 ?
                        this.textBox.Text.Substring(0, 1) : string.Empty;

                    this.textBox.Text = this.defaultValue;
                    SetNewValue(null);
                }
            }
        }

        private void textBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            isChanged = true;
        }
        
        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Only text edited since the last commit is written. It follows the same
            // first-character rule as Enter, and empty text becomes a space in SetNewValue.
            if (isChanged)
            {
                this.defaultValue = this.textBox.Text.Length > 0 ?
                    this.textBox.Text.Substring(0, 1) : string.Empty;

                this.textBox.Text = this.defaultValue;
                SetNewValue(null);
            }
            isChanged = false;
        }
        #endregion

        public StiCharProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage,
            bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // startEvent is a base-class field, set here before Initialize runs.
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;

            Initialize();
        }
    }
}
