/*
 * Edits a string property of the selected objects from a single text box, in one of two modes.
 * When showTextEditor is false, the box is editable and a change is committed on Enter or, if the
 * text changed, when the box loses focus. When it is true, the box is read-only and a button opens
 * a text editor window. In that mode the property holds a StiExpression, and only its Value is
 * replaced when the window closes with a positive result. Either path ends in SetNewValue, which
 * also copies the new text back into the box.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Reflection;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTextProperty : StiProperty
    {
        #region Properties
        #endregion

        #region Fields

        private PropertyGridTextBox textBox;
        bool showTextEditor;
        #endregion

        #region Methods

        #region Events        
        private void btnClick(object sender, RoutedEventArgs e)
        {
            var te = new StiSLTextEditorWindow(
                propertyGrid.DesignerControl.Report,
                propertyGrid.DesignerControl,
                CheckValue(),
               StiCodeEditorMode.EditorText);

            // Show does not block, so the result is read in the Closed handler rather than here.
            te.Closed += new EventHandler(WindowClosed);
            te.Show();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            var rte = (StiSLTextEditorWindow)sender;
            // Closing without a positive result leaves the objects unchanged, and focus returns to
            // the designer either way.
            if(rte.DialogResult)
                SetNewValue(rte.TextValue);

            DesignerResetFocus();
        }

        /// <summary>
        /// Any text change sets this flag and each commit clears it, so leaving the box without
        /// editing writes nothing.
        /// </summary>
        bool isChanged = false;
        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                SetNewValue(textBox.Text);
                // The flag is cleared after SetNewValue because that method assigns textBox.Text,
                // which can raise TextChanged and set the flag again.
                isChanged = false;
            }
        }

        private void textBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            isChanged = true;
        }

        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                SetNewValue(textBox.Text);
            }
            isChanged = false;
        }
        #endregion

        protected override void SetNewValue(object value)
        {
            var val = (string)value;
            textBox.Text = val;

            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                // In editor mode the existing expression object has its Value changed and is
                // assigned back, so its other state is kept while the property setter still runs
                // for each object.
                if (showTextEditor)
                {
                    var exp = (StiExpression)pi.GetValue(objs[index], null);
                    exp.Value = val;
                    pi.SetValue(objs[index], exp, null);
                }
                else
                    pi.SetValue(objs[index], val, null);
            }
            UpdateReport();
        }

        private string CheckValue()
        {
            // With several objects the box starts empty, and a commit writes the same text to
            // every one of them.
            if (objs.Length > 1)
                return string.Empty;

            var type = objs[0].GetType();
            var pi = type.GetProperty(propertyName);

            if (showTextEditor)
            {
                var exp = (StiExpression)pi.GetValue(objs[0], null);
                return exp.Value;
            }
            // The as cast yields null when the value is not a string, and that null becomes the
            // box's starting text.
            return pi.GetValue(objs[0], null) as String;
        }

        private void Initialize()
        {
            var grid = CreateGrid(22);

            var image = StiPropertyGridHelper.GetAdditionalImage(this.propertyGrid, Report.SL.PropertyGrid.StiPropertyGridImage.PropertyTextBox);

            textBox = new PropertyGridTextBox
            {
                Margin = new Thickness(3, 0, 2, 0),
                Padding = new Thickness(21, 0, 0, 0),
                IsReadOnly = showTextEditor, 
                Text = CheckValue()
            };                                    
            textBox.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(textBox);
            grid.Children.Add(image);

            if (showTextEditor)
            {
                var button = new PropertyGridButton();
                button.Click += new RoutedEventHandler(btnClick);
                button.SetValue(Grid.ColumnProperty, 1);
                grid.Children.Add(button);
            }
            else
            {
                textBox.KeyDown += new KeyEventHandler(textBoxKeyDown);
                textBox.TextChanged += new TextChangedEventHandler(textBoxTextChanged);
                textBox.LostFocus += new RoutedEventHandler(textBoxLostFocus);
            }
        }

        public StiTextProperty(
            IStiPropertyGrid propertyGrid,
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid,
            bool showTextEditor)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // Must be set before Initialize, which reads it to choose the mode, set IsReadOnly and
            // fetch the starting text.
            this.showTextEditor = showTextEditor;

            Initialize();
        }        
        #endregion

    }
}
