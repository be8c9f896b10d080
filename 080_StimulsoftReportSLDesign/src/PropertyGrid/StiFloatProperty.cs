/*
 * Edits a float property through a text box, committing on Enter or, after an edit, when the box
 * loses focus. Both paths parse the text and, unless canBeNegative is set, accept only values
 * above zero, so 0 is rejected along with negatives. SetNewValue writes the value to each object
 * by reflection and refreshes the report. When the objects start with different values,
 * hasMixedValues is set and the box shows 0.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiFloatProperty
    /// <summary>
    /// Represents a property of element with the Float type.
    /// </summary>
    public class StiFloatProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox = null;
        private float defaultValue = 0;      
        private bool canBeNegative = false;
        private bool isChanged = false;
        /// <summary>
        /// True while the selected objects hold different values; the first write clears it.
        /// </summary>
        private bool hasMixedValues = false;
        #endregion
        
        #region Handlers
        /// <summary>
        /// On bad input the last accepted value is restored and an error is shown. For example, "0"
        /// with canBeNegative false restores defaultValue.
        /// </summary>
        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                isChanged = false;
                bool error = false;
                float value = 0;
                //validate
                if (float.TryParse(textBox.Text, out value))
                {
                    if (this.canBeNegative) SetNewValue(value);
                    else
                    {
                        if (value > 0) SetNewValue(value);
                        else error = true;
                    }
                }
                else error = true;

                if (error)
                {
                    textBox.Text = defaultValue.ToString();
                    StiPropertyGridHelper.ShowError(this);
                }
            }
        }

        /// <summary>
        /// No lock guards this handler, so the text restored after an error also marks the box as
        /// changed. A later lost focus then re-parses that restored value.
        /// </summary>
        private void textBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            isChanged = true;
        }

        /// <summary>
        /// Commits only after an edit, and only if the text parses and passes the sign rule.
        /// Anything else is dropped without an error.
        /// </summary>
        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            float value;
            if (isChanged && float.TryParse(textBox.Text, out value))
            {
                if (this.canBeNegative) SetNewValue(value);
                else
                {
                    if (value > 0) SetNewValue(value);
                }
            }
            isChanged = false;
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Skips the write when the value equals defaultValue and the objects already agree. With
        /// mixed values, the first write goes through even if it equals defaultValue; for example,
        /// typing 0 sets all the objects to 0.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            float newValue = (float)value;

            if (this.defaultValue == newValue && !this.hasMixedValues) return;
            this.hasMixedValues = false;
            this.defaultValue = newValue;

            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the common value, or NaN at the first object that differs. It requires at least
        /// one object.
        /// </summary>
        private float CheckValue()
        {
            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            float value = (float)pi.GetValue(objs[0], null);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    Type typeIter = objs[index].GetType();
                    PropertyInfo piIter = typeIter.GetProperty(propertyName);
                    float valueIter = (float)piIter.GetValue(objs[index], null);
                    if (valueIter != value)
                    {
                        value = float.NaN;
                        break;
                    }
                }
            }
            return value;
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            float value = CheckValue();
            // Single.Equals treats NaN as equal to NaN, so this branch detects mixed values.
            if (!value.Equals(Single.NaN)) this.defaultValue = value; 
            else this.hasMixedValues = true;

            this.textBox = new PropertyGridTextBox()
            {
                Text = this.defaultValue.ToString()
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            this.textBox.KeyDown += new KeyEventHandler(textBoxKeyDown);
            this.textBox.TextChanged += new TextChangedEventHandler(textBoxTextChanged);
            this.textBox.LostFocus += new RoutedEventHandler(textBoxLostFocus);
           
            grdRoot.Children.Add(this.textBox);          
        }
        #endregion
      
        #region Constructors
        public StiFloatProperty(
            SL.PropertyGrid.IStiPropertyGrid propertyGrid, 
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid,
            bool canBeNegative)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // canBeNegative is assigned after Initialize; only the handlers read it.
            Initialize();
            this.canBeNegative = canBeNegative;
        }
        #endregion
    }
    #endregion
}
