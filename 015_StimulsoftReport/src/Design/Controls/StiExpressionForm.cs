/*
 * Shows a popup that holds a data dictionary tree built from the given report, so the user can
 * pick an expression by double-clicking a tree item. The double-click handler writes the text for
 * the chosen item into the owning StiExpressionButton and closes the popup. With no report, the
 * tree is hidden and no handler is attached, so nothing can be picked.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Editors;
#endregion

namespace Stimulsoft.Report.Design.Controls
{
    internal class StiExpressionForm : StiPopupForm
    {
        #region Fields
        public StiDictionaryControl DictControl;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Properties
        private string expressionString = "";
        public string ExpressionString
        {
            get
            {
                return this.expressionString;
            }
        }
        #endregion
        
        #region Methods
        public StiExpressionForm(StiReport report, Control parentControl)
            : base(parentControl)
        {
            this.InitializeComponent();
            // NodesMemory comes from the report's designer and is set before Build below, so it is
            // already in place when the tree is filled.
            if (report != null) this.DictControl.NodesMemory = report.Designer.NodesMemory;

            if (report != null)
            {
                this.DictControl.tvData.BorderStyle = BorderStyle.None;
                this.DictControl.Build(report);
                this.DictControl.tvData.DoubleClick += new EventHandler(DictControl_DoubleClick);
            }
            else
            {
                this.DictControl.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.DictControl = new Stimulsoft.Report.Dictionary.Design.StiDictionaryControl();
            this.SuspendLayout();
            // 
            // DictControl
            // 
            this.DictControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            this.DictControl.Location = new System.Drawing.Point(2, 2);
            this.DictControl.Name = "DictControl";
            this.DictControl.Size = new System.Drawing.Size(316, 396);
            this.DictControl.TabIndex = 1;
            // 
            // StiExpressionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(320, 400);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.DictControl});
            this.Name = "StiExpressionForm";
            this.Text = "StiBrushButtonForm";
            this.Paint += new PaintEventHandler(StiExpressionForm_Paint);
            this.ResumeLayout(false);

        }
        #endregion

        private void StiExpressionForm_Paint(object sender, PaintEventArgs e)
        {
            // DrawRectangle draws its right and bottom edges at x + width and y + height, so
            // subtracting one keeps the one-pixel border inside the form.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);
        }
        #endregion

        
        #region Handlers

        /// <summary>
        /// The cast assumes the popup was opened by a StiExpressionButton; any other parent control
        /// makes it throw InvalidCastException.
        /// </summary>
        private void DictControl_DoubleClick(object sender, EventArgs e)
        {
            ((StiExpressionButton)this.ParentControl).ExpressionString =
                    StiCodeEditor.GetTextFromDictionaryTree(this.DictControl, null);

            // The button's value is set first, then the popup closes.
            this.ClosePopupForm();
        }
        #endregion
    }
}
