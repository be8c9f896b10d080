/*
 * Variant of the in-place editor window with a fixed single border; apart from its own
 * designer-generated settings, it inherits all opening, positioning and closing behavior from
 * StiInplaceEditorForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Inplace
{
    public class StiInplaceToolForm : StiInplaceEditorForm
    {
        private System.ComponentModel.IContainer components;

        #region Methods
        public StiInplaceToolForm()
        {
            InitializeComponent();
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 450);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "StiInplaceToolForm";
            this.Text = "StiInplaceToolForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
