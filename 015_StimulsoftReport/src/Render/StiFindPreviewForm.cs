/*
 * Dialog that searches the report shown in a StiPreviewControl and scrolls the preview to each
 * match. The constructor subscribes the progress bar to the find helper's progress events and
 * restores the two match options from stored settings. Find Next runs the helper's search on the
 * calling thread with the progress bar visible, then scrolls to the helper's current component and
 * repaints the view. Closing the form ends the search through the helper, calls the preview
 * control's CloseEditor and stores the match options back to settings.
 */
namespace Stimulsoft.Report.Render
{
    #region StiFindPreviewForm
    public class StiFindPreviewForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true in the Closed handler just before PreviewControl.CloseEditor is called.
        /// </summary>
        internal bool LockClose = false;

        #region Fields
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Label lbFindWhat;
        private System.Windows.Forms.CheckBox cbMatchCase;
        private System.Windows.Forms.CheckBox cbMatchWholeWord;
        private System.Windows.Forms.ProgressBar pbFind;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btFindNext;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
        private System.ComponentModel.Container components = null;
        private Stimulsoft.Report.Render.StiPreviewControl PreviewControl;
        /// <summary>
        /// Holds the search results (FindedComponents and CurrentComponent) between Find Next
        /// clicks for the life of the form.
        /// </summary>
        private Stimulsoft.Report.Render.StiFindHelper findHelper = new Stimulsoft.Report.Render.StiFindHelper();
        #endregion

        #region Constructor
        public StiFindPreviewForm(Stimulsoft.Report.Render.StiPreviewControl previewControl)
        {
            this.PreviewControl = previewControl;

            InitializeComponent();
            // Localized captions replace the designer texts only at run time.
            if (!this.DesignMode)
                this.Localize();

            this.findHelper.ProgressChanged += new Stimulsoft.Report.Render.StiProgressChangedEventHandler(this.OnProgressChanged);
            this.pbFind.Visible = false;

            // Settings are loaded before reading, and each checkbox's designer value is passed as
            // the fallback when no stored value exists.
            StiSettings.Load();

            this.cbMatchCase.Checked = StiSettings.GetBool(this.Name, "MatchCase", this.cbMatchCase.Checked);
            this.cbMatchWholeWord.Checked = StiSettings.GetBool(this.Name, "MatchWholeWord", this.cbMatchWholeWord.Checked);
        }
        #endregion

        #region Methods
        private void Localize() 
        {
            this.Text = Base.Localization.StiLocalization.Get("FormPreviewFind", "title");
            this.lbFindWhat.Text = Base.Localization.StiLocalization.Get("FormPreviewFind", "FindWhat");
            this.btFindNext.Text = Base.Localization.StiLocalization.Get("FormPreviewFind", "FindNext");

            this.cbMatchCase.Text = Base.Localization.StiLocalization.Get("Editor", "MatchCase");
            this.cbMatchWholeWord.Text = Base.Localization.StiLocalization.Get("Editor", "MatchWholeWord");

            this.btClose.Text = Base.Localization.StiLocalization.Get("FormPreviewFind", "Close");
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.lbFindWhat = new System.Windows.Forms.Label();
            this.cbMatchCase = new System.Windows.Forms.CheckBox();
            this.cbMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.pbFind = new System.Windows.Forms.ProgressBar();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.btClose = new System.Windows.Forms.Button();
            this.btFindNext = new System.Windows.Forms.Button();
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.stiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbFindWhat
            // 
            this.lbFindWhat.Location = new System.Drawing.Point(8, 8);
            this.lbFindWhat.Name = "lbFindWhat";
            this.lbFindWhat.Size = new System.Drawing.Size(96, 20);
            this.lbFindWhat.TabIndex = 2;
            this.lbFindWhat.Text = "Find What:";
            this.lbFindWhat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMatchCase
            // 
            this.cbMatchCase.Location = new System.Drawing.Point(8, 8);
            this.cbMatchCase.Name = "cbMatchCase";
            this.cbMatchCase.Size = new System.Drawing.Size(368, 24);
            this.cbMatchCase.TabIndex = 0;
            this.cbMatchCase.Text = "Match case";
            // 
            // cbMatchWholeWord
            // 
            this.cbMatchWholeWord.Location = new System.Drawing.Point(8, 32);
            this.cbMatchWholeWord.Name = "cbMatchWholeWord";
            this.cbMatchWholeWord.Size = new System.Drawing.Size(368, 24);
            this.cbMatchWholeWord.TabIndex = 1;
            this.cbMatchWholeWord.Text = "Match whole word";
            // 
            // pbFind
            // 
            this.pbFind.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.pbFind.Location = new System.Drawing.Point(8, 56);
            this.pbFind.Name = "pbFind";
            this.pbFind.Size = new System.Drawing.Size(368, 8);
            this.pbFind.TabIndex = 2;
            this.pbFind.Visible = false;
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(104, 8);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(264, 20);
            this.tbValue.TabIndex = 0;
            this.tbValue.Text = "";
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(272, 112);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(104, 23);
            this.btClose.TabIndex = 4;
            this.btClose.Text = "Close";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btFindNext
            // 
            this.btFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btFindNext.Location = new System.Drawing.Point(160, 112);
            this.btFindNext.Name = "btFindNext";
            this.btFindNext.Size = new System.Drawing.Size(104, 23);
            this.btFindNext.TabIndex = 3;
            this.btFindNext.Text = "Find Next";
            this.btFindNext.Click += new System.EventHandler(this.btFindNext_Click);
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.cbMatchCase,
                                                                                        this.cbMatchWholeWord,
                                                                                        this.pbFind});
            this.stiGroupBox1.Location = new System.Drawing.Point(4, 32);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.ResHeight = 0;
            this.stiGroupBox1.Size = new System.Drawing.Size(384, 72);
            this.stiGroupBox1.TabIndex = 1;
            this.stiGroupBox1.TabStop = false;
            // 
            // StiFindPreviewForm
            // 
            this.AcceptButton = this.btFindNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(392, 141);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.btClose,
                                                                          this.btFindNext,
                                                                          this.stiGroupBox1,
                                                                          this.tbValue,
                                                                          this.lbFindWhat});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiFindPreviewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiFindForm";
            this.Closed += new System.EventHandler(this.StiFindPreviewForm_Closed);
            this.stiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events
        private void OnProgressChanged(object sender, Stimulsoft.Report.Render.StiProgressChangedEventArgs e)
        {
            // Maximum is set before Value because a ProgressBar throws when Value falls outside
            // Minimum..Maximum.
            this.pbFind.Maximum = e.Maximum;
            this.pbFind.Value = e.Value;
        }
        #endregion

        #region Handlers

        private void btFindNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.pbFind.Visible = true;
                // The search blocks the UI thread, and the finally block hides the bar again even
                // if StartFind throws.
                this.findHelper.StartFind(this.tbValue.Text, this.PreviewControl.Report, cbMatchCase.Checked, cbMatchWholeWord.Checked);
            }
            finally
            {
                this.pbFind.Visible = false;
            }

            // Guards the index: with 3 results and CurrentComponent at 3 the scroll is skipped
            // rather than reading past the list.
            if (this.findHelper.FindedComponents != null && this.findHelper.CurrentComponent < this.findHelper.FindedComponents.Count)
            {
                this.PreviewControl.ScrollToComponent(this.findHelper.FindedComponents[this.findHelper.CurrentComponent]);
            }
            // The view is repainted whether or not a match was found.
            this.PreviewControl.View.Invalidate();
            // A null or empty result list both count as no match and show the localized message.
            if (this.findHelper.FindedComponents == null || this.findHelper.FindedComponents.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(Base.Localization.StiLocalization.Get("Editor", "CantFind"),
                    Base.Localization.StiLocalization.Get("FormPreview", "title"));
            }
        }

        private void btClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void StiFindPreviewForm_Closed(object sender, System.EventArgs e)
        {
            // The helper's search is closed before LockClose is set and the editor is closed.
            this.findHelper.CloseFind(this.PreviewControl.Report);

            this.LockClose = true;
            this.PreviewControl.CloseEditor();

            // Settings are reloaded first so the two values are written onto the currently stored
            // settings before Save.
            StiSettings.Load();
            StiSettings.Set(this.Name, "MatchCase", this.cbMatchCase.Checked);
            StiSettings.Set(this.Name, "MatchWholeWord", this.cbMatchWholeWord.Checked);
            StiSettings.Save();
        }

        #endregion
    }
    #endregion
}
