/*
 * Dialog for the MS SQL parts of a query's select expression: the TOP clause (row count or
 * PERCENT, optionally WITH TIES) and the GROUP BY options ALL and WITH CUBE/ROLLUP. LoadProps
 * copies these from the extenders of the object held by the base form into the controls.
 * CheckCanClose parses the TOP text, and SaveProps writes the controls back through the fields
 * that LoadProps set, so SaveProps depends on LoadProps having run on the same form.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    public class QueryPropertiesMSSQLForm : BasePropertiesForm
    {
        #region Properties

        /// <summary>
        /// Set by LoadProps: the union subquery being edited, its query AST, and the MS SQL
        /// extenders of that AST and of its GROUP BY list, which SaveProps changes in place.
        /// </summary>
        private UnionSubQuery usq;
        private SQLSubQuerySelectExpression q;
        private MSSQLSubQuerySelectExpressionExtender e;
        private MSSQLGroupByListExtender g;

        #endregion Properties

        #region Methods

        public QueryPropertiesMSSQLForm()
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
            this.Text = StiLocalization.Get("QueryBuilder", "QueryProperties");
            bOk.Text = StiLocalization.Get("Buttons", "Ok");
            bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            checkboxTop = new CheckBox();
            textboxTop = new TextBox();
            checkboxTopPercent = new CheckBox();
            checkboxTopWithTies = new CheckBox();
            panel1 = new Panel();
            checkboxGroupByAll = new CheckBox();
            comboboxGroupByWith = new ComboBox();
            label1 = new Label();
            bOk = new Button();
            bCancel = new Button();
            panel2 = new Panel();
            glButtons = new Stimulsoft.Controls.StiGroupLine();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            glButtons.SuspendLayout();
            SuspendLayout();
            // 
            // checkboxTop
            // 
            checkboxTop.AutoSize = true;
            checkboxTop.Location = new System.Drawing.Point(0, 5);
            checkboxTop.Name = "checkboxTop";
            checkboxTop.Size = new System.Drawing.Size(48, 17);
            checkboxTop.TabIndex = 0;
            checkboxTop.Text = "TOP";
            checkboxTop.UseVisualStyleBackColor = true;
            checkboxTop.CheckedChanged += checkboxTop_CheckedChanged;
            // 
            // textboxTop
            // 
            textboxTop.Location = new System.Drawing.Point(63, 3);
            textboxTop.Name = "textboxTop";
            textboxTop.Size = new System.Drawing.Size(63, 20);
            textboxTop.TabIndex = 0;
            textboxTop.Text = "0";
            // 
            // checkboxTopPercent
            // 
            checkboxTopPercent.AutoSize = true;
            checkboxTopPercent.Location = new System.Drawing.Point(132, 5);
            checkboxTopPercent.Name = "checkboxTopPercent";
            checkboxTopPercent.Size = new System.Drawing.Size(77, 17);
            checkboxTopPercent.TabIndex = 1;
            checkboxTopPercent.Text = "PERCENT";
            checkboxTopPercent.UseVisualStyleBackColor = true;
            // 
            // checkboxTopWithTies
            // 
            checkboxTopWithTies.AutoSize = true;
            checkboxTopWithTies.Location = new System.Drawing.Point(215, 5);
            checkboxTopWithTies.Name = "checkboxTopWithTies";
            checkboxTopWithTies.Size = new System.Drawing.Size(82, 17);
            checkboxTopWithTies.TabIndex = 2;
            checkboxTopWithTies.Text = "WITH TIES";
            checkboxTopWithTies.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel1.Controls.Add(checkboxGroupByAll);
            panel1.Controls.Add(comboboxGroupByWith);
            panel1.Controls.Add(label1);
            panel1.Location = new System.Drawing.Point(12, 52);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(373, 27);
            panel1.TabIndex = 1;
            // 
            // checkboxGroupByAll
            // 
            checkboxGroupByAll.AutoSize = true;
            checkboxGroupByAll.Location = new System.Drawing.Point(72, 5);
            checkboxGroupByAll.Name = "checkboxGroupByAll";
            checkboxGroupByAll.Size = new System.Drawing.Size(45, 17);
            checkboxGroupByAll.TabIndex = 1;
            checkboxGroupByAll.Text = "ALL";
            checkboxGroupByAll.UseVisualStyleBackColor = true;
            // 
            // comboboxGroupByWith
            // 
            comboboxGroupByWith.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboboxGroupByWith.DropDownStyle = ComboBoxStyle.DropDownList;
            comboboxGroupByWith.FormattingEnabled = true;
            comboboxGroupByWith.Items.AddRange(new object[] { "(none)", "WITH CUBE", "WITH ROLLUP" });
            comboboxGroupByWith.Location = new System.Drawing.Point(123, 3);
            comboboxGroupByWith.Name = "comboboxGroupByWith";
            comboboxGroupByWith.Size = new System.Drawing.Size(250, 21);
            comboboxGroupByWith.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(63, 13);
            label1.TabIndex = 0;
            label1.Text = "GROUP BY";
            // 
            // bOk
            // 
            bOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOk.DialogResult = DialogResult.OK;
            bOk.Location = new System.Drawing.Point(229, 12);
            bOk.Name = "bOk";
            bOk.Size = new System.Drawing.Size(75, 23);
            bOk.TabIndex = 0;
            bOk.Text = "OK";
            bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(310, 12);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(75, 23);
            bCancel.TabIndex = 1;
            bCancel.Text = "Cancel";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel2.Controls.Add(checkboxTop);
            panel2.Controls.Add(textboxTop);
            panel2.Controls.Add(checkboxTopPercent);
            panel2.Controls.Add(checkboxTopWithTies);
            panel2.Location = new System.Drawing.Point(12, 12);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(373, 27);
            panel2.TabIndex = 0;
            // 
            // glButtons
            // 
            glButtons.Controls.Add(bCancel);
            glButtons.Controls.Add(bOk);
            glButtons.Dock = DockStyle.Bottom;
            glButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            glButtons.LineStyle = Stimulsoft.Controls.StiLineStyle.Dot;
            glButtons.Location = new System.Drawing.Point(0, 93);
            glButtons.Name = "glButtons";
            glButtons.Size = new System.Drawing.Size(397, 46);
            glButtons.TabIndex = 2;
            // 
            // QueryPropertiesMSSQLForm
            // 
            AcceptButton = bOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(397, 139);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Controls.Add(glButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QueryPropertiesMSSQLForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Query Properties";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            glButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private IContainer components = null;
        private CheckBox checkboxTop;
        private TextBox textboxTop;
        private CheckBox checkboxTopPercent;
        private CheckBox checkboxTopWithTies;
        private Panel panel1;
        private CheckBox checkboxGroupByAll;
        private ComboBox comboboxGroupByWith;
        private Label label1;
        private Button bOk;
        private Button bCancel;
        private Controls.StiGroupLine glButtons;
        private Panel panel2;

        #endregion

        protected override void LoadProps()
        {
            base.LoadProps();
            // These casts throw InvalidCastException if obj is not a UnionSubQuery or if the
            // extenders are not the MS SQL types.
            usq = (UnionSubQuery) obj;
            q = usq.QueryAST;
            e = (MSSQLSubQuerySelectExpressionExtender)q.Extender;
            g = (MSSQLGroupByListExtender)usq.SelectList.GroupByAST.Extender;
            
            // A null Top means there is no TOP clause. Otherwise the count token is shown as is,
            // and the cast is chosen by whether Top is a percent node or a rows node.
            checkboxTop.Checked = e.Top != null;
            if (e.Top != null)
            {
                checkboxTopPercent.Checked = e.Top is SQLSubQueryTopPercent;
                if (checkboxTopPercent.Checked)
                {
                    textboxTop.Text = ((SQLSubQueryTopPercent) e.Top).Count.Token;
                }
                else
                {
                    textboxTop.Text = ((SQLSubQueryTopRows) e.Top).Count.Token;
                }
                checkboxTopWithTies.Checked = e.Top.WithTies != null;
            }
            // Called directly because setting Checked to an unchanged value raises no
            // CheckedChanged event, which would leave the enabled state of the TOP controls stale.
            checkboxTop_CheckedChanged(this, EventArgs.Empty);

            checkboxGroupByAll.Checked = g.All;
            // The combo indexes follow the item order "(none)", "WITH CUBE", "WITH ROLLUP"; any
            // other value shows as (none).
            switch (g.GroupWith)
            {
                case MSSQLGroupByWith.None: comboboxGroupByWith.SelectedIndex = 0; break;
                case MSSQLGroupByWith.Cube: comboboxGroupByWith.SelectedIndex = 1; break;
                case MSSQLGroupByWith.Rollup: comboboxGroupByWith.SelectedIndex = 2; break;
                default: comboboxGroupByWith.SelectedIndex = 0; break;
            }
        }

        protected override void SaveProps()
        {
            base.SaveProps();

            // A new TOP node is built from the controls on every save, and its count token takes
            // the textbox text verbatim.
            if (checkboxTop.Checked)
            {
                SQLSubQueryTopPart top;
                if (checkboxTopPercent.Checked)
                {
                    var count = new SQLSubQueryTopPercent(e.SyntaxProvider);
                    count.Count = new AstTokenNumber(e.SyntaxProvider);
                    count.Count.Token = textboxTop.Text;
                    top = count;
                }
                else
                {
                    var count = new SQLSubQueryTopRows(e.SyntaxProvider);
                    count.Count = new AstTokenNumber(e.SyntaxProvider);
                    count.Count.Token = textboxTop.Text;
                    top = count;                    
                }

                if (checkboxTopWithTies.Checked)
                {
                    if (top.WithTies == null)
                    {
                        top.WithTies = new SQLSubQueryTopWithTies(sp);
                    }
                }
                else
                {
                    top.WithTies = null;
                }


                // The new node replaces Top when there was none or when the kind switches between
                // percent and rows. When the kind is unchanged, Assign copies the values into the
                // existing node, so that object stays in the AST.
                if (e.Top == null)
                {
                    e.Top = top;
                }
                else
                {
                    if (e.Top.GetType() != top.GetType())
                    {
                        e.Top = top;
                    }
                    else
                    {
                        e.Top.Assign(top);
                    }
                }
            }
            else
                e.Top = null;

            g.All = checkboxGroupByAll.Checked;
            // Reverses the LoadProps mapping; index -1 (no selection) maps to None.
            switch (comboboxGroupByWith.SelectedIndex)
            {
                case 0: g.GroupWith = MSSQLGroupByWith.None; break;
                case 1: g.GroupWith = MSSQLGroupByWith.Cube; break;
                case 2: g.GroupWith = MSSQLGroupByWith.Rollup; break;
                default: g.GroupWith = MSSQLGroupByWith.None; break;
            }
        }

        /// <summary>
        /// Parsing serves only as validation, and the results are discarded. Text such as "abc", or
        /// "2.5" without PERCENT, makes Parse throw a FormatException.
        /// </summary>
        protected override void CheckCanClose()
        {
            base.CheckCanClose();
            if (checkboxTop.Checked)
            {
                if (checkboxTopPercent.Checked)
                {
                    double.Parse(textboxTop.Text);
                }
                else
                {
                    int.Parse(textboxTop.Text);
                }
            }
        }
	
        /// <summary>
        /// Enables the count box and both TOP modifiers only while TOP is checked.
        /// </summary>
        private void checkboxTop_CheckedChanged(object sender, EventArgs e)
        {
            textboxTop.Enabled = checkboxTop.Checked;
            checkboxTopPercent.Enabled = checkboxTop.Checked;
            checkboxTopWithTies.Enabled = checkboxTop.Checked;
        }
    }
}
