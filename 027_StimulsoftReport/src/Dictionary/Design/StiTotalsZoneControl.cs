/*
 * Builds one row of a designer zone with a column picker, an aggregate-function list and a name
 * box, and proposes a name from what is picked. Changing the function selection, or the column
 * picker's DropUp event, runs UpdateName. It writes the name box only while that box is blank or
 * still holds the last proposal, which prevValue records. The constructor lays out the controls
 * first and then localizes the label texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiTotalsZoneControl : StiZoneControl
    {
        #region Fields
        /// <summary>
        /// The last name UpdateName wrote; if the name box still equals it, the name counts as
        /// generated and may be replaced.
        /// </summary>
        private string prevValue = null;
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelColumn.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Column");
            this.labelFunction.Text = Base.Localization.StiLocalization.Get("PropertyMain", "AggregateFunction");
            this.labelName.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Name");
        }

        /// <summary>
        /// Localized "none" entry in brackets; a picker whose text equals it is treated as
        /// unselected.
        /// </summary>
        private string No
        {
            get
            {
                return "[" + Base.Localization.StiLocalization.Get("Report", "No") + "]";
            }
        }

        private void UpdateName()
        {
            string newValue = string.Empty;

            // Column "Amount" with function "Sum" gives "Amount_Sum". Only one picked gives that
            // text alone. Neither picked returns early and leaves the name as it is.
            if ((this.comboBoxColumn.Text != No) && (this.comboBoxFunction.Text != No))
            {
                newValue = this.comboBoxColumn.Text + "_" + this.comboBoxFunction.Text;
            }
            else if (this.comboBoxColumn.Text != No)
            {
                newValue = this.comboBoxColumn.Text;
            }
            else if (this.comboBoxFunction.Text != No)
            {
                newValue = this.comboBoxFunction.Text;
            }
            else
            {
                return;
            }


            // A name the user typed differs from prevValue and is not blank, so later selection
            // changes leave it alone.
            if ((this.textBoxName.Text.Trim().Length == 0) || (this.textBoxName.Text == this.prevValue))
            {
                this.textBoxName.Text = newValue;
                this.prevValue = newValue;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Clicking any of the three labels moves focus to the zone control itself.
        /// </summary>
        private void LabelCondition_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void ComboBoxFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateName();
        }

        private void ComboBoxColumn_DropUp(object sender, EventArgs e)
        {
            this.UpdateName();
        }
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components = null;
        private ImageList ilButton;
        private StiHitTestVisibleLabel labelName;
        private StiHitTestVisibleLabel labelColumn;
        private StiHitTestVisibleLabel labelFunction;
        public StiTreeViewBox comboBoxColumn;
        public StiComboBox comboBoxFunction;
        public StiTextBox textBoxName;
        #endregion

        #region Methods.ComponentModel
        protected override void Dispose(bool disposing)
        {
            // components owns ilButton, so it is disposed with this container.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelName = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelColumn = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.comboBoxColumn = new Stimulsoft.Controls.StiTreeViewBox();
            this.ilButton = new System.Windows.Forms.ImageList(this.components);
            this.comboBoxFunction = new Stimulsoft.Controls.StiComboBox();
            this.labelFunction = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.textBoxName = new Stimulsoft.Controls.StiTextBox();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(339, 8);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(108, 17);
            this.labelName.TabIndex = 16;
            this.labelName.Text = "Name";
            this.labelName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelCondition_MouseDown);
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new System.Drawing.Point(12, 8);
            this.labelColumn.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(132, 17);
            this.labelColumn.TabIndex = 14;
            this.labelColumn.Text = "Column";
            this.labelColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelCondition_MouseDown);
            // 
            // comboBoxColumn
            // 
            this.comboBoxColumn.DropDownWidth = 400;
            this.comboBoxColumn.Location = new System.Drawing.Point(12, 25);
            this.comboBoxColumn.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxColumn.MaxDropDownHeight = 300;
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.Size = new System.Drawing.Size(202, 24);
            this.comboBoxColumn.TabIndex = 0;
            this.comboBoxColumn.DropUp += new System.EventHandler(this.ComboBoxColumn_DropUp);
            // 
            // ilButton
            // 
            this.ilButton.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilButton.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButton.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // comboBoxFunction
            // 
            this.comboBoxFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFunction.DropDownWidth = 150;
            this.comboBoxFunction.Location = new System.Drawing.Point(222, 25);
            this.comboBoxFunction.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxFunction.MaxDropDownItems = 20;
            this.comboBoxFunction.Name = "comboBoxFunction";
            this.comboBoxFunction.Size = new System.Drawing.Size(108, 24);
            this.comboBoxFunction.TabIndex = 1;
            this.comboBoxFunction.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFunction_SelectedIndexChanged);
            // 
            // labelFunction
            // 
            this.labelFunction.Location = new System.Drawing.Point(222, 8);
            this.labelFunction.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFunction.Name = "labelFunction";
            this.labelFunction.Size = new System.Drawing.Size(112, 17);
            this.labelFunction.TabIndex = 29;
            this.labelFunction.Text = "Function";
            this.labelFunction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelCondition_MouseDown);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxName.Location = new System.Drawing.Point(339, 25);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(178, 24);
            this.textBoxName.TabIndex = 2;
            // 
            // StiTotalsZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.comboBoxFunction);
            this.Controls.Add(this.labelFunction);
            this.Controls.Add(this.comboBoxColumn);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelColumn);
            this.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.Name = "StiTotalsZoneControl";
            this.ShowClose = true;
            this.Size = new System.Drawing.Size(528, 58);
            this.ResumeLayout(false);
        }
        #endregion

        public StiTotalsZoneControl()
        {
            this.InitializeComponent();
            // In design mode the labels keep the literal texts set in InitializeComponent.
            if (this.DesignMode) return;

            this.Localize();
        }
    }
}
