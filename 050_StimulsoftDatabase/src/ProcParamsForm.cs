/*
 * Dialog that collects the argument text for a procedure call. ShowDialog(name) puts the name and
 * an opening parenthesis in front of the input box. After the dialog closes, ResultExpression
 * joins that prefix, the typed text and the closing bracket into one call expression.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    public class ProcParamsForm : StiForm
    {
        #region Controls

        private Label lProcName;
        private TextBox eParams;
        private Label lProcBracket;
        private Button bOk;
        private Button bCancel;
        private StiGroupLine glButtons;

        #endregion Controls

        #region Designer

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion Designer

        #region Properties

        public string ResultExpression => GetResultExpression();

        #endregion Properties

        #region Methods

        public ProcParamsForm()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            if (!DesignMode)
            {
                Localize();
            }
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("QueryBuilder", "ProcedureParameters");
            bOk.Text = StiLocalization.Get("Buttons", "Ok");
            bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void InitializeComponent()
        {
            lProcName = new System.Windows.Forms.Label();
            eParams = new System.Windows.Forms.TextBox();
            lProcBracket = new System.Windows.Forms.Label();
            bOk = new System.Windows.Forms.Button();
            bCancel = new System.Windows.Forms.Button();
            glButtons = new Stimulsoft.Controls.StiGroupLine();
            glButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lProcName
            // 
            lProcName.AutoSize = true;
            lProcName.Location = new System.Drawing.Point(12, 15);
            lProcName.Name = "lProcName";
            lProcName.Size = new System.Drawing.Size(40, 13);
            lProcName.TabIndex = 3;
            lProcName.Text = "fn_ord(";
            // 
            // eParams
            // 
            eParams.Location = new System.Drawing.Point(58, 12);
            eParams.Name = "eParams";
            eParams.Size = new System.Drawing.Size(201, 20);
            eParams.TabIndex = 0;
            // 
            // lProcBracket
            // 
            lProcBracket.AutoSize = true;
            lProcBracket.Location = new System.Drawing.Point(265, 15);
            lProcBracket.Name = "lProcBracket";
            lProcBracket.Size = new System.Drawing.Size(10, 13);
            lProcBracket.TabIndex = 4;
            lProcBracket.Text = ")";
            // 
            // bOk
            // 
            bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            bOk.Location = new System.Drawing.Point(121, 12);
            bOk.Name = "bOk";
            bOk.Size = new System.Drawing.Size(75, 23);
            bOk.TabIndex = 0;
            bOk.Text = "OK";
            bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(202, 12);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(75, 23);
            bCancel.TabIndex = 1;
            bCancel.Text = "Cancel";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // glButtons
            // 
            glButtons.Controls.Add(bOk);
            glButtons.Controls.Add(bCancel);
            glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            glButtons.LinePosition = StiLinePosition.Top;
            glButtons.LineStyle = StiLineStyle.Dot;
            glButtons.Location = new System.Drawing.Point(0, 45);
            glButtons.Name = "glButtons";
            glButtons.Size = new System.Drawing.Size(289, 46);
            glButtons.TabIndex = 1;
            // 
            // ProcParamsForm
            // 
            AcceptButton = bOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(289, 91);
            Controls.Add(glButtons);
            Controls.Add(lProcBracket);
            Controls.Add(eParams);
            Controls.Add(lProcName);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProcParamsForm";
            ShowInTaskbar = false;
            Text = "Procedure Parameters";
            glButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        private string GetResultExpression()
        {
            // Joins the three pieces with no added spacing. For example, prefix "fn_ord(" and
            // input "1, 2" give "fn_ord(1, 2)", and empty input gives "fn_ord()".
            return lProcName.Text + eParams.Text + lProcBracket.Text;
        }

        public DialogResult ShowDialog(string AProcedureName)
        {
            lProcName.Text = AProcedureName + "(";
            eParams.Text = "";
            // Lays the row out left to right with 4-pixel gaps and widens the form 20 pixels past
            // the bracket. With the designer sizes, the box starts at 12+40+4=56, the bracket at
            // 56+201+4=261, and the form width becomes 261+10+20=291.
            eParams.Left = lProcName.Left + lProcName.Width + 4;
            lProcBracket.Left = eParams.Left + eParams.Width + 4;
            Width = lProcBracket.Left + lProcBracket.Width + 20;
            return ShowDialog();
        }

        #endregion Methods
    }
}
