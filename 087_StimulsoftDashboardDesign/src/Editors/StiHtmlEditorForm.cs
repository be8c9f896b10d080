/*
 * A dialog for editing an HTML string in an embedded HTML text editor control. The constructor
 * builds the controls, restores stored form settings, loads the given text and sets up the
 * insert-constant option from the ident list. HtmlText reads and writes straight through to the
 * editor control and keeps no copy of its own. Closing the form, by Ok, Cancel or Escape, saves
 * its settings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public class StiHtmlEditorForm : StiForm
    {
        #region Fields
        private IContainer components;
        private ToolTip toolTip;
        private StiHtmlTextEditorControl textBoxText;
        private Timer timerTextChanged;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiToolButton separatorButtons;
        #endregion

        public StiHtmlEditorForm()
            : this(null)
        {
        }

        public StiHtmlEditorForm(string htmlText, List<string> idents = null)
        {
            StiFormExt.InitializeNetCoreFont(this);

            InitializeComponent();
            StiFormSettings.Load(this, true, false);

            this.HtmlText = htmlText;

            // The button appears only for a list with at least one entry, so both a null and an
            // empty list hide it.
            this.textBoxText.ShowInsertContstantButton = idents != null && idents.Count > 0;

            this.textBoxText.Idents = idents;

            this.Localize();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string HtmlText
        {
            get { return this.textBoxText.HtmlText; }
            set { this.textBoxText.HtmlText = value; }
        }
        #endregion

        private void Localize()
        {
            this.Text = Loc.GetMain("Text");

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            textBoxText.Localize();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // KeyPreview is set in InitializeComponent, so the form sees Escape here even while
            // the editor has focus.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Pairs with the StiFormSettings.Load call in the constructor.
            StiFormSettings.Save(this);

            this.HtmlText = this.textBoxText.HtmlText;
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

        /// <summary>
        /// The editor is anchored on all four sides so it stretches with the form, while the button
        /// panel stays docked at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerTextChanged = new System.Windows.Forms.Timer(this.components);
            groupLineButtons = new StiButtonPanel();
            buttonOk = new StiButton();
            separatorButtons = new StiToolButton();
            buttonCancel = new StiButton();
            textBoxText = new StiHtmlTextEditorControl();
            groupLineButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerTextChanged
            // 
            this.timerTextChanged.Interval = 500;
            //
            // groupLineButtons
            //
            groupLineButtons.Controls.Add(buttonOk);
            groupLineButtons.Controls.Add(separatorButtons);
            groupLineButtons.Controls.Add(buttonCancel);
            groupLineButtons.Dock = DockStyle.Bottom;
            groupLineButtons.Location = new System.Drawing.Point(0, 372);
            groupLineButtons.Name = "groupLineButtons";
            groupLineButtons.Size = new System.Drawing.Size(709, 50);
            groupLineButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOk.Dock = DockStyle.Right;
            buttonOk.Location = new System.Drawing.Point(539, 12);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 26);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            //
            // separatorButtons
            //
            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new System.Drawing.Point(614, 12);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new System.Drawing.Size(8, 26);
            separatorButtons.Style = StiToolBarButtonStyle.Separator;
            separatorButtons.TabIndex = 10;
            // 
            // buttonCancel
            //
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.Location = new System.Drawing.Point(622, 12);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 26);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxText
            // 
            textBoxText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                        | AnchorStyles.Left
                        | AnchorStyles.Right;
            textBoxText.BackColor = System.Drawing.Color.White;
            textBoxText.Location = new System.Drawing.Point(12, 12);
            textBoxText.Margin = new Padding(6);
            textBoxText.Name = "textBoxText";
            textBoxText.Size = new System.Drawing.Size(681, 344);
            textBoxText.TabIndex = 0;
            // 
            // StiHtmlEditorForm
            // 
            this.AcceptButton = buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = buttonCancel;
            this.ClientSize = new System.Drawing.Size(709, 422);
            this.Controls.Add(groupLineButtons);
            this.Controls.Add(this.textBoxText);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(725, 446);
            this.Name = "StiHtmlEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ToolTip";
            groupLineButtons.ResumeLayout(false);
            groupLineButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
