/*
 * Provides a property-grid row that edits an expression-valued property on one or more selected
 * objects, using a text box with a "..." button. The row builds its UI on the first Loaded event
 * and fills the text box from the current expression only when a single object is selected. Edits
 * are committed in three ways: on Enter, on losing focus after a change, or when the modal text
 * editor closes with a positive result. Each path ends in SetNewValue, which writes the text into
 * every selected object's expression, refreshes the report and raises the change notification. The
 * isChanged flag is set by every text change, so losing focus does not commit unedited text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Editors;

namespace ObtaFen.PropertyGrid
{
    #region StiExpressionProperty
    [DesignTimeVisible(false)]
    public sealed class StiExpressionProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// The value argument is ignored and the text box contents are written instead, so every
        /// caller must update the text box first. For each object that exposes the property, the
        /// existing expression instance is fetched, its Value is overwritten and the instance is
        /// assigned back so the setter runs. oldValue ends as the previous text of the last object
        /// processed, or null if no object has the property.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            string oldValue = null;
            var newValue = this.textBox.Text;
            foreach (var obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(this.PropertyName);
                if (prop != null)
                {
                    // The property must hold a non-null StiExpression, because both the cast and
                    // the Value access below depend on it.
                    var expValue = (StiExpression)prop.GetValue(obj, null);

                    oldValue = expValue.Value;
                    expValue.Value = newValue;
                    prop.SetValue(obj, expValue, null);
                }
            }

            // The report is refreshed before listeners are told about the change.
            this.UpdateReport();
            InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// With two or more objects the box starts empty. With one object it shows that object's
        /// expression text, which assumes the property exists on it.
        /// </summary>
        private string CheckValue()
        {
            if (this.Objs.Length > 1) return string.Empty;

            var prop = Objs[0].GetType().GetProperty(this.PropertyName);
            return ((StiExpression)prop.GetValue(Objs[0], null)).Value;
        }
        #endregion

        #region Handlers

        private void Initialize()
        {
            var panel = CreateGrid(null, 32);

            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += OnEditorClick;

            this.textBox = new StiTextBox
            {
                AdditionalData = button,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function()),
                VerticalAlignment = VerticalAlignment.Center,
                Text = CheckValue(),
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.KeyDown += OnTextBoxKeyDown;
            // The handlers are attached after Text is filled from CheckValue, so the initial fill
            // does not set isChanged.
            this.textBox.TextChanged += OnTextBoxTextChanged;
            this.textBox.LostFocus += OnTextBoxLostFocus;
            panel.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Opens the modal editor seeded with the current text; the result comes back through
            // OnEditorClosed.
            StiModalDialogLauncher.RunTextEditorWindow(this.Shell.designerControl, this.Shell.DesignerControl.Report, this.textBox.Text, StiCodeEditorMode.EditorText, null, OnEditorClosed, null, Visibility.Collapsed);
        }

        private void OnEditorClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            // Only a positive result copies the editor text back and commits it. Cancelling leaves
            // the text box and the objects unchanged, but focus is reset either way.
            if (window.ResDialogResult)
            {
                this.textBox.Text = window.TextValue;
                SetNewValue(null);
            }

            this.Shell.DesignerResetFocus();
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter is marked handled so it goes no further. Clearing isChanged afterwards
                // stops the next LostFocus from committing the same text a second time.
                e.Handled = true;
                SetNewValue(this.textBox.Text); 
                this.isChanged = false;
            }
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this.isChanged = true;
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isChanged)
            {
                SetNewValue(this.textBox.Text); 
            }
            this.isChanged = false;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches before building, so a later Loaded event does not create a
            // second text box.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Fields

        private StiTextBox textBox;
        private bool isChanged = false;
        #endregion

        #region Constructors
        public StiExpressionProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid) :
            base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
		{
            this.Loaded += This_Loaded;
		}
        #endregion
    }
	#endregion
}
