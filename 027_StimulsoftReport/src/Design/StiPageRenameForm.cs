/*
 * A fixed-size dialog that edits a page's Name and Alias. The constructor fills both text boxes
 * from the page, and the OK handler writes them back. The page is changed only after a non-blank
 * name passes the check and an undo step has been saved. Cancel closes the dialog through its
 * DialogResult and leaves the page untouched.
 */
#region Using directives

using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Helpers;

#endregion

namespace Stimulsoft.Report.Design
{
    public class StiPageRenameForm : StiForm
    {		
		#region Fields

        /// <summary>
        /// The page being edited. It is set only outside design mode and is written to only by the
        /// OK handler.
        /// </summary>
        private StiPage page;
        public StiTextBox textBoxName;
        public StiTextBox textBoxAlias;
        private StiLabel labelName;
        private StiLabel labelAlias;
	    private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiButtonPanel glButtons;
        private ErrorProvider errorProvider;
        
	    /// <summary>
	    /// Стандартный контейнер для управляемых ресурсов.
	    /// </summary>
	    private IContainer components;
        private StiToolButton separatorButtons;
		#endregion
	
		#region Methods
        public StiPageRenameForm(StiPage page)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            //
            // Требуется для работы конструктора форм Windows
            //
            this.InitializeComponent();

            // In design mode the method returns before the page is stored and before any
            // localization, so only the designer layout is shown.
            if (this.DesignMode)
                return;			

            this.page = page;            
            this.textBoxName.Text = page.Name;
            this.textBoxAlias.Text = page.Alias;            

            this.ShowIcon = false;

            // Localize replaces the placeholder captions set in InitializeComponent, so it must
            // run after that method.
            this.Localize();
            this.DoScaling();
        }

        private void Localize()
        {
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("Buttons", "Rename");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
        }
		

		/// <summary>
        /// Освободить все используемые ресурсы.
		/// </summary>		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void DoScaling()
		{
            // This replaces the icon loaded in InitializeComponent with the scaled 16-pixel
            // warning image.
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning(StiImageSize.Size16, true));
		}

		#region Component Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.textBoxName = new Stimulsoft.Controls.StiTextBox();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.textBoxAlias = new Stimulsoft.Controls.StiTextBox();
            this.labelAlias = new Stimulsoft.Controls.StiLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(526, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(360, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(238, 24);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(438, 48);
            this.textBoxName.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 33);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(202, 31);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 160);
            this.glButtons.Margin = new System.Windows.Forms.Padding(12);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(700, 100);
            this.glButtons.TabIndex = 4;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(510, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.Location = new System.Drawing.Point(238, 88);
            this.textBoxAlias.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(438, 48);
            this.textBoxAlias.TabIndex = 1;
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(24, 96);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(202, 31);
            this.labelAlias.TabIndex = 3;
            this.labelAlias.Text = "Name";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico")));
            // 
            // StiPageRenameForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(700, 260);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.textBoxName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPageRenameForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiPageRenameForm";
            this.glButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion

        #region Event Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // A name made only of whitespace counts as empty. The form stays open because buttonOk
            // has no DialogResult of its own.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, StiFieldChecker.NameRequire);
                this.textBoxName.Focus();

                // This widens each text box to the form's edge minus a margin. For example, with
                // Width 700, Left 238 and StiScaleUI.I(48) giving 48, the width is 414.
                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
                this.textBoxAlias.Width = this.Width - this.textBoxAlias.Left - StiScaleUI.I(48);
            }
            else
            {
                // The undo snapshot is taken before Name and Alias change, so undo restores the
                // old values. The null-conditional chain skips it when the page has no report,
                // designer or designer control.
                this.page.Report?.Designer?.DesignerControl?.UndoRedoSave(Loc.Get("Buttons", "Rename"));

                // The text is stored as typed, without trimming.
                this.page.Name = this.textBoxName.Text;
                this.page.Alias = this.textBoxAlias.Text;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        #endregion
    }
}
