/*
 * Edits a non-negative integer property of one or more selected objects through a text row in the
 * property grid. Initialize shows the common value from CheckValue and keeps it in defaultValue.
 * When Enter is pressed, the text is parsed and valid numbers go to SetNewValue. SetNewValue
 * writes the number to every object by reflection, refreshes the report with the stored update
 * flags and raises the change notification. Invalid or negative input restores the last value in
 * the box and reports an error instead of writing.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Components;
using System.Reflection;
using Stimulsoft.Report.PropertyGrid;
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiIntProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Last value shown or written. It restores the box after bad input and lets unchanged
        /// single-object commits be skipped.
        /// </summary>
        private int defaultValue;
        #endregion

        #region Events
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
                
                bool showError = false;

                int result = 0;
                // TryParse fails on empty text, on non-digits and on numbers outside the int
                // range, and all of these reach the error branch. For example, "-3" parses but the
                // sign check refuses it, while "abc" fails to parse at all.
                if (int.TryParse(textBox.Text, out result))
                {
                    if (result >= 0)
                    {
                        SetNewValue(result);
                    }
                    else
                    {
                        showError = true;
                    }
                }
                else
                {
                    showError = true;
                }

                if (showError)
                {
                    // Restoring from defaultValue makes the box match what the objects last
                    // received after a refused entry.
                    textBox.Text = defaultValue.ToString();
                    StiPropertyGridHelper.ShowError(this);
                }
            }
        }
        #endregion

        #region override methods
        protected override void SetNewValue(object value)
        {
            // The cast throws for anything but a boxed int; the key handler only ever passes
            // parsed ints.
            int i = (int)value;
            // With a single object an unchanged value is not written; with several objects their
            // values may differ behind the shown 1, so every commit writes.
            if (objs.Length == 1 && defaultValue == i)
            {
                return;
            }
            defaultValue = i;

            int index = -1;
            while (++index < objs.Length)
            {
                Type type = objs[index].GetType();
                PropertyInfo property = type.GetProperty(propertyName);                
                property.SetValue(objs[index], defaultValue, null);
            }
            // The refresh uses the update flags that were given to the constructor.
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);

            InvokeChangeValue();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first object's value, or 1 when the selected objects differ; for example 5
        /// and 8 give 1. Initialize stores the result in defaultValue.
        /// </summary>
        private int CheckValue()
        {
            Type type = objs[0].GetType();
            PropertyInfo property = type.GetProperty(propertyName);
            // The cast requires the property to be declared as int.
            int result = (int)property.GetValue(objs[0], null);

            if (objs.Length > 1)
            {
                int index = 0;
                // Starts at index 1 because index 0 already supplied the reference value.
                while (++index < objs.Length)
                {
                    Type typeTemp = objs[index].GetType();
                    PropertyInfo propertyTemp = typeTemp.GetProperty(propertyName);
                    int resultTemp = (int)propertyTemp.GetValue(objs[index], null);

                    if (resultTemp != result)
                    {
                        result = 1;
                        break;
                    }
                }
            }

            return result;
        }

        private void Initialize()
        {
            Grid grid = CreateGrid(22);

            #region Set value and event
            PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);

            int result = CheckValue();
            textBox.Text = result.ToString();
            defaultValue = result;

            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            #endregion            
            
            #region LayoutRoot.Children add
            grid.Children.Add(textBox);
            #endregion
        }
        #endregion

        #region StiProperty
        public StiIntProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
            this.startEvent = startEvent;
        }
        #endregion
    }
}
