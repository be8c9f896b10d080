/*
 * Edits a string property shared by one or more selected objects through a text box. The
 * constructor only stores flags and defers building to the first Loaded event. Initialize then
 * computes the shared value, decides whether the box is read-only, and wires its events. Edits are
 * marked by isChanged and committed by Apply on Enter, focus loss or unload. Apply rejects empty
 * text unless empty values are allowed, and otherwise writes defaultValue to every object through
 * SetNewValue. An optional "..." button opens a text editor window whose accepted result goes
 * through the same SetNewValue path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Editors;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Helpers;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiStringProperty : StiProperty
    {
        #region Fields
        private readonly bool isTextEditor;
        private readonly bool canBeEmpty;
        private readonly bool isReadOnly;
        /// <summary>
        /// Holds the last accepted text. SetNewValue writes this field rather than its argument, so
        /// it must be updated before that call.
        /// </summary>
        private string defaultValue;
        private StiTextBox textBox;
        private bool updatePagesName;
        /// <summary>
        /// Set by every TextChanged, including programmatic assignments to textBox.Text, and
        /// cleared after each commit.
        /// </summary>
        private bool isChanged;
        #endregion

        #region Methods
        private void Apply()
        {
            // When empty values are not allowed and the box is empty, an error is shown and the
            // box is restored to the last accepted value; nothing is written to the objects.
            if (!canBeEmpty && textBox.Text.Length == 0)
            {
                PropertyGridV2Helper.ShowError(Shell);

                textBox.Text = defaultValue;
            }
            else
            {
                defaultValue = textBox.Text;
                SetNewValue(null);
            }

            // Runs after both branches, so renaming in the main grid notifies the designer even
            // when the empty name was rejected.
            if (Shell.IsMainPropertyGrid && this.PropertyName == "Name")
            {
                Shell.designerControl.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// The argument is ignored and defaultValue is written to each object. Objects whose type
        /// lacks the property are skipped. oldValue ends up holding the value of the last object
        /// that had the property, and a single change notification is raised.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (var obj in Objs)
            {
                var property = obj.GetType().GetProperty(PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, defaultValue, null);
                }
            }

            InvokeValueChanged(oldValue, defaultValue);
            UpdateReport();
            // Page names are rebuilt only when the constructor's updatePagesName flag was set.
            if (updatePagesName)
            {
                Shell.designerControl.Builder.UpdatePagesName();
            }
        }

        /// <summary>
        /// Collects each object's value; a value that is not a string becomes null through the "as"
        /// cast. If every value equals the first, that value is shown. Any difference gives an
        /// empty string, so "A","A" shows "A" while "A","B" shows "". This reads values[0], so at
        /// least one object is required.
        /// </summary>
        private void CheckValue()
        {
            var values = new List<string>();
            foreach (var obj in Objs)
            {
                var property = obj.GetType().GetProperty(PropertyName);
                var stringValue = property.GetValue(obj, null) as string;
                values.Add(stringValue);
            }
            defaultValue = values[0];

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
        }

        /// <summary>
        /// Looks only at the first object. Data sources and relations report their own IsCloud,
        /// while columns and parameters use their DataSource's flag when one is set; anything else
        /// counts as not cloud.
        /// </summary>
        private bool CheckIsCloud()
        {
            var source = Objs[0] as StiDataSource;
            if (source != null)
                return source.IsCloud;

            var column = Objs[0] as StiDataColumn;
            if (column != null && column.DataSource != null)
                return column.DataSource.IsCloud;

            var parameter = Objs[0] as StiDataParameter;
            if (parameter != null && parameter.DataSource != null)
                return parameter.DataSource.IsCloud;

            var relation = Objs[0] as StiDataRelation;
            if (relation != null)
                return relation.IsCloud;

            return false;
        }

        private void Initialize()
        {
            CheckValue();

            bool isCloud = CheckIsCloud();

            textBox = new StiTextBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = defaultValue
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            // When read-only, no edit handlers are attached, so nothing typed is ever committed.
            if (isCloud || isReadOnly)
            {
                textBox.IsReadOnly = true;
            }
            else
            {
                textBox.TextChanged += TextBox_TextChanged;
                textBox.LostFocus += TextBox_LostFocus;
                textBox.Unloaded += TextBox_Unloaded;
                textBox.KeyDown += TextBox_KeyDown;
            }

            var mainGrid = CreateGrid(null, 32);
            mainGrid.Children.Add(textBox);

            // The editor button exists only for non-cloud objects when isTextEditor is set.
            if (isCloud == false)
            {
                if (isTextEditor)
                {
                    var button = new StiButton3
                    {
                        Width = 20,
                        Height = 20,
                        Content = "..."
                    };
                    textBox.AdditionalData = button;
                    button.Click += ButtonEdit_Click;
                }
            }
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The editor starts from defaultValue, and its result arrives in Editor_Closed.
            StiModalDialogLauncher.RunTextEditorWindow(Shell.designerControl, Shell.DesignerControl.Report, defaultValue, StiCodeEditorMode.EditorText, null, Editor_Closed, null, Visibility.Collapsed);
        }

        private void Editor_Closed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;

            if (window.ResDialogResult)
            {
                // An empty result that is not allowed is rejected with an error, and the box and
                // the objects are left unchanged.
                if (!canBeEmpty && window.TextValue.Length == 0)
                {
                    PropertyGridV2Helper.ShowError(Shell);
                }
                else
                {
                    defaultValue = window.TextValue;
                    textBox.Text = defaultValue;
                    // Cleared after the text assignment above, because that assignment raises
                    // TextChanged; otherwise a later focus loss would run Apply again.
                    isChanged = false;
                    SetNewValue(null);
                }
            }
            DesignerResetFocus();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            isChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isChanged == true)
            {
                Apply();
                isChanged = false;
            }
        }

        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Commits a pending edit when the box is removed from the visual tree, so typed text
            // is not lost if the grid is rebuilt before focus moves.
            if (isChanged)
            {
                Apply();
                isChanged = false;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                // Enter commits at once and is marked handled so the key does not propagate
                // further.
                isChanged = false;
                Apply();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, because Loaded can fire again when the control is re-added to
            // the tree; Initialize must run only once.
            Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        public StiStringProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, 
            bool startEvent, bool isReadOnly, bool updatePagesName = false, StiPropertyNameViewMode nameMode = StiPropertyNameViewMode.Name)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.isTextEditor = isTextEditor;
            this.NameMode = nameMode;
            this.canBeEmpty = canBeEmpty;
            this.isReadOnly = isReadOnly;
            this.updatePagesName = updatePagesName;
            Loaded += This_Loaded;
        }
    }
}
