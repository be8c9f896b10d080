/*
 * Lets a dialog edit the SELECT mode of a union subquery through three radio buttons. LoadProps
 * casts the edited object to UnionSubQuery, keeps its QueryAST in q and checks the button that
 * matches the current mode. SaveProps builds a new mode object from the checked button and writes
 * it back, so it relies on LoadProps having set q first.
 */
namespace Stimulsoft.Database
{
	public class QueryPropertiesSQL92Form : BasePropertiesForm
	{
        #region Fields
		private UnionSubQuery usq;
        private SQLSubQuerySelectExpression q;

        private Stimulsoft.Controls.StiButton bOk;
        private Stimulsoft.Controls.StiButton bCancel;
        private Stimulsoft.Controls.StiGroupBox groupBoxSelect;
        private Stimulsoft.Controls.StiRadioButton rbNone;
		private Stimulsoft.Controls.StiRadioButton rbDistinct;
		private Stimulsoft.Controls.StiRadioButton rbAll;
        private Controls.StiButtonPanel glButtons;
        private Controls.StiToolButton separatorButtons;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = Base.Localization.StiLocalization.Get("QueryBuilder", "QueryProperties");

            this.bOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.bCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }

		protected override void LoadProps()
		{
			base.LoadProps ();

			usq = (UnionSubQuery)this.obj;
            q = usq.QueryAST;		

			// A null SelectMode makes both `as` casts give null, so it falls through to Default,
			// as does any other mode type.
			if (q.SelectMode as SQLSubQuerySelectModeAll != null)
				rbAll.Checked = true;
			else if (q.SelectMode as SQLSubQuerySelectModeDistinct != null)
				rbDistinct.Checked = true;
			else
				rbNone.Checked = true;
		}

		protected override void SaveProps()
		{
			base.SaveProps ();

			// Default writes null rather than a mode object, so a query that had no mode still has
			// none after a load and save.
			if (rbDistinct.Checked)
				q.SelectMode = new SQLSubQuerySelectModeDistinct (sp);
			else if (rbAll.Checked)
				q.SelectMode = new SQLSubQuerySelectModeAll (sp);
			else q.SelectMode = null;
		}
        #endregion

        #region Methods.Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bOk = new Stimulsoft.Controls.StiButton();
            this.bCancel = new Stimulsoft.Controls.StiButton();
            this.groupBoxSelect = new Stimulsoft.Controls.StiGroupBox();
            this.rbNone = new Stimulsoft.Controls.StiRadioButton();
            this.rbDistinct = new Stimulsoft.Controls.StiRadioButton();
            this.rbAll = new Stimulsoft.Controls.StiRadioButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupBoxSelect.SuspendLayout();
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
            // 
            // groupBoxSelect
            // 
            this.groupBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSelect.Controls.Add(this.rbNone);
            this.groupBoxSelect.Controls.Add(this.rbDistinct);
            this.groupBoxSelect.Controls.Add(this.rbAll);
            this.groupBoxSelect.Location = new System.Drawing.Point(12, 8);
            this.groupBoxSelect.Name = "groupBoxSelect";
            this.groupBoxSelect.Size = new System.Drawing.Size(256, 105);
            this.groupBoxSelect.TabIndex = 0;
            this.groupBoxSelect.TabStop = false;
            this.groupBoxSelect.Text = "SELECT";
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
            // rbDistinct
            // 
            this.rbDistinct.Location = new System.Drawing.Point(12, 45);
            this.rbDistinct.Name = "rbDistinct";
            this.rbDistinct.Size = new System.Drawing.Size(75, 24);
            this.rbDistinct.TabIndex = 1;
            this.rbDistinct.TabStop = true;
            this.rbDistinct.Text = "DISTINCT";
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
            // glButtons
            // 
            this.glButtons.Controls.Add(this.bOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.bCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 124);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(280, 50);
            this.glButtons.TabIndex = 1;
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
            // QueryPropertiesSQL92Form
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(280, 174);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.groupBoxSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryPropertiesSQL92Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Query Properties";
            this.groupBoxSelect.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Ctor
        public QueryPropertiesSQL92Form()
        {
            this.DoubleBuffered = true;
            // Localize must come after InitializeComponent, because it relabels bOk and bCancel,
            // which only exist once InitializeComponent has created them.
            InitializeComponent();
            if (!DesignMode)Localize();
        }
        #endregion
	}
}
