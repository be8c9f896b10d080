/*
 * Shows and edits the SELECT mode and the TOP row count of the select expression of the union
 * subquery held in the base form's object. LoadProps copies the expression's select mode into the
 * radio buttons and its TOP part into the check box and text box. SaveProps writes the choices
 * back, and CheckCanClose parses the TOP text before the dialog may close. SaveProps uses the
 * expression and extender fields that LoadProps stores.
 */
namespace Stimulsoft.Database
{
	#region Using

	using System;
using Stimulsoft.Base.Localization;

	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Stimulsoft.Controls;
	#endregion

	public class QueryPropertiesVistaDBForm : BasePropertiesForm
	{
		#region Properties
			private System.ComponentModel.IContainer components;
			private UnionSubQuery usq;
			private SQLSubQuerySelectExpression q;
			private MSSQLSubQuerySelectExpressionExtender e;
			#endregion

		private Stimulsoft.Controls.StiButton bOk;
		private Stimulsoft.Controls.StiGroupBox groupBox1;
		private Stimulsoft.Controls.StiRadioButton rbAll;
		private Stimulsoft.Controls.StiRadioButton rbDistinct;
		private Stimulsoft.Controls.StiRadioButton rbNone;
		private Stimulsoft.Controls.StiGroupBox groupBox2;
		private Stimulsoft.Controls.StiCheckBox cbTop;
		private Stimulsoft.Controls.StiTextBox eTop;
		private Stimulsoft.Controls.StiButtonPanel glButtons;
		private Stimulsoft.Controls.StiToolButton separatorButtons;
		private Stimulsoft.Controls.StiButton bCancel;
		#region Constructor
		public QueryPropertiesVistaDBForm()
		{
			this.DoubleBuffered = true;

			//
			// Required designer support
			//
			InitializeComponent();

			//
			// Localization
			//
			if (!this.DesignMode) Localize();
		}

		private void Localize()
		{
			this.Text = StiLocalization.Get("QueryBuilder", "QueryProperties");
			this.bOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code
		private void InitializeComponent()
		{
            this.bOk = new Stimulsoft.Controls.StiButton();
            this.bCancel = new Stimulsoft.Controls.StiButton();
            this.groupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.rbAll = new Stimulsoft.Controls.StiRadioButton();
            this.rbDistinct = new Stimulsoft.Controls.StiRadioButton();
            this.rbNone = new Stimulsoft.Controls.StiRadioButton();
            this.groupBox2 = new Stimulsoft.Controls.StiGroupBox();
            this.eTop = new Stimulsoft.Controls.StiTextBox();
            this.cbTop = new Stimulsoft.Controls.StiCheckBox();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.bOk.Location = new System.Drawing.Point(110, 12);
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
            this.bCancel.Location = new System.Drawing.Point(193, 12);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 26);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.rbAll);
            this.groupBox1.Controls.Add(this.rbDistinct);
            this.groupBox1.Controls.Add(this.rbNone);
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 105);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SELECT";
            // 
            // rbAll
            // 
            this.rbAll.Location = new System.Drawing.Point(12, 71);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(44, 24);
            this.rbAll.TabIndex = 2;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "ALL";
            // 
            // rbDistinct
            // 
            this.rbDistinct.Location = new System.Drawing.Point(12, 45);
            this.rbDistinct.Name = "rbDistinct";
            this.rbDistinct.Size = new System.Drawing.Size(75, 24);
            this.rbDistinct.TabIndex = 1;
            this.rbDistinct.TabStop = true;
            this.rbDistinct.Text = "DISTINCT";
            // 
            // rbNone
            // 
            this.rbNone.Location = new System.Drawing.Point(12, 19);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(59, 24);
            this.rbNone.TabIndex = 0;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "Default";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.eTop);
            this.groupBox2.Controls.Add(this.cbTop);
            this.groupBox2.Location = new System.Drawing.Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(256, 57);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // eTop
            // 
            this.eTop.Location = new System.Drawing.Point(74, 16);
            this.eTop.Name = "eTop";
            this.eTop.Size = new System.Drawing.Size(64, 24);
            this.eTop.TabIndex = 1;
            this.eTop.Text = "0";
            // 
            // cbTop
            // 
            this.cbTop.BackFill = StiFill.Background;
            this.cbTop.Location = new System.Drawing.Point(12, 16);
            this.cbTop.Name = "cbTop";
            this.cbTop.Size = new System.Drawing.Size(48, 24);
            this.cbTop.TabIndex = 0;
            this.cbTop.Text = "TOP";
            this.cbTop.CheckedChanged += new System.EventHandler(this.cbTop_CheckedChanged);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.bOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.bCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 188);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(280, 50);
            this.glButtons.TabIndex = 2;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(185, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 14;
            // 
            // QueryPropertiesVistaDBForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(280, 238);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryPropertiesVistaDBForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#region Methods
		protected override void LoadProps()
		{
			base.LoadProps ();

			this.usq = (UnionSubQuery)this.obj;
			this.q = this.usq.QueryAST;

			if (this.q.SelectMode != null)
			{
				if (this.q.SelectMode is SQLSubQuerySelectModeAll) this.rbAll.Checked = true;
				else if (this.q.SelectMode is SQLSubQuerySelectModeDistinct) this.rbDistinct.Checked = true;
				else this.rbNone.Checked = true;
			}
			else this.rbNone.Checked = true;

			// The cast throws InvalidCastException if the expression carries any other extender
			// type.
			this.e = (MSSQLSubQuerySelectExpressionExtender)this.q.Extender;

			this.cbTop.Checked = e.Top != null;
			if (e.Top != null)
			{
				// Only a row count top part fills eTop. Any other top part type leaves the
				// default text.
				SQLSubQueryTopRows topRows = this.e.Top as SQLSubQueryTopRows;
				if (topRows != null) this.eTop.Text = topRows.Count.Token;
			}
			// Setting Checked to the value it already has raises no CheckedChanged, so the handler
			// is called directly to bring eTop's enabled state in line.
			this.cbTop_CheckedChanged(this, EventArgs.Empty);
		}

		protected override void SaveProps()
		{
			base.SaveProps ();

			if (this.rbDistinct.Checked) this.q.SelectMode = new SQLSubQuerySelectModeDistinct(this.sp);
			else if (this.rbAll.Checked) this.q.SelectMode = new SQLSubQuerySelectModeAll(this.sp);
			else this.q.SelectMode = null;

			if (this.cbTop.Checked)
			{
				SQLSubQueryTopRows rows = new SQLSubQueryTopRows(e.SyntaxProvider);
				rows.Count = new AstTokenNumber(e.SyntaxProvider);
				rows.Count.Token = this.eTop.Text;

				SQLSubQueryTopPart newTop = rows;

				// An existing TOP part of the same type is updated through Assign. A missing one,
				// or one of another type, is replaced by the new row count part.
				if (this.e.Top == null) e.Top = newTop;
				else if (e.Top.GetType() != newTop.GetType()) e.Top = newTop;
				else e.Top.Assign(newTop);
			}
			else this.e.Top = null;
		}

		protected override void CheckCanClose()
		{
			base.CheckCanClose();

			if (this.cbTop.Checked) 
			{
				// For non-numeric text such as "ten", or a value beyond Int32, int.Parse throws;
				// the result is not used.
				int.Parse(this.eTop.Text);
			}
		}
		#endregion

		#region Event Handlers
		private void cbTop_CheckedChanged(object sender, EventArgs e)
		{
			this.eTop.Enabled = cbTop.Checked;
		}
		#endregion
	}

}
