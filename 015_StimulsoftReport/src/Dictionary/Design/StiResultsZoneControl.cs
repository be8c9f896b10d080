/*
 * Lets the user pick a column from a tree view box and an aggregate function from a list, and
 * suggests a name for the result. Label texts are localized at run time only. Choosing a function,
 * or the DropUp event of the column box, calls UpdateName. It builds a suggestion from both
 * choices but overwrites the name box only while that box is empty or still holds the previous
 * suggestion, which is kept in prevValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dictionary.Design
{
	public class StiResultsZoneControl : Stimulsoft.Report.Controls.StiZoneControl
	{
		private System.Windows.Forms.ImageList ilButton;
        private IContainer components;
        private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelColumn;
		private System.Windows.Forms.Label labelFunction;
		public Stimulsoft.Controls.StiTreeViewBox comboBoxColumn;
		public System.Windows.Forms.ComboBox comboBoxFunction;
		public System.Windows.Forms.TextBox textBoxName;
        /// <summary>
        /// The last name UpdateName wrote, used to tell its own suggestion apart from text the user
        /// typed.
        /// </summary>
        private string prevValue;

		public StiResultsZoneControl()
		{
			InitializeComponent();

            if (!this.DesignMode)
                Localize();
		}

        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            this.labelFunction.Text = StiLocalization.Get("PropertyMain", "AggregateFunction");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
        }

		protected override void Dispose(bool disposing)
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
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelName = new System.Windows.Forms.Label();
            this.labelColumn = new System.Windows.Forms.Label();
            this.comboBoxColumn = new Stimulsoft.Controls.StiTreeViewBox();
            this.ilButton = new System.Windows.Forms.ImageList(this.components);
            this.comboBoxFunction = new System.Windows.Forms.ComboBox();
            this.labelFunction = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Location = new System.Drawing.Point(344, 8);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(104, 16);
            this.labelName.TabIndex = 16;
            this.labelName.Text = "Name";
            this.labelName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // labelColumn
            // 
            this.labelColumn.BackColor = System.Drawing.Color.Transparent;
            this.labelColumn.Location = new System.Drawing.Point(8, 8);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(136, 16);
            this.labelColumn.TabIndex = 14;
            this.labelColumn.Text = "Column";
            this.labelColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // comboBoxColumn
            // 
            this.comboBoxColumn.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxColumn.DropDownWidth = 400;
            this.comboBoxColumn.Flat = false;
            this.comboBoxColumn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxColumn.Location = new System.Drawing.Point(8, 24);
            this.comboBoxColumn.MaxDropDownHeight = 300;
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.Size = new System.Drawing.Size(216, 21);
            this.comboBoxColumn.TabIndex = 0;
            this.comboBoxColumn.DropUp += new System.EventHandler(this.comboBoxColumn_DropUp);
            // 
            // ilButton
            // 
            this.ilButton.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButton.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButton.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // comboBoxFunction
            // 
            this.comboBoxFunction.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFunction.DropDownWidth = 150;
            this.comboBoxFunction.Location = new System.Drawing.Point(224, 24);
            this.comboBoxFunction.MaxDropDownItems = 20;
            this.comboBoxFunction.Name = "comboBoxFunction";
            this.comboBoxFunction.Size = new System.Drawing.Size(112, 21);
            this.comboBoxFunction.TabIndex = 1;
            this.comboBoxFunction.SelectedIndexChanged += new System.EventHandler(this.comboBoxFunction_SelectedIndexChanged);
            // 
            // labelFunction
            // 
            this.labelFunction.BackColor = System.Drawing.Color.Transparent;
            this.labelFunction.Location = new System.Drawing.Point(224, 8);
            this.labelFunction.Name = "labelFunction";
            this.labelFunction.Size = new System.Drawing.Size(112, 16);
            this.labelFunction.TabIndex = 29;
            this.labelFunction.Text = "Function";
            this.labelFunction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(336, 24);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(184, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.Text = "";
            // 
            // StiTotalsZoneControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.textBoxName,
                        this.comboBoxFunction,
                        this.labelFunction,
                        this.comboBoxColumn,
                        this.labelName,
                        this.labelColumn});
            this.Name = "StiTotalsZoneControl";
            this.Size = new System.Drawing.Size(528, 56);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Clicking any of the three labels moves focus to the zone control itself.
		/// </summary>
		private void lbCondition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Focus();
		}

		/// <summary>
		/// The localized word in square brackets, meaning no choice; UpdateName compares both combo
		/// texts against it.
		/// </summary>
		private string No
		{
			get
			{
				return "[" + StiLocalization.Get("Report", "No") + "]";
			}
		}

		/// <summary>
		/// Example: column Sales with function Sum gives "Sales.Sum", column Sales alone gives
		/// "Sales", and with both set to No the name is left unchanged.
		/// </summary>
		private void UpdateName()
		{
            string newValue = string.Empty;
            if (comboBoxColumn.Text != No && comboBoxFunction.Text != No)
            {
                newValue = string.Format("{0}.{1}", comboBoxColumn.Text, comboBoxFunction.Text);
            }
            else if (comboBoxColumn.Text != No)
            {
                newValue = comboBoxColumn.Text;
            }
            else if (comboBoxFunction.Text != No)
            {
                newValue = comboBoxFunction.Text;
            }
            else return;

            // An empty or whitespace-only name is replaced; a name the user edited no longer
            // equals prevValue, so it is kept.
            if (textBoxName.Text.Trim().Length == 0 || textBoxName.Text == this.prevValue)
            {
                textBoxName.Text = newValue;
                this.prevValue = newValue;
            }
		}

		private void comboBoxFunction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateName();
		}

		private void comboBoxColumn_DropUp(object sender, System.EventArgs e)
		{
			UpdateName();			
		}
	}
}
