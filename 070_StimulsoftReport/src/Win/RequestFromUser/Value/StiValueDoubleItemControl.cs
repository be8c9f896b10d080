/*
 * Builds a Windows Forms editor for a float, double or decimal report variable, with a check box
 * that can mark the value as null. The constructor resolves the starting value from the variable,
 * an evaluated expression or the caller's current values. It then creates either an owner-drawn
 * combo box listing the variable's dialog items or a plain text box. Value parses the editor's
 * text into the variable's own numeric type, so the stored variableType decides the result type.
 * FilterValues narrows the combo list to items bound to a given value, and SelectedValue reports
 * each chosen key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Value;

namespace Stimulsoft.Report.Win.RequestFromUser.Value
{
	[System.ComponentModel.ToolboxItem(false)]
	public class StiValueDoubleItemControl : UserControl, IStiValueItemControl
	{
		private ComboBox comboBox;
		private TextBox textBox;
		/// <summary>
		/// Captured from the variable at construction; Value uses it to choose float, double or
		/// decimal parsing.
		/// </summary>
		private Type variableType;
		private StiVariable variable;
		private IContainer components;
		internal CheckBox checkBoxNotAssigned;

		public object Value
		{
			get
			{
				// A checked null box wins over any editor text.
				if (this.checkBoxNotAssigned.Checked)
				{
					return null;
				}

				var valueStr = string.Empty;

				if (this.comboBox != null)
				{
					// A listed item yields its key's string form; otherwise the combo's free text
					// is parsed.
					valueStr = this.comboBox.SelectedItem is StiDialogInfoValue ?
						((StiDialogInfoValue)this.comboBox.SelectedItem).Key.ToString() :
						this.comboBox.Text;
				}
				else
				{
					valueStr = this.textBox.Text;
				}

				// Parsing uses the current culture. Text that fails to parse yields zero of the
				// target type instead of an error, so "abc" returns 0, and "2.5" returns 2.5 where
				// the decimal separator is a point.
				if (this.variableType == typeof(float) || this.variableType == typeof(float?))
				{
					var retvalFloat = 0f;
					float.TryParse(valueStr, out retvalFloat);
					return retvalFloat;
				}
				else if (this.variableType == typeof(double) || this.variableType == typeof(double?))
				{
					var retvalDouble = 0d;
					double.TryParse(valueStr, out retvalDouble);
					return retvalDouble;
				}
				else
				{
					// Any type other than float or double, including decimal and decimal?, is
					// parsed as decimal.
					var retvalDecimal = decimal.Zero;
					decimal.TryParse(valueStr, out retvalDecimal);
					return retvalDecimal;
				}
			}
		}

		public StiVariable Variable => this.variable;

		public event EventHandler SelectedValue;

		/// <summary>
		/// Runs on the combo's SelectedValueChanged, with the chosen item's key as the sender;
		/// nothing is raised for free text or when there are no subscribers.
		/// </summary>
		public void InvokeSelectedValue()
		{
			var valueItem = this.comboBox.SelectedItem as StiDialogInfoValue;
			if (valueItem != null && this.SelectedValue != null)
			{
				this.SelectedValue.Invoke(valueItem.Key, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Keeps only items whose ValueBinding equals valueSelected and selects the first of them,
		/// or clears the selection when none match. With no dialog items, the list is left as it
		/// is.
		/// </summary>
		public void FilterValues(object valueSelected)
		{
			List<StiDialogInfoItem> dialogInfoItems = this.variable.DialogInfo.GetDialogInfoItems(this.variable.Type);

			HashSet<double> keys = new HashSet<double>();

			if (dialogInfoItems.Count > 0)
			{
				this.comboBox.Items.Clear();

				foreach (StiDialogInfoItem dialogInfoItem in dialogInfoItems)
				{
					var decimalItem = dialogInfoItem as StiDecimalDialogInfoItem;
					// Keys are compared as doubles to drop repeats, so 2.5m and 2.50m both become
					// 2.5 and only the first is kept. The item still stores the original key
					// object.
					object itemKey = decimalItem != null ? (object)decimalItem.Key : ((StiDoubleDialogInfoItem)dialogInfoItem).Key;
					double keyDouble = Convert.ToDouble(itemKey);
					if (dialogInfoItem.ValueBinding.Equals(valueSelected) && !keys.Contains(keyDouble))
					{
						keys.Add(keyDouble);
						var valueItem = new StiDialogInfoValue(itemKey, dialogInfoItem.Value, dialogInfoItem.ValueBinding);
						this.comboBox.Items.Add(valueItem);
					}
				}

				this.comboBox.SelectedIndex = this.comboBox.Items.Count > 0 ? 0 : -1;
			}
		}

		/// <summary>
		/// Only one editor exists, so this disables whichever one it is while the value is marked
		/// null.
		/// </summary>
		private void checkBoxNotAssigned_CheckedChanged(object sender, EventArgs e)
		{
			if (this.textBox != null)
			{
				this.textBox.Enabled = !this.checkBoxNotAssigned.Checked;
			}
			else if (this.comboBox != null)
			{
				this.comboBox.Enabled = !this.checkBoxNotAssigned.Checked;
			}
		}

		#region comboBox
		private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index -1 means no item is being painted, so nothing is drawn.
			if (e.Index == -1)
			{
				return;
			}

			e.DrawBackground();

			RectangleF bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.DrawString(((StiDialogInfoValue)this.comboBox.Items[e.Index]).GetString(), this.comboBox.Font, SystemBrushes.HighlightText, bounds);
			}
			else if (e.Index >= 0)
			{
				e.Graphics.DrawString(((StiDialogInfoValue)this.comboBox.Items[e.Index]).GetString(), this.comboBox.Font, SystemBrushes.ControlText, bounds);
			}
		}
		#endregion

		private void CreateTextBox()
		{
			this.textBox = new TextBox();
			this.textBox.Location = new Point(0, 0);
			this.textBox.Size = new Size(175, 20);
			this.textBox.TabIndex = 0;
			this.Controls.Add(this.textBox);
		}

		private void CreateComboBox()
		{
			this.comboBox = new ComboBox();
			this.comboBox.MaxDropDownItems = 25;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new Point(0, 0);
			this.comboBox.Size = new Size(175, 21);
			this.comboBox.TabIndex = 0;
			// A global viewer option, when set, overrides the drop-down width.
			if (StiOptions.Viewer.RequestFromUserDropDownWidth != null)
			{
				this.comboBox.DropDownWidth = (int)StiOptions.Viewer.RequestFromUserDropDownWidth;
			}

			this.Controls.Add(this.comboBox);
		}

		public StiValueDoubleItemControl(StiVariable variable, StiReport report, System.Collections.Hashtable variablesCurrentValues)
		{
			this.InitializeComponent();

			this.variableType = variable.Type;
			this.variable = variable;
			// Decimal and decimal? select the decimal dialog item list; every other type uses the
			// double list.
			bool isDecimal = this.variableType == typeof(decimal) || this.variableType == typeof(decimal?);
			bool allowUserValues = variable.DialogInfo.AllowUserValues;
			// Starting value; an evaluated expression replaces it, and a current value from the
			// caller replaces both.
			var value = variable.Value;

			if (variable.InitBy == StiVariableInitBy.Expression)
			{
				try
				{
					StiText textComp = new StiText();
					textComp.Name = "**VariableRequestFromUser**";
					textComp.Page = report.Pages[0];
					// The value is wrapped in braces and evaluated as an expression against a
					// temporary text component on the first page. If that throws, the report's
					// value for the variable is used when it is not null.
					value = StiParser.ParseTextValue("{" + variable.Value + "}", textComp).ToString();
				}
				catch
				{
					if (report[variable.Name] != null)
					{
						value = report[variable.Name].ToString();
					}
				}
			}

			if (variablesCurrentValues.ContainsKey(variable.Name))
			{
				value = variablesCurrentValues[variable.Name].ToString();
			}

			Type typeValue = isDecimal ? typeof(decimal) : typeof(double);
			List<StiDialogInfoItem> dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeValue);

			if (dialogInfoItems.Count > 0)
			{
				this.CreateComboBox();

				int index = -1;
				for (int indexItem = 0; indexItem < dialogInfoItems.Count; indexItem++)
				{
					var valueItem = new StiDialogInfoValue();
					// The display text comes from DialogInfo.Values at the same position, so that
					// list must line up with the dialog items and be at least as long.
					valueItem.Value = variable.DialogInfo.Values[indexItem];

					if (isDecimal)
					{
						valueItem.Key = ((StiDecimalDialogInfoItem)dialogInfoItems[indexItem]).Key;
					}
					else
					{
						valueItem.Key = ((StiDoubleDialogInfoItem)dialogInfoItems[indexItem]).Key;
					}

					this.comboBox.Items.Add(valueItem);

					// Matching compares the key's string form with the starting value, so a double
					// key 5 matches "5" but not "5.0"; the last match wins.
					if (valueItem.Key.ToString() == value)
					{
						index = this.comboBox.Items.Count - 1;
					}
				}

				Stimulsoft.Report.Win.Parameters.StiParameterHelper.CheckDropDownWidth(this.comboBox, dialogInfoItems);

				this.comboBox.DrawMode = DrawMode.OwnerDrawFixed;
				this.comboBox.DrawItem += this.comboBox_DrawItem;

				this.comboBox.SelectedValueChanged += (sender, args) => this.InvokeSelectedValue();

				// First always has an item here because the list is non-empty. FromVariable
				// selects the matched item, or places the unmatched text in the editable part when
				// user values are allowed.
				switch (variable.Selection)
				{
					case StiSelectionMode.First:
						this.comboBox.SelectedIndex = 0;
						break;

					case StiSelectionMode.FromVariable:
						if (index != -1)
						{
							this.comboBox.SelectedIndex = index;
						}
						else if (allowUserValues)
						{
							this.comboBox.SelectedText = value;
						}
						break;
				}

				// DropDownList is set after selection and restricts input to listed items.
				if (!allowUserValues)
				{
					this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}
			else
			{
				this.CreateTextBox();

				this.textBox.ReadOnly = !allowUserValues;
				this.textBox.Text = value;
			}

			// Global handlers may change the editor width passed to them; the returned width is
			// applied.
			if (this.comboBox != null)
			{
				var newComboBoxArgs = new Events.StiNewRequestFromUserDialogCreatingEventArgs(this.variable, this.comboBox.Width);
				StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(newComboBoxArgs);
				this.comboBox.Width = newComboBoxArgs.Width;
			}
			else if (this.textBox != null)
			{
				var newTextBoxArgs = new Events.StiNewRequestFromUserDialogCreatingEventArgs(this.variable, this.textBox.Width);
				StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(newTextBoxArgs);
				this.textBox.Width = newTextBoxArgs.Width;
			}

			// The null box appears only for nullable float, double or decimal variables that
			// accept user values.
			this.checkBoxNotAssigned.Visible = allowUserValues &&
				(variable.Type == typeof(float?) || variable.Type == typeof(double?) || variable.Type == typeof(decimal?));

			// This runs after the editor exists, so checking the box here also disables that
			// editor through the CheckedChanged handler.
			if (variable.ValueObject == null && this.checkBoxNotAssigned.Visible)
			{
				this.checkBoxNotAssigned.Checked = true;
			}

			#region RequestFromUser
			if (this.checkBoxNotAssigned.Visible)
			{
				if (this.checkBoxNotAssigned.Visible)
				{
					this.checkBoxNotAssigned.Left = this.checkBoxNotAssigned.Right + 5;
				}
				else if (this.textBox != null && this.textBox.Visible)
				{
					this.checkBoxNotAssigned.Left = this.textBox.Right + 5;
				}
				else if (this.comboBox != null && this.comboBox.Visible)
				{
					this.checkBoxNotAssigned.Left = this.comboBox.Right + 5;
				}
			}

			// The control's width ends 2 pixels past the rightmost visible part.
			if (this.checkBoxNotAssigned.Visible)
			{
				this.Width = this.checkBoxNotAssigned.Right + 2;
			}
			else if (this.textBox != null && this.textBox.Visible)
			{
				this.Width = this.textBox.Right + 2;
			}
			else if (this.comboBox != null && this.comboBox.Visible)
			{
				this.Width = this.comboBox.Right + 2;
			}
			#endregion
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates only the null check box, at x=177 just right of the 175-pixel editor that the
		/// constructor adds afterwards, and hooks its CheckedChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxNotAssigned = new CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxNotAssigned
			// 
			this.checkBoxNotAssigned.Location = new Point(177, 2);
			this.checkBoxNotAssigned.Name = "checkBoxNotAssigned";
			this.checkBoxNotAssigned.Size = new Size(44, 17);
			this.checkBoxNotAssigned.TabIndex = 3;
			this.checkBoxNotAssigned.Text = "Null";
			this.checkBoxNotAssigned.UseVisualStyleBackColor = true;
			this.checkBoxNotAssigned.CheckedChanged += new EventHandler(this.checkBoxNotAssigned_CheckedChanged);
			// 
			// StiValueDoubleItemControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxNotAssigned);
			this.Name = "StiValueDoubleItemControl";
			this.Size = new Size(217, 21);
			this.ResumeLayout(false);
		}
	}
}
