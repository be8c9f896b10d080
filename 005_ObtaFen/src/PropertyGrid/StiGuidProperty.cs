/*
 * Edits a Guid property as text. The box shows the current value's string form for a single
 * selected object and is empty for several. Typed text is committed on Enter, or when the box
 * unloads after an edit. A commit parses the text and writes the Guid to every selected object
 * through reflection. A read-only instance gets no handlers, so it never writes back.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;


namespace ObtaFen.PropertyGrid
{
	[DesignTimeVisible(false)]
    public sealed class StiGuidProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        private bool isReadOnly;
        private string defaultValue;
        private bool isChanged = false;
        #endregion

        #region Methods.override
        /// <summary>
        /// The argument is ignored: the value comes from defaultValue, which the key and unload
        /// handlers set to the typed text before calling. Text the Guid constructor rejects, such
        /// as "abc" or an empty string, is written as Guid.Empty.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            #region Normalize value
            var tempValue = Guid.Empty;
            try
            {
                tempValue = new Guid(this.defaultValue);
            }
            catch
            {
                tempValue = Guid.Empty;
            }
            #endregion

            #region Set value
            // Objects lacking the property are skipped; with several objects, oldValue ends up as
            // the last one's previous value.
            object oldValue = null;
            foreach (var obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(this.PropertyName);
                if (info != null)
                {
                    oldValue = info.GetValue(obj);
                    info.SetValue(obj, tempValue, null);
                }
            }
            #endregion

            InvokeValueChanged(oldValue, tempValue);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Guid.ToString gives the hyphenated 36-character form, so an unedited box matches
        /// defaultValue and Enter makes no write.
        /// </summary>
        private void CheckValue()
        {
            if (Objs.Length > 1) this.defaultValue = string.Empty;
            else
            {
                PropertyInfo info = Objs[0].GetType().GetProperty(this.PropertyName);
                this.defaultValue = ((Guid)info.GetValue(Objs[0], null)).ToString();
            }
        }

        private void Initialize()
        {
            var grid = CreateGrid();

            CheckValue();
            // Text is set in the initializer before TextChanged is subscribed, so the initial
            // value does not set isChanged.
            textBox = new StiTextBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = defaultValue
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
            if (isReadOnly)
                textBox.IsReadOnly = true;
            else
            {
                textBox.KeyDown += TextBox_KeyDown;
                textBox.TextChanged += TextBox_TextChanged;
                textBox.Unloaded += TextBox_Unloaded;
            }
            grid.Children.Add(this.textBox);
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                e.Handled = true;
                if (textBox.Text != this.defaultValue)
                {
                    this.defaultValue = textBox.Text;
                    SetNewValue(null);
                }
                // The flag is cleared even when the text equals defaultValue, so a later unload
                // does not commit again.
                this.isChanged = false;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.isChanged = true;
        }

        /// <summary>
        /// Commits edits left uncommitted when the control goes away, such as after typing without
        /// pressing Enter.
        /// </summary>
        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                if (textBox.Text != this.defaultValue)
                {
                    this.defaultValue = textBox.Text;
                    SetNewValue(null);
                }
                this.isChanged = false;
            }
        }
        #endregion

        public StiGuidProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, 
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.isReadOnly = isReadOnly;
            // Unlike the other editors here, this one builds its UI in the constructor instead of
            // waiting for Loaded.
            Initialize();
        }
    }
}
