/*
 * Edits a long-valued property, looked up by name through reflection, on one or more selected
 * objects through a single text box. Initialize reads the current value, Enter commits a parsed
 * value through SetNewValue, and an entry that does not parse restores the last value and shows an
 * error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Controls.SL;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	public class StiLongProperty : StiProperty
	{
		private long defaultValue;
		/// <summary>
		/// Set only while the text box is being reset after a parse error; while it is true, key
		/// presses are ignored.
		/// </summary>
		private bool Lock;

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (!Lock && e.Key == Key.Enter)
			{
                e.Handled = true;
                PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
                bool isError = false;
				long result = 0;
				// long.TryParse rejects fractions and out-of-range text, so both "1.5" and a
				// number beyond long.MaxValue take the error path.
				if (long.TryParse(textBox.Text, out result))
				{
                    this.SetNewValue(result);
				}
				else
				{
					isError = true;
				}

				if (isError)
				{
					this.Lock = true;
					textBox.Text = defaultValue.ToString();
					this.Lock = false;
                    StiPropertyGridHelper.ShowError(this);
				}
			}
		}

        /// <summary>
        /// The cast requires a boxed long. Each object's property named propertyName is then set by
        /// reflection, followed by a report update and the change notification.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            long result = (long)value;
            // With a single object, equal values return early, so no write, refresh or change event happens.
            if(objs.Length == 1 && defaultValue == result)return;
		    defaultValue = result;
		    for (int index = 0; index < objs.Length; index++)
		    {
		        Type objType = objs[index].GetType();
		        object obj = objs[index];
		        Type type = objType;
		        string member = propertyName;
		        long val = defaultValue;
		        type.GetProperty(member).SetValue(obj, val, null);
		    }
            this.UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
		    InvokeChangeValue();
		}

		private void CheckValue()
		{
			// With several objects, the box shows 0 instead of any one object's value.
			if (objs.Length > 1)
			{
				defaultValue = 0L;
				return;
			}
			Type objType = objs[0].GetType();
            // The unboxing cast requires the property's type to be exactly long.
            defaultValue = (long)objType.GetProperty(propertyName).GetValue(objs[0], null);
		}		

		private void Initialize()
		{
            Grid grid = this.CreateGrid(22);			
			this.CheckValue();
            PropertyGridTextBox tb = new PropertyGridTextBox()
			{
				Text = defaultValue.ToString()
			};
			tb.SetValue(Grid.ColumnProperty, 1);
			tb.KeyDown += this.textBox_KeyDown;
			grid.Children.Add(tb);
		}

		#region Methods.Constructors
		public StiLongProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
			: base(propertyGrid, objs, propertyName)
		{
			this.Initialize();
			this.startEvent = true;
		}
		#endregion
	}
}
