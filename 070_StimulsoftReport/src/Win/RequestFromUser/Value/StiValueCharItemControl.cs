/*
 * Builds a Windows Forms editor that asks the user for a single-character value of a report
 * variable. The constructor works out the starting text from the variable's value, an evaluated
 * expression or the caller's table of current values. It then creates either an owner-drawn combo
 * box filled from the variable's dialog items or a one-character text box, never both. Value reads
 * back whichever editor exists and returns its first character, or null when the not-assigned box
 * is checked. FilterValues and the SelectedValue event let the combo list be narrowed and its
 * choices reported after construction.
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
	public class StiValueCharItemControl : UserControl, IStiValueItemControl
	{
		/// <summary>
		/// The constructor creates only one of comboBox and textBox and leaves the other null;
		/// Value and the check box handler pick their branch by testing which one is null.
		/// </summary>
		private ComboBox comboBox;
		private TextBox textBox;
		private StiVariable variable;
		private IContainer components;
		internal CheckBox checkBoxNotAssigned;

		public object Value
		{
			get
			{
				// A checked not-assigned box wins over any editor content, so the variable is
				// reported as having no value.
				if (this.checkBoxNotAssigned.Checked)
				{
					return null;
				}

				var strValue = string.Empty;

				if (this.comboBox != null)
				{
					// A listed item yields its key; with no listed item selected, the text typed
					// into an editable combo is used instead.
					strValue = this.comboBox.SelectedItem is StiDialogInfoValue ?
						((StiDialogInfoValue)this.comboBox.SelectedItem).Key.ToString() :
						this.comboBox.Text;
				}
				else
				{
					strValue = this.textBox.Text;
				}

				// Only the first character counts, because text set from code is not limited by
				// MaxLength; "abc" gives 'a', and empty text gives a space rather than null.
				return strValue.Length > 0 ? strValue.ToCharArray()[0] : ' ';
			}
		}

		public StiVariable Variable => this.variable;

		public event EventHandler SelectedValue;

		/// <summary>
		/// Runs on the combo's SelectedValueChanged and passes the chosen item's key as the sender;
		/// it does nothing for free text or when there are no subscribers.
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
		/// Rebuilds the combo list, keeping only items whose ValueBinding equals valueSelected and
		/// only the first item for each key. It then selects the first survivor, or clears the
		/// selection when none match. With no dialog items at all, the list is left untouched.
		/// </summary>
		public void FilterValues(object valueSelected)
		{
			List<StiDialogInfoItem> dialogInfoItems = this.variable.DialogInfo.GetDialogInfoItems(this.variable.Type);

			HashSet<char> keys = new HashSet<char>();

			if (dialogInfoItems.Count > 0)
			{
				this.comboBox.Items.Clear();

				foreach (StiCharDialogInfoItem dialogInfoItem in dialogInfoItems)
				{
					if (dialogInfoItem.ValueBinding.Equals(valueSelected) && !keys.Contains(dialogInfoItem.Key))
					{
						keys.Add(dialogInfoItem.Key);
						var valueItem = new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value);
						this.comboBox.Items.Add(valueItem);
					}
				}

				this.comboBox.SelectedIndex = this.comboBox.Items.Count > 0 ? 0 : -1;
			}
		}

		private void checkBoxNotAssigned_CheckedChanged(object sender, EventArgs e)
		{
			// Only one editor exists, so this disables whichever one it is while the value is
			// marked as not assigned.
			if (this.textBox != null)
			{
				this.textBox.Enabled = !this.checkBoxNotAssigned.Checked;
			}
			else if (this.comboBox != null)
			{
				this.comboBox.Enabled = !this.checkBoxNotAssigned.Checked;
			}
		}

		private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index is -1 when the combo paints with no item, so there is nothing to draw.
			if (e.Index == -1)
			{
				return;
			}

			e.DrawBackground();
			var rect = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.DrawString(((StiDialogInfoValue)this.comboBox.Items[e.Index]).GetString(), this.comboBox.Font, SystemBrushes.HighlightText, rect);
			}
			else if (e.Index >= 0)
			{
				e.Graphics.DrawString(((StiDialogInfoValue)this.comboBox.Items[e.Index]).GetString(), this.comboBox.Font, SystemBrushes.ControlText, rect);
			}
		}

		private void CreateComboBox()
		{
			this.comboBox = new ComboBox();
			this.comboBox.MaxDropDownItems = 25;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new Point(0, 0);
			this.comboBox.Size = new Size(175, 21);
			this.comboBox.TabIndex = 0;
			// A global viewer option, when not null, overrides the drop-down width.
			if (StiOptions.Viewer.RequestFromUserDropDownWidth != null)
			{
				this.comboBox.DropDownWidth = (int)StiOptions.Viewer.RequestFromUserDropDownWidth;
			}

			this.Controls.Add(this.comboBox);
		}

		private void CreateTextBox()
		{
			this.textBox = new TextBox();
			this.textBox.Location = new Point(0, 0);
			this.textBox.Size = new Size(175, 20);
			// Typing is limited to one character, matching the char that Value returns.
			this.textBox.MaxLength = 1;
			this.textBox.TabIndex = 0;
			this.Controls.Add(this.textBox);
		}

		public StiValueCharItemControl(StiVariable variable, StiReport report, System.Collections.Hashtable variablesCurrentValues)
		{
			this.InitializeComponent();

			this.variable = variable;
			bool allowUserValues = variable.DialogInfo.AllowUserValues;
			// Starting text; an evaluated expression replaces it, and a current value from the
			// caller replaces both.
			var text = variable.Value.ToString();
			// The check box is checked only when it will be shown; its final visibility is set
			// further down by the same rule.
			if (variable.ValueObject == null && allowUserValues && variable.Type == typeof(char?))
			{
				this.checkBoxNotAssigned.Checked = true;
			}

			if (variable.InitBy == StiVariableInitBy.Expression)
			{
				try
				{
					StiText textComp = new StiText();
					textComp.Name = "**VariableRequestFromUser**";
					textComp.Page = report.Pages[0];
					// The value is wrapped in braces so the parser evaluates it as an expression
					// against a temporary text component on the first page. If evaluation throws,
					// the report's value for the variable is used when it is not null.
					text = StiParser.ParseTextValue("{" + variable.Value + "}", textComp).ToString();
				}
				catch
				{
					if (report[variable.Name] != null)
					{
						text = report[variable.Name].ToString();
					}
				}
			}

			if (variablesCurrentValues.ContainsKey(variable.Name))
			{
				text = variablesCurrentValues[variable.Name].ToString();
			}

			List<StiDialogInfoItem> dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(char));

			if (dialogInfoItems.Count > 0)
			{
				this.CreateComboBox();

				int index = -1;
				foreach (StiCharDialogInfoItem dialogInfoItem in dialogInfoItems)
				{
					var valueItem = new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value, dialogInfoItem.ValueBinding);
					this.comboBox.Items.Add(valueItem);

					// Items match by the string form of their key, so key 'A' matches text "A";
					// the last match wins.
					if (dialogInfoItem.Key.ToString() == text)
					{
						index = this.comboBox.Items.Count - 1;
					}
				}

				this.comboBox.DrawMode = DrawMode.OwnerDrawFixed;
				this.comboBox.DrawItem += this.comboBox_DrawItem;

				this.comboBox.SelectedValueChanged += (sender, args) => this.InvokeSelectedValue();

				// First selects the top item. FromVariable selects the matched item, or puts the
				// text into the editable part when nothing matched and user values are allowed.
				switch (variable.Selection)
				{
					case StiSelectionMode.First:
						if (this.comboBox.Items.Count > 0)
						{
							this.comboBox.SelectedIndex = 0;
						}
						break;

					case StiSelectionMode.FromVariable:
						if (index != -1)
						{
							this.comboBox.SelectedIndex = index;
						}
						else if (allowUserValues)
						{
							this.comboBox.SelectedText = text;
						}
						break;
				}

				// DropDownList is applied after selection and restricts the user to listed items.
				if (!allowUserValues)
				{
					this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}
			else
			{
				this.CreateTextBox();

				this.textBox.Text = text;
				this.textBox.ReadOnly = !allowUserValues;
			}

			if (this.comboBox != null)
			{
				// Global handlers receive the editor width and may change it; the returned width
				// is applied.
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

			this.checkBoxNotAssigned.Visible = allowUserValues && variable.Type == typeof(char?);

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

			// The control's width is the right edge of the rightmost visible part plus 2 pixels.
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
		/// Creates only the not-assigned check box, at x=177 just right of the 175-pixel editor
		/// that the constructor adds later, and hooks its CheckedChanged handler.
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
			this.checkBoxNotAssigned.Size = new Size(14, 17);
			this.checkBoxNotAssigned.TabIndex = 3;
			this.checkBoxNotAssigned.Text = "Not Assigned";
			this.checkBoxNotAssigned.UseVisualStyleBackColor = true;
			this.checkBoxNotAssigned.CheckedChanged += new EventHandler(this.checkBoxNotAssigned_CheckedChanged);
			// 
			// StiValueCharItemControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxNotAssigned);
			this.Name = "StiValueCharItemControl";
			this.Size = new Size(198, 20);
			this.ResumeLayout(false);
		}
	}
}
