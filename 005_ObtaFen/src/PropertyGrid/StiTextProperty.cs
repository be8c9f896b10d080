/*
 * Edits a text property of the selected objects in one of two modes chosen by showTextEditor. In
 * expression mode the property holds a StiExpression: the box is read-only, and a "..." button
 * opens the system text editor for the first object, cast to StiText. In plain mode the property
 * is a string, and typing is committed on Enter or on focus loss after an edit. The UI is built on
 * the first Loaded event, and every commit goes through SetNewValue, which writes to each object
 * and then refreshes the report.
 */
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiTextProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        private bool showTextEditor;

        private bool isChanged;
        #endregion

        #region Methods.override
        /// <summary>
        /// The value must be a string because of the cast. The box is updated first, and that
        /// update raises TextChanged, which sets isChanged. In expression mode the existing
        /// StiExpression's Value is replaced and the expression is assigned back; in plain mode the
        /// string is assigned directly. oldValue comes from the last object that had the property,
        /// and the report is refreshed before the change notification is raised.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var text = (string)value;
            textBox.Text = text;
            
            object oldValue = null;
            foreach (var obj in Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(PropertyName);
                if (property != null)
                {
                    if (showTextEditor)
                    {
                        var exp = (StiExpression)property.GetValue(obj, null);
                        oldValue = exp.Value;
                        exp.Value = text;
                        property.SetValue(obj, exp, null);
                    }
                    else
                    {
                        oldValue = property.GetValue(obj);
                        property.SetValue(obj, text, null);
                    }
                }
            }
            UpdateReport();
            InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the text shared by all objects, or an empty string when any value differs. In
        /// expression mode, objects whose value is not a StiExpression are skipped. In plain mode,
        /// a value that is not a string is added as null. With no collected values the result is
        /// empty; for example, "x","x" gives "x" and "x","y" gives "".
        /// </summary>
        private string CheckValue()
        {
            var values = new System.Collections.Generic.List<string>();
            
            if (showTextEditor)
            {
                foreach (var obj in Objs)
                {
                    var property = obj.GetType().GetProperty(PropertyName);
                    var exp = property.GetValue(obj, null) as StiExpression;

                    if (exp != null)
                    {
                        values.Add(exp.Value);
                    }
                }
            }
            else
            {
                foreach (var obj in Objs)
                {
                    var property = obj.GetType().GetProperty(PropertyName);
                    var stringValue = property.GetValue(obj, null) as string;
                    values.Add(stringValue);
                }
            }

            string defaultValue = values.Count > 0 ? values[0] : string.Empty;
            
            if (values.Count > 1)
            {
                for (int index = 1; index < values.Count; index++)
                {
                    string value = values[index];
                    if (!string.Equals(defaultValue, value))
                    {
                        defaultValue = string.Empty;
                        break;
                    }
                }
            }
            return defaultValue;
        }

        private void Initialize()
        {
            textBox = new StiTextBox
            {
                Icon = StiControlsWpfImages.Dictionary.Function().ToImage(),
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = showTextEditor,
                Text = CheckValue()
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var mainGrid = CreateGrid(null, 32);
            mainGrid.Children.Add(textBox);

            if (showTextEditor)
            {
                var button = new StiButton3
                {
                    Width = 20,
                    Height = 20,
                    Content = "..."
                };
                button.Click += OnDesignClick;
                textBox.AdditionalData = button;
            }
            else
            {
                // The key and focus handlers are attached only in plain mode.
                textBox.KeyDown += OnTextBoxKeyDown;
                textBox.TextChanged += OnTextBoxTextChanged;
                textBox.LostFocus += OnTextBoxLostFocus;
            }
        }

        private void OnDesignClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the first selected object is passed to the editor. OnEditorClosed just resets
            // focus and does not re-read the value into the box.
            StiModalDialogLauncher.RunSystemTextEditorWindow(Shell.designerControl, Shell.DesignerControl.Report, (StiText)Objs[0], Shell.designerControl.Parameters.GetRootWindow(), OnEditorClosed);
        }

        private void OnEditorClosed(object sender, EventArgs e)
        {
            DesignerResetFocus();
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                // Enter commits even when nothing was typed. The flag is cleared after
                // SetNewValue, because setting the box text inside it raises TextChanged again.
                SetNewValue(textBox.Text);
                isChanged = false;
            }
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            isChanged = true;
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Focus loss commits only after an edit, and the flag is cleared either way, including
            // the TextChanged raised by SetNewValue.
            if(isChanged)
                SetNewValue(textBox.Text);
            
            isChanged = false;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches before Initialize so that a repeated Loaded event does not build a second
            // text box.
            Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        public StiTextProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool showTextEditor)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // The mode is fixed at construction and read later by Initialize, CheckValue and
            // SetNewValue.
            this.showTextEditor = showTextEditor;

            Loaded += This_Loaded;
        }
    }
}
