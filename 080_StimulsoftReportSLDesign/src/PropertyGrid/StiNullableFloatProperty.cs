/*
 * Edits a float? property of the selected objects through a text box. At start, CheckValue gives
 * the common value of all selected objects, or NaN when they differ, and that value is kept in
 * defaultValue. Pressing Enter with empty text writes null, a parsable number writes that number,
 * and other text restores the last value and shows an error. SetNewValue skips any write when the
 * new value equals defaultValue; otherwise it stores the value, writes it to every object by
 * reflection and updates the report.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNullableFloatProperty : StiProperty
    {
        #region Variables
        /// <summary>
        /// Last value loaded or written; used both to skip unchanged writes and to restore the text
        /// after bad input.
        /// </summary>
        float? defaultValue = null;
        #endregion

        #region Methods
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                var textBox = (PropertyGridTextBox)sender;
                // Empty text clears the property on every selected object to null.
                if (textBox.Text.Length == 0)
                {
                    this.SetNewValue(null);
                    return;
                }
                float value;
                if (float.TryParse(textBox.Text, out value))
                {
                    this.SetNewValue(value);
                    return;
                }
                // A null defaultValue turns into empty text here, because Nullable<T>.ToString
                // returns an empty string when there is no value.
                textBox.Text = this.defaultValue.ToString();
                StiPropertyGridHelper.ShowError(this);
            }
        }

        protected override void SetNewValue(object value)
        {
            float? value2 = (float?)value;
            // For example, entering 5 when 5 is already stored returns here without touching the
            // objects or the report. null equals null, so clearing an already-null value also
            // stops here.
            if (this.defaultValue == value2) return;

            this.defaultValue = value2;

            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                propertyInfo.SetValue(this.objs[index], this.defaultValue, null);
            }
            // Only the page update flag is passed on; the component and property grid flags are
            // always false here.
            this.UpdateReport(this.updatePage, false, false, false);
        }

        /// <summary>
        /// Compares each object's value with the first one. For example, 2, 2, 3 gives NaN; 2, 2
        /// gives 2; null, null gives null; and null, 2 gives NaN.
        /// </summary>
        private float? CheckValue()
        {
            Type type = this.objs[0].GetType();
            PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
            var defaultValue = (float?)propertyInfo.GetValue(this.objs[0], null);
            if (this.objs.Length > 1)
            {
                int index = 0;
                while (++index < this.objs.Length)
                {
                    Type type2 = this.objs[index].GetType();
                    PropertyInfo propertyInfo2 = type2.GetProperty(this.propertyName);
                    var value = (float?)propertyInfo2.GetValue(this.objs[index], null);
                    if (value != defaultValue)
                    {
                        defaultValue = float.NaN;
                        break;
                    }
                }
            }
            return defaultValue;
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(22);

            var txt = new PropertyGridTextBox();
            txt.SetValue(Grid.ColumnProperty, 1);

            this.defaultValue = this.CheckValue();
            // A mixed selection shows the text of float.NaN, because NaN is a value and not null.
            txt.Text = this.defaultValue == null ? string.Empty : this.defaultValue.Value.ToString();
            txt.KeyDown += new KeyEventHandler(textBox_KeyDown);

            grid.Children.Add(txt);
        }
        #endregion

        #region Properties override
        #endregion

        #region Methods override
        #endregion

        #region Constructors
        public StiNullableFloatProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            this.Initialize();
        }
        #endregion
    }
}
