/*
 * Edits the MSSQL-specific TOP and GROUP BY options of a union subquery in a fixed-size modal
 * dialog. LoadProps casts the edited object and stores the subquery, its select expression and two
 * extenders in fields; it then copies the TOP clause and the GROUP BY ALL and WITH settings into
 * the controls. SaveProps writes the controls back through those same fields, so LoadProps must
 * run first. CheckCanClose parses the TOP count so that bad text throws before saving. The syntax
 * provider decides which options are visible.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Database
{
	public class QueryPropertiesMSSQLForm : BasePropertiesForm
	{
		#region Private fields
		private System.ComponentModel.IContainer components;

		private UnionSubQuery usq;
		private SQLSubQuerySelectExpression q;
		private MSSQLSubQuerySelectExpressionExtender e;
		private MSSQLGroupByListExtender g;
		private StiCheckBox checkboxTop;
		private StiTextBox textboxTop;
		private StiCheckBox checkboxTopPercent;
		private StiCheckBox checkboxTopWithTies;
		private StiPanel panel1;
		private StiCheckBox checkboxGroupByAll;
		private StiComboBox comboboxGroupByWith;
		private StiLabel label1;
		private StiButton bOk;
		private StiButton bCancel;
		private StiButtonPanel glButtons;
		private StiToolButton separatorButtons;
		private StiPanel panel2;
		#endregion

		#region Methods
		public QueryPropertiesMSSQLForm() 
		{
			this.DoubleBuffered = true;
			InitializeComponent();
			if (!DesignMode)
			{
				this.Localize();
			}
		}

		private void Localize()
		{
			Text = StiLocalization.Get("QueryBuilder", "QueryProperties");
			bOk.Text = StiLocalization.Get("Buttons", "Ok");
			bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.checkboxTop = new StiCheckBox();
            this.textboxTop = new StiTextBox();
            this.checkboxTopPercent = new StiCheckBox();
            this.checkboxTopWithTies = new StiCheckBox();
            this.panel1 = new StiPanel();
            this.checkboxGroupByAll = new StiCheckBox();
            this.comboboxGroupByWith = new StiComboBox();
            this.label1 = new StiLabel();
            this.bOk = new StiButton();
            this.bCancel = new StiButton();
            this.panel2 = new StiPanel();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
			// 
			// checkboxTop
			// 
            this.checkboxTop.BackFill = ((Stimulsoft.Controls.StiFill)(4));
            this.checkboxTop.Location = new System.Drawing.Point(0, 2);
            this.checkboxTop.Name = "checkboxTop";
            this.checkboxTop.Size = new System.Drawing.Size(48, 24);
            this.checkboxTop.TabIndex = 0;
            this.checkboxTop.Text = "TOP";
            this.checkboxTop.CheckedChanged += new System.EventHandler(this.checkboxTop_CheckedChanged);
			// 
			// textboxTop
			// 
            this.textboxTop.Location = new System.Drawing.Point(63, 2);
            this.textboxTop.Name = "textboxTop";
            this.textboxTop.Size = new System.Drawing.Size(63, 24);
            this.textboxTop.TabIndex = 0;
            this.textboxTop.Text = "0";
			// 
			// checkboxTopPercent
			// 
            this.checkboxTopPercent.BackFill = ((Stimulsoft.Controls.StiFill)(4));
            this.checkboxTopPercent.Location = new System.Drawing.Point(132, 2);
            this.checkboxTopPercent.Name = "checkboxTopPercent";
            this.checkboxTopPercent.Size = new System.Drawing.Size(77, 24);
            this.checkboxTopPercent.TabIndex = 1;
            this.checkboxTopPercent.Text = "PERCENT";
			// 
			// checkboxTopWithTies
			// 
            this.checkboxTopWithTies.BackFill = ((Stimulsoft.Controls.StiFill)(4));
            this.checkboxTopWithTies.Location = new System.Drawing.Point(215, 2);
            this.checkboxTopWithTies.Name = "checkboxTopWithTies";
            this.checkboxTopWithTies.Size = new System.Drawing.Size(82, 24);
            this.checkboxTopWithTies.TabIndex = 2;
            this.checkboxTopWithTies.Text = "WITH TIES";
			// 
			// panel1
			// 
            this.panel1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.checkboxGroupByAll);
            this.panel1.Controls.Add(this.comboboxGroupByWith);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(373, 27);
            this.panel1.TabIndex = 1;
			// 
			// checkboxGroupByAll
			// 
            this.checkboxGroupByAll.BackFill = ((Stimulsoft.Controls.StiFill)(4));
            this.checkboxGroupByAll.Location = new System.Drawing.Point(72, 2);
            this.checkboxGroupByAll.Name = "checkboxGroupByAll";
            this.checkboxGroupByAll.Size = new System.Drawing.Size(45, 24);
            this.checkboxGroupByAll.TabIndex = 1;
            this.checkboxGroupByAll.Text = "ALL";
            this.checkboxGroupByAll.CheckedChanged += new System.EventHandler(this.CheckboxGroupByAll_CheckedChanged);
			// 
			// comboboxGroupByWith
			// 
            this.comboboxGroupByWith.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboboxGroupByWith.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxGroupByWith.FormattingEnabled = true;
            this.comboboxGroupByWith.Items.AddRange(new object[] {
            "(none)",
            "WITH CUBE",
            "WITH ROLLUP"});
            this.comboboxGroupByWith.Location = new System.Drawing.Point(123, 2);
            this.comboboxGroupByWith.Name = "comboboxGroupByWith";
            this.comboboxGroupByWith.Size = new System.Drawing.Size(250, 24);
            this.comboboxGroupByWith.TabIndex = 2;
            this.comboboxGroupByWith.SelectedIndexChanged += new System.EventHandler(this.ComboboxGroupByWith_SelectedIndexChanged);
			// 
			// label1
			// 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "GROUP BY";
			// 
			// bOk
			// 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.bOk.Location = new System.Drawing.Point(227, 12);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 26);
            this.bOk.TabIndex = 0;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bCancel.Location = new System.Drawing.Point(310, 12);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 26);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
            this.panel2.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.checkboxTop);
            this.panel2.Controls.Add(this.textboxTop);
            this.panel2.Controls.Add(this.checkboxTopPercent);
            this.panel2.Controls.Add(this.checkboxTopWithTies);
            this.panel2.Location = new System.Drawing.Point(12, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(373, 27);
            this.panel2.TabIndex = 0;
			// 
			// glButtons
			// 
            this.glButtons.Controls.Add(this.bOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.bCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 89);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(397, 50);
            this.glButtons.TabIndex = 2;
			// 
			// separatorButtons
			// 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(302, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 14;
			// 
			// QueryPropertiesMSSQLForm
			// 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(397, 139);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryPropertiesMSSQLForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query Properties";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);

		}

		protected override void LoadProps()
		{
			base.LoadProps();
			
			// Each cast throws InvalidCastException if the edited object or its extenders are not
			// the MSSQL types expected here.
			usq = (UnionSubQuery)obj;
			q = usq.QueryAST;
			e = (MSSQLSubQuerySelectExpressionExtender)q.Extender;
			g = (MSSQLGroupByListExtender)usq.SelectList.GroupByAST.Extender;
			checkboxTop.Checked = e.Top != null;
			if (e.Top != null)
			{
				// The TOP node's runtime type encodes PERCENT. Any node that is not
				// SQLSubQueryTopPercent is cast to SQLSubQueryTopRows.
				checkboxTopPercent.Checked = e.Top is SQLSubQueryTopPercent;
				if (checkboxTopPercent.Checked)
				{
					textboxTop.Text = ((SQLSubQueryTopPercent) e.Top).Count.Token;
				}
				else
				{
					textboxTop.Text = ((SQLSubQueryTopRows) e.Top).Count.Token;
				}
				checkboxTopWithTies.Checked = e.Top.WithTies != null;
			}

			// The handler is called directly so the TOP controls are enabled or disabled even when
			// setting Checked left the value unchanged and raised no event.
			checkboxTop_CheckedChanged(this, EventArgs.Empty);

            checkboxGroupByAll.Checked = g.All;
            // The index mapping must match the combo's item order: (none), WITH CUBE, WITH ROLLUP.
            // Any unknown value falls back to (none).
            switch (g.GroupWith)
            {
                case MSSQLGroupByWith.None:
                    comboboxGroupByWith.SelectedIndex = 0;
                    break;
                case MSSQLGroupByWith.Cube:
                    comboboxGroupByWith.SelectedIndex = 1;
                    break;
                case MSSQLGroupByWith.Rollup:
                    comboboxGroupByWith.SelectedIndex = 2;
                    break;
                default:
                    comboboxGroupByWith.SelectedIndex = 0;
                    break;
            }

            // GROUP BY ALL and GROUP BY WITH are mutually exclusive
            UpdateGroupByAvailability();
            ApplyDialectLimits();
		}

		private void ApplyDialectLimits()
		{
			// With a provider that is not MSSQLSyntaxProvider, every option stays visible.
			MSSQLSyntaxProvider mssql = this.sp as MSSQLSyntaxProvider;
			if (mssql == null) return;

			this.checkboxTopPercent.Visible = mssql.IsSupportTopPercent();
			this.checkboxTopWithTies.Visible = mssql.IsSupportTopWithTies();
			this.checkboxGroupByAll.Visible = mssql.IsSupportGroupByAll();
			this.comboboxGroupByWith.Visible = mssql.IsSupportGroupByWith();

			if (mssql.IsSupportGroupByAll() || mssql.IsSupportGroupByWith()) return;

			// no GROUP BY options are supported: hide the panel and shrink the form
			int panelsDelta = this.panel1.Top - this.panel2.Top;
			// Worked example: panel1 at Top 52 and panel2 at Top 12 give a delta of 40, so the
			// client height goes from 139 to 99.
			this.panel1.Visible = false;
			this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - panelsDelta);
		}

		protected override void SaveProps()
		{
			base.SaveProps();

			// A new TOP node is built from the text on every save. The text is copied verbatim as
			// the count token and relies on CheckCanClose having parsed it.
			if (checkboxTop.Checked)
			{
				SQLSubQueryTopPart top;
				if (checkboxTopPercent.Checked)
				{
					SQLSubQueryTopPercent t = new SQLSubQueryTopPercent(e.SyntaxProvider);
					t.Count = new AstTokenNumber(e.SyntaxProvider);
					t.Count.Token = textboxTop.Text;
					top = t;
				}
				else
				{
					SQLSubQueryTopRows t = new SQLSubQueryTopRows(e.SyntaxProvider);
					t.Count = new AstTokenNumber(e.SyntaxProvider);
					t.Count.Token = textboxTop.Text;
					top = t;
				}
				if (checkboxTopWithTies.Checked)
				{
					if (top.WithTies == null)
					{
						top.WithTies = new SQLSubQueryTopWithTies(this.sp);
					}
				}
				else
				{
					top.WithTies = null;
				}

				// Need to verify whether current value of e.Top matches
				// the type of newly created ast (top). In this case
				// it will be revrited.
				//
				// If current value of e.Top is null,
				// we assign 'top' to e.Top.
				if (e.Top == null) e.Top = top;
				else
				{
					// Current value of e.Top is not compatible
					// with newly created ast (top).
					// In this case it will be rewrited.
					if (e.Top.GetType() != top.GetType()) e.Top = top;
					else e.Top.Assign(top);
				}
			}
			else 
			{
				// Unchecking TOP drops the whole clause, including its count and WITH TIES, even
				// though the disabled controls still show those values.
				e.Top = null;
			}

            g.All = checkboxGroupByAll.Checked;
            // Uses the same index mapping as LoadProps, so both switches must change together if
            // the combo items change.
            switch (comboboxGroupByWith.SelectedIndex)
            {
                case 0:
                    g.GroupWith = MSSQLGroupByWith.None;
                    break;
                case 1:
                    g.GroupWith = MSSQLGroupByWith.Cube;
                    break;
                case 2:
                    g.GroupWith = MSSQLGroupByWith.Rollup;
                    break;
                default:
                    g.GroupWith = MSSQLGroupByWith.None;
                    break;
            }
		}

		protected override void CheckCanClose()
		{
			base.CheckCanClose();

			// The parse results are discarded. Parse throws on text that is not a number or is out
			// of range. PERCENT accepts a decimal such as "12.5" in the current culture, while row
			// counts must be an Int32 such as "10".
			if (checkboxTop.Checked)
			{
				if (checkboxTopPercent.Checked)
					Double.Parse(textboxTop.Text);
				else
					Int32.Parse(textboxTop.Text);
			}
		}

		#endregion

		private void checkboxTop_CheckedChanged(object sender, EventArgs e)
		{
			// Disabled controls keep their checked state. SaveProps reads them only when TOP is
			// checked.
			textboxTop.Enabled = checkboxTop.Checked;
			checkboxTopPercent.Enabled = checkboxTop.Checked;
			checkboxTopWithTies.Enabled = checkboxTop.Checked;
		}

        private void UpdateGroupByAvailability()
        {
            bool hasWith = comboboxGroupByWith.SelectedIndex > 0;
            bool hasAll = checkboxGroupByAll.Checked;

            // A WITH choice disables ALL, and a checked ALL disables the combo. If both were
            // loaded as set, both stay enabled so the user can clear one.
            checkboxGroupByAll.Enabled = !hasWith || hasAll;
            comboboxGroupByWith.Enabled = !hasAll || hasWith;
        }

        private void CheckboxGroupByAll_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGroupByAvailability();
        }

        private void ComboboxGroupByWith_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGroupByAvailability();
        }
	}
}
