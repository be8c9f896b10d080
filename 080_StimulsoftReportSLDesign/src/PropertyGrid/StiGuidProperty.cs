/*
 * Shows one Guid property of the selected objects as a text row in the property grid and writes an
 * edited value back through reflection. The constructor stores its flags and calls Initialize,
 * which reads the current value into defaultValue through CheckValue and puts it in the text box.
 * In an editable box, pressing Enter copies changed text into defaultValue and calls SetNewValue.
 * SetNewValue parses that text, sets the property on every selected object and then raises the
 * change notification.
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
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiGuidProperty : StiProperty
    {
        #region Fields
        private bool isReadOnly;
        /// <summary>
        /// Text form of the current Guid. It is empty when several objects are selected, and the
        /// typed text replaces it before each commit.
        /// </summary>
        private string defaultValue;
        #endregion

        #region override methods
        /// <summary>
        /// The value argument is ignored and the Guid comes from defaultValue, so callers must set
        /// that field first.
        /// </summary>
        protected override void SetNewValue(object value)
        {            
            Guid result;
            try
            {
                result = new Guid(defaultValue);
            }
            catch
            {
                result = Guid.Empty;
            }

            int index = -1;
            while (++index < objs.Length)
            {
                Type type = objs[index].GetType();
                PropertyInfo property = type.GetProperty(propertyName);
                property.SetValue(objs[index], result, null);
            }

            InvokeChangeValue();
        }
        #endregion

        #region Methods
        private void CheckValue()
        {
            // With several objects the box starts blank, so values that differ between the objects
            // are never shown.
            if (objs.Length > 1)
            {
                defaultValue = string.Empty;

                return;
            }

            Type type = objs[0].GetType();
            PropertyInfo property = type.GetProperty(propertyName);
            defaultValue = ((Guid)property.GetValue(objs[0], null)).ToString();
        }

        private void Initialize()
        {
            Grid grid = CreateGrid(22);

            #region Set value and event
            CheckValue();
        
            PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.Margin = new Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = defaultValue;

            if (isReadOnly)
            {
                textBox.IsReadOnly = true;
            }
            else
            {
                textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            }
            #endregion            

            #region LayoutRoot.Children add
            grid.Children.Add(textBox);
            #endregion
        }
        #endregion

        #region Events
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                PropertyGridTextBox textBox = (PropertyGridTextBox)sender;

                // Pressing Enter with unchanged text writes nothing. Any textual change triggers a
                // write, even the same Guid typed in different letter case, because the comparison
                // is between strings.
                if (textBox.Text != defaultValue)
                {
                    defaultValue = textBox.Text;
                    SetNewValue(null);
                }
            }
        }
        #endregion

        #region StiProperty
        public StiGuidProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;

            Initialize();            
        }
        #endregion
    }    
}
