/*
 * Edits a double property of one or more objects through a text box. Typed text is committed on
 * Enter or, if it has changed, when the box loses focus. Both paths parse the text and enforce the
 * non-negative rule unless canBeNegative is set, then pass the number to SetNewValue. SetNewValue
 * writes it to every object by reflection and refreshes the report. defaultValue holds the last
 * shown value, which a failed Enter restores; when the objects hold mixed values, the box starts
 * at 0.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiDoubleProperty
    /// <summary>
    /// Represents a property of double.
    /// </summary>
    public class StiDoubleProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox = null;
        private double defaultValue = 0;
        /// <summary>
        /// Lock is set while the code itself rewrites the text, so that TextChanged does not count
        /// the change as a user edit.
        /// </summary>
        private bool Lock = false;
        private bool canBeNegative = false;       
        /// <summary>
        /// Passed as the fourth UpdateReport argument.
        /// </summary>
        private bool updateSelection = false;
        /// <summary>
        /// Set to true when the user edits the text, and cleared on Enter and on lost focus, so
        /// each edit is committed once.
        /// </summary>
        private bool isChanged = false;
        #endregion
        
        #region Handlers
        /// <summary>
        /// Enter commits the text. Unparseable text, or a negative number when negatives are not
        /// allowed, restores defaultValue and shows an error; zero is accepted. For example, "-2"
        /// with canBeNegative false restores the last value.
        /// </summary>
        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                isChanged = false;
                bool error = false;
                double value = 0;
                //validate
                if (double.TryParse(textBox.Text, out value))
                {
                    if (this.canBeNegative) SetNewValue(value);
                    else
                    {
                        if (value >= 0) SetNewValue(value);
                        else error = true;
                    }
                }
                else error = true;

                if (error)
                {
                    Lock = true;
                    textBox.Text = defaultValue.ToString();
                    Lock = false;
                    StiPropertyGridHelper.ShowError(this);
                }
            }
        }

        private void textBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (Lock) return;
            isChanged = true;
        }

        /// <summary>
        /// Commits only if the text has changed since the last commit and parses. Invalid or
        /// disallowed negative input is dropped silently and the text stays as typed.
        /// </summary>
        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            double value;
            if (isChanged && double.TryParse(textBox.Text, out value))
            {
                if (this.canBeNegative) SetNewValue(value);
                else
                {
                    if (value >= 0) SetNewValue(value);
                }
            }
            isChanged = false;
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Skips the write when the value equals defaultValue and all objects agree (CheckValue is
        /// not NaN). With mixed values, even a value equal to defaultValue is written, so the
        /// objects end up with one value. After the write, UpdateReport runs and then
        /// InvokeChangeValue.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            double newValue = (double)value;
            if (this.defaultValue == newValue && !double.IsNaN(CheckValue())) return;
            this.defaultValue = newValue;
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, updateSelection);
            InvokeChangeValue();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the property from each object and returns the shared value, or NaN at the first
        /// object that differs; for example, 1.5, 1.5, 2 gives NaN. It needs at least one object.
        /// </summary>
        private double CheckValue()
        {
            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            double value = (double)pi.GetValue(objs[0], null);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    Type typeIter = objs[index].GetType();
                    PropertyInfo piIter = typeIter.GetProperty(propertyName);
                    double valueIter = (double)piIter.GetValue(objs[index], null);
                    if (valueIter != value)
                    {
                        value = double.NaN;
                        break;
                    }
                }
            }
            return value;
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            double value = CheckValue();
            // Unlike ==, Double.Equals treats NaN as equal to NaN, so this test does catch the
            // mixed-value case, and defaultValue then stays 0.
            if (!value.Equals(Double.NaN)) this.defaultValue = value;

            this.textBox = new PropertyGridTextBox()
            {
                Text = this.defaultValue.ToString()
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            this.textBox.TextChanged += new TextChangedEventHandler(textBoxTextChanged);
            this.textBox.LostFocus += new RoutedEventHandler(textBoxLostFocus);
            this.textBox.KeyDown += new KeyEventHandler(textBoxKeyDown);
          
            grdRoot.Children.Add(this.textBox);                    
        }
        #endregion
        
        #region Constructors
        public StiDoubleProperty(
            SL.PropertyGrid.IStiPropertyGrid propertyGrid,
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid,
            bool canBeNegative,
            bool updateSelection,
            bool startEvent)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // Initialize runs before canBeNegative and updateSelection are assigned; only the
            // handlers read them, later.
            Initialize();
            this.startEvent = startEvent;
            this.canBeNegative = canBeNegative;
            this.updateSelection = updateSelection;
        }
        #endregion
    }
    #endregion
}
