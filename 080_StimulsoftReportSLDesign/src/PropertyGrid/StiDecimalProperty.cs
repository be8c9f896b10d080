/*
 * Edits a decimal property in a text box that commits on Enter or, after an edit, on losing focus.
 * defaultValue tracks the last committed value, and hasMixedValues marks a multi-object selection
 * that has no common value yet. A commit writes to every selected object, updates the report and
 * raises the change notification.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Input;
	using System.Windows.Media.Animation;
	using Stimulsoft.Controls.SL;
	using Stimulsoft.Base.Localization;
	using System.Reflection;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDecimalProperty : StiProperty
	{
		#region class Fields
		PropertyGridTextBox textBox;
		decimal defaultValue = 0;
		/// <summary>
		/// Set while the code itself changes the text, so TextChanged does not mistake that change
		/// for a user edit.
		/// </summary>
		bool Lock;
		/// <summary>
		/// Set by any user edit and cleared on focus loss, so leaving the box without typing
		/// commits nothing.
		/// </summary>
		bool isChanged;
		bool hasMixedValues;
		#endregion

		#region EventHandlers
		private void textBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				e.Handled = true;
				bool error = false;
				decimal newVal;
				// Parsing uses the current culture's number format.
				if (decimal.TryParse(this.textBox.Text, out newVal))
					this.SetNewValue(newVal);
				else
					error = true;

				if (error)
				{
					this.Lock = true;
					// Bad input is replaced by the last committed value, shown under Lock, before
					// the error is reported.
					this.textBox.Text = this.defaultValue.ToString();
					this.Lock = false;
					StiPropertyGridHelper.ShowError(this);
				}
			}
		}

		private void textBoxTextChanged(object sender, TextChangedEventArgs e)
		{
			if (this.Lock) return;
			this.isChanged = true;
		}

		private void textBoxLostFocus(object sender, RoutedEventArgs e)
		{
			decimal newVal;
			// Text that fails to parse on focus loss is left in the box; no error is shown and
			// nothing is written.
			if (this.isChanged && decimal.TryParse(this.textBox.Text, out newVal))
				this.SetNewValue(newVal);
			this.isChanged = false;
		}
		#endregion

		protected override void SetNewValue(object value)
		{
			decimal val = (decimal)value;
			// A single object at 5 with 5 entered again returns here with no write or update.
			if (this.defaultValue == val && !this.hasMixedValues) return;

			this.hasMixedValues = false;
			this.defaultValue = val;
			for (int index = 0; index < this.objs.Length; index++)
			{
				Type t = this.objs[index].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				pi.SetValue(this.objs[index], value, null);
			}
			this.UpdateReport(this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);
            this.InvokeChangeValue();
		}
		
		private void CheckValue()
		{
			if (this.objs.Length > 1)
			{
				// With several objects selected, the box starts at 0, and the first commit writes
				// even 0.
				this.defaultValue = 0;
				this.hasMixedValues = true;
				return;
			}

			Type t = this.objs[0].GetType();
			PropertyInfo pi = t.GetProperty(this.propertyName);
            // The direct cast requires the property to hold a decimal; a null would throw.
            this.defaultValue = (decimal)pi.GetValue(this.objs[0], null);
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);

			this.CheckValue();

			this.textBox = new PropertyGridTextBox();
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			// The text is set before TextChanged is subscribed, so the initial value does not
			// count as an edit.
			this.textBox.Text = this.defaultValue.ToString();
			this.textBox.KeyDown += new KeyEventHandler(textBoxKeyDown);
			this.textBox.TextChanged += new TextChangedEventHandler(textBoxTextChanged);
			this.textBox.LostFocus += new RoutedEventHandler(textBoxLostFocus);
			

			rootGrid.Children.Add(this.textBox);
		}

		public StiDecimalProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
			: base(propertyGrid, objs, propertyName)
		{
			this.Initialize();
			this.startEvent = true;
		}
	}
}
