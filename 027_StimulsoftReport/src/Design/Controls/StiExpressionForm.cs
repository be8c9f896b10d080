/*
 * A popup form that shows the report's data dictionary tree so a user can pick an expression for
 * the owning expression button. Double-clicking a tree node turns that node into expression text,
 * writes it to the parent button's ExpressionString and closes the popup. Without a report, the
 * dictionary is hidden and no double-click handler is attached.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;


namespace Stimulsoft.Report.Design.Controls
{
    public class StiExpressionForm : StiPopupForm
    {
        #region Methods.Handlers

        private void ThisPaint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel border inside the form. The minus one keeps the right and bottom
            // lines within the drawable area.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
        #endregion

        #region Handlers

        private void DictControl_DoubleClick(object sender, EventArgs e)
        {
            // The parent control must be an StiExpressionButton for the cast below. A null result
            // leaves the button's text as it was, but the popup still closes.
            var expr = StiCodeEditor.GetTextFromDictionaryTree(this.DictControl, false);

            if (expr != null)
                ((StiExpressionButton)this.ParentControl).ExpressionString = expr;

            ClosePopupForm();
        }
        #endregion

        #region Properties

        public string ExpressionString => this.expressionString;
        #endregion

        #region This
        private System.ComponentModel.IContainer components;


        public StiDictionaryControl DictControl;

        private string expressionString = string.Empty;

        public StiExpressionForm(StiReport report, Control parentControl)
            :
            base(parentControl)
        {
            this.DoubleBuffered = true;
            InitializeComponent();

            // On a design surface the constructor stops here, before any report is touched.
            if (DesignMode) return;

            // NodesMemory is taken from the report's designer before Build runs, so the tree is
            // built with that designer's node memory.
            if (report != null)
                this.DictControl.NodesMemory = report.Designer.NodesMemory;

            if (report != null)
            {
                DictControl.tvData.BorderStyle = BorderStyle.None;
                this.DictControl.Build(report);
                DictControl.tvData.DoubleClick += new EventHandler(this.DictControl_DoubleClick);
            }
            else
                DictControl.Visible = false;

            this.ShowIcon = false;
        }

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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.DictControl = new StiDictionaryControl();
            this.SuspendLayout();
            // 
            // DictControl
            // 
            this.DictControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.DictControl.Location = new Point(2, 2);
            this.DictControl.Name = "DictControl";
            this.DictControl.Size = new Size(316, 396);
            this.DictControl.TabIndex = 1;
            // 
            // StiExpressionForm
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(320, 400);
            this.Controls.AddRange(new Control[] { this.DictControl });
            this.Name = "StiExpressionForm";
            this.Text = "StiBrushButtonForm";
            this.Paint += new PaintEventHandler(this.ThisPaint);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
