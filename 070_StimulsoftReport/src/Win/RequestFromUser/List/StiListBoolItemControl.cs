/*
 * A list row for picking one boolean value, made of a two-item drop-down and a remove button. The
 * constructor sets the starting choice from the dialog info item. It then lets global handlers
 * change the drop-down's width and moves the button and the row's right edge to fit. Value reports
 * the choice as a bool. The remove button passes the row to the owning list through the shared
 * ButtonListInfo.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DataVisualization.DataGrid;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Engine;

#endregion Using directives

namespace Stimulsoft.Report.Win.RequestFromUser.List
{
    [ToolboxItem(false)]
    public class StiListBoolItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;

        private System.ComponentModel.Container components = null;
        private Button btRemove;
        private ComboBox comboBox;
        #endregion

        #region IStiListItemControl
        public object Value
        {
            get
            {
                // "True" is item 0 in InitializeComponent, so any other index gives false,
                // including -1 when nothing is selected.
                return this.comboBox.SelectedIndex == 0;
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.comboBox.Focus();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, EventArgs e)
        {
            // The row does not remove itself; it passes itself to the list control held in the
            // ButtonListInfo it was built with.
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        public StiListBoolItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem) 
        {
            this.btInfo = btInfo;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // An info item that is not a boolean one starts the row on False (index 1).
            if (infoItem is StiBoolDialogInfoItem)
            {
                this.comboBox.SelectedIndex = ((StiBoolDialogInfoItem)infoItem).Key ? 0 : 1;
            }
            else
            {
                this.comboBox.SelectedIndex = 1;
            }

            //NewRequestFromUserDialog            
            StiNewRequestFromUserDialogCreatingEventArgs e = new StiNewRequestFromUserDialogCreatingEventArgs(btInfo.variable, this.comboBox.Width);
            // Handlers of the global creating event may change e.Width, and whatever they leave
            // there becomes the combo box width.
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(e);
            this.comboBox.Width = e.Width;
            
            // Layout must follow the possibly changed width. With the default width 200 from left
            // 2, the combo ends at 202, so the button starts at 205, ends at 228, and the row
            // becomes 231 wide.
            this.btRemove.Left = this.comboBox.Right + 3;
            this.Width = this.btRemove.Right + 3;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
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
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.btRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Items.AddRange(new object[] {
            "True",
            "False"});
            this.comboBox.Location = new System.Drawing.Point(2, 2);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(200, 21);
            this.comboBox.TabIndex = 5;
            // 
            // btRemove
            // 
            this.btRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRemove.Image = global::Stimulsoft.Report.Win.Images.Delete;
            this.btRemove.Location = new System.Drawing.Point(204, 1);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(23, 23);
            this.btRemove.TabIndex = 6;
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // StiListBoolItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.comboBox);
            this.Name = "StiListBoolItemControl";
            this.Size = new System.Drawing.Size(228, 25);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
