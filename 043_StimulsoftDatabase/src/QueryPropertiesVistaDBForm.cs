/*
 * Lets a dialog edit a union subquery's SELECT mode and its TOP row count. LoadProps reads the
 * mode into three radio buttons, and reads the extender's Top into the TOP check box and text box.
 * It keeps q and the extender e for SaveProps, which writes both values back. CheckCanClose parses
 * the count only while TOP is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	public class QueryPropertiesVistaDBForm : BasePropertiesForm
	{
        #region Fields
        private System.ComponentModel.IContainer components;

        private UnionSubQuery usq;
        private SQLSubQuerySelectExpression q;
        private MSSQLSubQuerySelectExpressionExtender e;
        private Stimulsoft.Controls.StiButton bOk;
        private Stimulsoft.Controls.StiGroupBox groupBox1;
        private Stimulsoft.Controls.StiRadioButton rbAll;
        private Stimulsoft.Controls.StiRadioButton rbDistinct;
        private Stimulsoft.Controls.StiRadioButton rbNone;
        private Stimulsoft.Controls.StiGroupBox groupBox2;
        private Stimulsoft.Controls.StiCheckBox cbTop;
        private Stimulsoft.Controls.StiTextBox eTop;
        private Controls.StiButtonPanel glButtons;
        private Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiButton bCancel;
        #endregion

		public QueryPropertiesVistaDBForm()
		{
            this.DoubleBuffered = true;
			InitializeComponent();
			if (!DesignMode) Localize();
		}

        #region Methods
        private void Localize()
		{
            this.Text = Base.Localization.StiLocalization.Get("QueryBuilder", "QueryProperties");

            this.bOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.bCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.bOk = new Controls.StiButton();
            this.bCancel = new Controls.StiButton();
            this.groupBox1 = new Controls.StiGroupBox();
            this.rbAll = new Controls.StiRadioButton();
            this.rbDistinct = new Controls.StiRadioButton();
            this.rbNone = new Controls.StiRadioButton();
            this.groupBox2 = new Controls.StiGroupBox();
            this.eTop = new Controls.StiTextBox();
            this.cbTop = new Controls.StiCheckBox();
            this.glButtons = new Controls.StiButtonPanel();
            this.separatorButtons = new Controls.StiToolButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Dock = DockStyle.Right;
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
            this.bCancel.Dock = DockStyle.Right;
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
            this.cbTop.BackFill = Stimulsoft.Controls.StiFill.AliceBlue;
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
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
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
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Query Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		protected override void LoadProps()
		{
			base.LoadProps ();

			this.usq = (UnionSubQuery)obj;
            q = usq.QueryAST;
            
            if (q.SelectMode != null)
            {
                if (q.SelectMode as SQLSubQuerySelectModeAll != null)
                    this.rbAll.Checked = true;
                else if (q.SelectMode as SQLSubQuerySelectModeDistinct != null)
                    this.rbDistinct.Checked = true;
                else
                    this.rbNone.Checked = true;
            }
            else
                this.rbNone.Checked = true;

			// The cast requires q.Extender to be an MSSQLSubQuerySelectExpressionExtender, and any
			// other type throws InvalidCastException.
			this.e = (MSSQLSubQuerySelectExpressionExtender)q.Extender;
			this.cbTop.Checked = e.Top != null;
			// The count text is copied only for SQLSubQueryTopRows; any other Top type leaves TOP
			// checked with the text box at its designer value of "0".
			if (e.Top is SQLSubQueryTopRows) this.eTop.Text = ((SQLSubQueryTopRows)e.Top).Count.Token;
			
			// Setting Checked raises CheckedChanged only when the value changes, so if TOP stays
			// unchecked, eTop's enabled state would not be updated; this direct call syncs it in
			// every case.
			cbTop_CheckedChanged(this, EventArgs.Empty);
		}

		protected override void SaveProps()
		{
			base.SaveProps ();

			if (this.rbDistinct.Checked)
				q.SelectMode = new SQLSubQuerySelectModeDistinct (sp);
			else if (this.rbAll.Checked)
				q.SelectMode = new SQLSubQuerySelectModeAll (sp);
			else q.SelectMode = null;

			if (this.cbTop.Checked)
			{
				// The new TOP node carries eTop.Text unchanged as its number token.
				SQLSubQueryTopPart subQueryTopPart = new SQLSubQueryTopRows (e.SyntaxProvider);
				((SQLSubQueryTopRows)subQueryTopPart).Count = new AstTokenNumber (e.SyntaxProvider);
				((SQLSubQueryTopRows)subQueryTopPart).Count.Token = this.eTop.Text;

				// A Top of the same runtime type is updated in place through Assign, so the
				// existing object is kept. A missing Top, or one of a different SQLSubQueryTopPart
				// subclass, is replaced by the new node.
				if (e.Top == null)
					e.Top = subQueryTopPart;
				else if (e.Top.GetType () != subQueryTopPart.GetType ())
					e.Top = subQueryTopPart;
				else e.Top.Assign (subQueryTopPart);
			}
			else e.Top = null;
		}

		protected override void CheckCanClose()
		{
			base.CheckCanClose ();
			
			// int.Parse throws for text that is not a whole number within Int32 range, such as
			// "ten" or "3000000000". The parsed value itself is discarded.
			if (cbTop.Checked)
				int.Parse(eTop.Text);
		}

		private void cbTop_CheckedChanged(object sender, EventArgs e)
		{
			eTop.Enabled = cbTop.Checked;
		}
        #endregion
	}
}
