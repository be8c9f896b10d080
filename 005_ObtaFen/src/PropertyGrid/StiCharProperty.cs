/*
 * Edits a char property across one or more selected objects through a one-line text box in the
 * property grid. The box starts with the character the objects share, and stays empty when their
 * characters differ or the shared one is a space. An edit is kept to its first character and
 * written to every object when Enter is pressed, when focus is lost or when the box unloads. The
 * editor is built on the first Loaded event rather than in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiCharProperty : StiProperty
    {
        #region Fields
        private bool isReadOnly;
        /// <summary>
        /// Either empty or a single character. It is the text the box shows and also the source of
        /// the char that SetNewValue writes.
        /// </summary>
        private string defaultValue;
        private StiTextBox textBox;
        /// <summary>
        /// Set by every text change and cleared once a pending edit is committed.
        /// </summary>
        private bool isChanged;
        #endregion

        #region Methods.override
        protected override void SetNewValue(object value)
        {
            // The char written comes from defaultValue, not from the argument: empty gives a
            // space, otherwise its first character. The argument is only forwarded to
            // InvokeValueChanged, and every caller here passes null.
            char newValue = string.IsNullOrEmpty(this.defaultValue) ? ' ' : this.defaultValue.ToCharArray()[0];
            object oldValue = null;
            foreach (object obj in this.Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(this.PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, newValue, null);
                }
            }

            this.InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// For example, 'a','a' gives "a", while 'a','b' gives an empty box, so committing it
        /// unchanged would write a space to all objects.
        /// </summary>
        private void CheckValue()
        {
            var values = new List<char>();

            foreach (object obj in this.Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(this.PropertyName);
                char c = (char)property.GetValue(obj, null);
                values.Add(c);
            }

            bool flag = true;
            char first = values[0];
            if (values.Count > 1)
            {
                for (int index = 1; index < values.Count; index++)
                {
                    char c = values[index];
                    if (!first.Equals(c))
                    {
                        this.defaultValue = string.Empty;
                        flag = false;
                        break;
                    }
                }
            }

            // A shared space is shown as an empty box, matching the space SetNewValue writes for
            // empty text.
            if (flag)
                this.defaultValue = first == ' ' ? string.Empty : first.ToString();
        }

        private void Initialize()
        {
            Grid grid = this.CreateGrid();

            this.CheckValue();

            this.textBox = new StiTextBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = this.defaultValue
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            // A read-only box gets no handlers, so nothing it shows is ever written back.
            if (this.isReadOnly)
            {
                this.textBox.IsReadOnly = true;
            }
            else
            {
                this.textBox.KeyDown += this.TextBox_KeyDown;
                this.textBox.TextChanged += this.TextBox_TextChanged;
                this.textBox.LostFocus += this.TextBox_LostFocus;
                this.textBox.Unloaded += this.TextBox_Unloaded;
            }

            grid.Children.Add(this.textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.isChanged = false;
                if (this.textBox.Text != this.defaultValue)
                {
                    // Typing "xyz" and pressing Enter shows and writes 'x'. Text equal to the
                    // current value writes nothing.
                    this.defaultValue = this.textBox.Text.Length > 0 ? this.textBox.Text.Substring(0, 1) : string.Empty;
                    this.textBox.Text = this.defaultValue;
                    this.SetNewValue(null);
                }
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.isChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isChanged)
            {
                this.defaultValue = this.textBox.Text.Length > 0 ? this.textBox.Text.Substring(0, 1) : string.Empty;
                this.textBox.Text = this.defaultValue;
                this.SetNewValue(null);
                // The flag is cleared only after the text is reassigned, so the TextChanged raised
                // by that assignment cannot leave it set.
                this.isChanged = false;
            }
        }

        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Commits an edit that is still pending when the box is removed without losing focus
            // first.
            if (this.isChanged)
            {
                this.defaultValue = this.textBox.Text.Length > 0 ? this.textBox.Text.Substring(0, 1) : string.Empty;
                this.textBox.Text = this.defaultValue;
                this.SetNewValue(null);
                this.isChanged = false;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means the editor is built only once, even if Loaded fires again.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        public StiCharProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, 
            bool updatePropertyGrid, bool startEvent, bool isReadOnly) : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.isReadOnly = isReadOnly;
            this.Loaded += this.This_Loaded;
        }
    }
}
