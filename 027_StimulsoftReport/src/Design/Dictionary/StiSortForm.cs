/*
 * A fixed dialog that asks for a sort direction and whether to sort automatically; the caller
 * reads the public rbAsc, rbDesc and cbAutoSort after it closes. Ascending and auto sort start
 * checked. Ok and Cancel carry DialogResult OK and Cancel and are the form's accept and cancel
 * buttons, so Enter and Escape end the dialog with those results.
 */
namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiSortForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilButton;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Stimulsoft.Controls.StiGroupLine glButtons;

		#region Methods
		public StiSortForm()
		{
			this.InitializeComponent();
			if (!this.DesignMode)
			{
				// Replaces the designer's placeholder captions with localized texts; skipped in
				// design mode so the form designer keeps the literals.
				this.Localize();
			}
		}

		private void Localize()
		{
			this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Sort");
			this.rbAsc.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Ascending");
			this.rbDesc.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Descending");
			this.gbOrder.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "SortOrder");
			this.cbAutoSort.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "AutoSort");
			this.btOk.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the ImageList, so disposing it releases that list.
			if (disposing && components != null) 
				components.Dispose();
			
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.ilButton = new System.Windows.Forms.ImageList(this.components);
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.gbOrder = new System.Windows.Forms.GroupBox();
			this.rbDesc = new System.Windows.Forms.RadioButton();
			this.rbAsc = new System.Windows.Forms.RadioButton();
			this.cbAutoSort = new System.Windows.Forms.CheckBox();
			this.glButtons.SuspendLayout();
			this.gbOrder.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.Location = new System.Drawing.Point(115, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(195, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// ilButton
			// 
			this.ilButton.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButton.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButton.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// errorProvider
			// 
			this.errorProvider.DataMember = null;
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btOk,
																					this.btCancel});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 103);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(277, 40);
			this.glButtons.TabIndex = 5;
			// 
			// gbOrder
			// 
			this.gbOrder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.gbOrder.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.rbDesc,
																				  this.rbAsc});
			this.gbOrder.Location = new System.Drawing.Point(8, 8);
			this.gbOrder.Name = "gbOrder";
			this.gbOrder.Size = new System.Drawing.Size(263, 64);
			this.gbOrder.TabIndex = 6;
			this.gbOrder.TabStop = false;
			this.gbOrder.Text = "Order";
			// 
			// rbDesc
			// 
			this.rbDesc.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.rbDesc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbDesc.Location = new System.Drawing.Point(8, 40);
			this.rbDesc.Name = "rbDesc";
			this.rbDesc.Size = new System.Drawing.Size(247, 16);
			this.rbDesc.TabIndex = 2;
			this.rbDesc.Text = "Desc";
			// 
			// rbAsc
			// 
			this.rbAsc.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.rbAsc.Checked = true;
			this.rbAsc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbAsc.Location = new System.Drawing.Point(8, 16);
			this.rbAsc.Name = "rbAsc";
			this.rbAsc.Size = new System.Drawing.Size(247, 16);
			this.rbAsc.TabIndex = 1;
			this.rbAsc.TabStop = true;
			this.rbAsc.Text = "Asc";
			// 
			// cbAutoSort
			// 
			this.cbAutoSort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbAutoSort.Checked = true;
			this.cbAutoSort.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAutoSort.Location = new System.Drawing.Point(24, 72);
			this.cbAutoSort.Name = "cbAutoSort";
			this.cbAutoSort.Size = new System.Drawing.Size(247, 24);
			this.cbAutoSort.TabIndex = 7;
			this.cbAutoSort.Text = "Auto Sort";
			// 
			// StiSortForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(277, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cbAutoSort,
																		  this.gbOrder,
																		  this.glButtons});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSortForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sort";
			this.glButtons.ResumeLayout(false);
			this.gbOrder.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		private void btOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion
		public System.Windows.Forms.RadioButton rbDesc;
		public System.Windows.Forms.RadioButton rbAsc;
		public System.Windows.Forms.CheckBox cbAutoSort;
		private System.Windows.Forms.GroupBox gbOrder;
	}
}
