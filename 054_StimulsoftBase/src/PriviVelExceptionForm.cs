/*
 * Shows a database error dialog with a headline from a classified error, the raw exception text,
 * an optional driver-download button and an optional AI-assistant button. One constructor takes an
 * already classified error, and the other classifies the exception itself and keeps extra details
 * for the assistant. Sizing and button placement wait until the first Load, which centres the
 * visible buttons, fits the message panels to their text and sets the form height from the panel
 * heights. The assistant button reuses one lazily created session and ignores repeat clicks for
 * 800 ms using a flag and a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Base
{
    public class PriviVelExceptionForm : StiForm
    {
        #region Fields

        /// <summary>
        /// Set by both constructors. Its Category and Raw exception are read later by the assistant
        /// and download handlers.
        /// </summary>
        private StiDbErrorInfo errorInfo;
        private IStiDataExceptionSession session;
        /// <summary>
        /// Only the second constructor sets this, so after the first constructor the assistant
        /// session receives null details.
        /// </summary>
        private PriviVelExceptionDetails details;
        /// <summary>
        /// True from the moment the assistant is shown until the unlock timer fires. While it is
        /// true, further assistant clicks return at once.
        /// </summary>
        private bool lockCheck;
        /// <summary>
        /// Cached so that CalculateButtonsLayout leaves room for the download button only when the
        /// constructor made it visible.
        /// </summary>
        private bool showDownloadButton;

        #endregion

        #region Constructor

        /// <summary>
        /// The caller's error info is used as given. The exception supplies only the text shown
        /// under the database heading.
        /// </summary>
        public PriviVelExceptionForm(StiDbErrorInfo erroInfo, Exception ex)
        {
            this.InitializeComponent();

            this.ShowIcon = false;
            // Replaces the placeholder image set in InitializeComponent.
            this.imageMessage.Image = StiReportBaseImages.Notifications.DataBaseError(StiImageSize.Normal, true);
            this.errorInfo = erroInfo;

            this.BackColor = StiUX.Background;
            this.labelMessage.ForeColor = StiUX.Foreground;
            this.labelException.ForeColor = StiUX.Foreground;
            this.labelDatabaseSays.ForeColor = StiUX.Foreground;
            this.labelAnalysisDraleBex.ForeColor = StiUX.Foreground;

            this.Localize();

            this.buttonAskDraleBex.Visible = StiAIAssistantCreator.IsAIChatEnabled();
            this.labelMessage.Text = this.errorInfo.GetMessage();
            this.labelException.Text = ex.Message;

            this.showDownloadButton = this.errorInfo.Category == StiDbErrorCategory.DriverNotFound;
            this.buttonDownload.Visible = this.showDownloadButton;

            // Measuring and positioning are deferred to Load. The handler detaches itself there,
            // so it runs once.
            this.Load += this.This_Load;
        }

        public PriviVelExceptionForm(Exception ex, PriviVelExceptionDetails details)
        {
            this.InitializeComponent();

            this.ShowIcon = false;
            this.imageMessage.Image = StiReportBaseImages.Notifications.DataBaseError(StiImageSize.Normal, true);
            this.details = details;

            this.BackColor = StiUX.Background;
            this.labelMessage.ForeColor = StiUX.Foreground;
            this.labelException.ForeColor = StiUX.Foreground;
            this.labelDatabaseSays.ForeColor = StiUX.Foreground;
            this.labelAnalysisDraleBex.ForeColor = StiUX.Foreground;

            this.Localize();

            this.buttonAskDraleBex.Visible = StiAIAssistantCreator.IsAIChatEnabled();
            // The category comes from classifying the exception here, and it then drives the
            // download button exactly as in the other constructor.
            this.errorInfo = PriviVelErrorClassifier.Analyze(ex);
            this.labelMessage.Text = this.errorInfo.GetMessage();
            this.labelException.Text = ex.Message;

            this.showDownloadButton = this.errorInfo.Category == StiDbErrorCategory.DriverNotFound;
            this.buttonDownload.Visible = this.showDownloadButton;

            this.Load += this.This_Load;
        }

        #endregion

        #region Methods

        private void Localize()
        {
            this.Text = StiLocalization.Get("ExceptionProvider", "ExceptionReport");
            
            this.buttonContinue.Text = Loc.Get("DesignerFx", "Continue");
            this.buttonAskDraleBex.Text = Loc.Get("DraleBex", "AskDraleBex");
            this.buttonDownload.Text = Loc.Get("NuGet", "Download");
        }

        private void CalculateLabelsSize()
        {
            // Unscaled text width inside the label's padding. For example, width 1200 with 96 + 96
            // padding gives 1008 at scale factor 1, or 504 at factor 2. The 9999 height leaves
            // WordBreak free to decide the height.
            int labelWidth = (int)((this.labelException.Width - this.labelException.Padding.Left - this.labelException.Padding.Right) / StiScale.Factor);
            var heightLabel = TextRenderer.MeasureText(this.labelException.Text, this.labelException.Font, new System.Drawing.Size(labelWidth, 9999), TextFormatFlags.WordBreak).Height;
            // Each panel becomes its measured text height plus a scaled margin. The message panel
            // is sized the same way using the same width.
            this.panelException.Height = (int)(heightLabel / StiScale.Factor) + StiScale.YYI(24);

            heightLabel = TextRenderer.MeasureText(this.labelMessage.Text, this.labelMessage.Font, new System.Drawing.Size(labelWidth, 9999), TextFormatFlags.WordBreak).Height;
            this.panelMessage.Height = (int)(heightLabel / StiScale.Factor) + StiScale.YYI(24);

            int height = 0;
            // Casts every top-level control to Panel. All of them are panels today, so adding a
            // non-panel control directly to the form would throw InvalidCastException here.
            foreach (Panel panel in this.Controls)
            {
                height += panel.Height;
            }

            // Adds the title bar and top and bottom borders, plus a fixed gap, so the panels fit
            // inside the client area.
            height += SystemInformation.CaptionHeight + 2 * SystemInformation.BorderSize.Height;
            height += StiScale.I12;

            this.Height = height;
        }

        private void CalculateButtonsLayout()
        {
            // The order of the list is the left-to-right order on screen: Download, Ask, Continue.
            // Continue is always included.
            var aiChatEnabled = StiAIAssistantCreator.IsAIChatEnabled();
            var buttons = new List<StiExceptionButton>();
            if (this.showDownloadButton)
            {
                buttons.Add(this.buttonDownload);
            }
            if (aiChatEnabled)
            {
                buttons.Add(this.buttonAskDraleBex);
            }
            buttons.Add(this.buttonContinue);

            buttons.ForEach(button => button.RefreshAutoWidth());

            var padding = StiScaleUI.I12;
            // For example, buttons 200, 200 and 160 wide with a 12 gap give 584. On a 1200-wide
            // client area the first button then starts at 308.
            var buttonsWidth = buttons.Sum(button => button.Width) + (padding * (buttons.Count - 1));
            var left = (this.ClientSize.Width - buttonsWidth) / 2;

            foreach (var button in buttons)
            {
                button.Left = left;
                left = button.Right + padding;
            }
        }

        /// <summary>
        /// Returns the language segment for the fallback download address and falls back to "en".
        /// </summary>
        private static string GetCurrentLocalization()
        {
            if (StiLocalization.IsBeRu) return "ru";
            if (StiLocalization.IsDe) return "de";
            return "en";
        }

        #endregion

        #region Handlers

        private void This_Load(object sender, EventArgs e)
        {
            this.Load -= this.This_Load;

            this.CalculateButtonsLayout();
            this.CalculateLabelsSize();
            
            this.Activate();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Escape reaches the form even when a button
        /// has focus.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonAskDraleBex_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lockCheck) return;

                // The session is created and filled only on the first accepted click. Later clicks
                // reuse it, and ClearAndInitChat resets its chat each time.
                if (this.session == null)
                {
                    this.session = StiAIAssistantCreator.GetDataExceptionSession();

                    this.session.ExceptionType = this.errorInfo.Category.ToString();
                    this.session.ExceptionMessage = this.errorInfo.Raw.Message;
                    this.session.Details = this.details;
                }

                if (this.session == null)
                {
                    this.lockCheck = false;
                    return;
                }

                this.session.ClearAndInitChat();
                this.session.CustomAction = StiAIButtonActionId.CheckDataException;

                StiAIAssistantCreator.ShowAI(this.session, this);

                this.lockCheck = true;

                // Each accepted click starts its own timer, which stops itself on its first tick.
                var timer = new Timer { Interval = 800 };
                timer.Tick += this.TimerUnlock_Tick;
                timer.Start();
            }
            catch { }
        }

        /// <summary>
        /// Stops the timer that fired and clears the lock, so the next click opens the assistant
        /// again.
        /// </summary>
        private void TimerUnlock_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();

            this.lockCheck = false;
        }

        private void ButtonDownload_Click(object sender, EventArgs e)
        {
            // If Raw is not that exception type, or carries no address, the fallback downloads
            // page is built with the current language segment.
            var exception = this.errorInfo.Raw as StiDataAdapterNotFoundException;
            var url = string.IsNullOrEmpty(exception?.DriverDownloadUrl)
                ? "https://www.reportvendor.example/" + PriviVelExceptionForm.GetCurrentLocalization() + "/downloads/additional-packages"
                : exception.DriverDownloadUrl;

            StiProcess.Start(url);
        }

        private void ButtonContinue_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private PictureBox imageMessage;
        private Panel panelMessage;
        private Label labelMessage;
        private Panel panelButtons;
        private StiExceptionButton buttonContinue;
        private StiExceptionButton buttonAskDraleBex;
        private StiExceptionButton buttonDownload;
        private Panel panelException;
        private Label labelException;
        private Panel panelDatabaseSays;
        private Label labelDatabaseSays;
        private Panel panelAnalysisDraleBex;
        private Label labelAnalysisDraleBex;

        /// <summary>
        /// Releases the designer container's components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructors later override the image, colours and texts. Because
        /// every panel docks Top, the order on screen is the reverse of the Controls.Add order,
        /// which puts panel1 first and the buttons last.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.imageMessage = new PictureBox();
            this.panelMessage = new Panel();
            this.labelMessage = new Label();
            this.panelButtons = new Panel();
            this.buttonContinue = new StiExceptionButton();
            this.buttonAskDraleBex = new StiExceptionButton();
            this.buttonDownload = new StiExceptionButton();
            this.panelException = new Panel();
            this.labelException = new Label();
            this.panelDatabaseSays = new Panel();
            this.labelDatabaseSays = new Label();
            this.panelAnalysisDraleBex = new Panel();
            this.labelAnalysisDraleBex = new Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageMessage)).BeginInit();
            this.panelMessage.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelException.SuspendLayout();
            this.panelDatabaseSays.SuspendLayout();
            this.panelAnalysisDraleBex.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.imageMessage);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1200, 300);
            this.panel1.TabIndex = 1;
            // 
            // imageMessage
            // 
            this.imageMessage.Image = StiReportBaseImages.Notifications.Expired(StiImageSize.Normal, true);
            this.imageMessage.Location = new System.Drawing.Point(488, 50);
            this.imageMessage.Margin = new Padding(6);
            this.imageMessage.Name = "imageMessage";
            this.imageMessage.Size = new System.Drawing.Size(224, 215);
            this.imageMessage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imageMessage.TabIndex = 0;
            this.imageMessage.TabStop = false;
            // 
            // panelMessage
            // 
            this.panelMessage.Controls.Add(this.labelMessage);
            this.panelMessage.Dock = DockStyle.Top;
            this.panelMessage.Location = new System.Drawing.Point(0, 550);
            this.panelMessage.Margin = new Padding(6);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(1200, 174);
            this.panelMessage.TabIndex = 1;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 10.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMessage.ForeColor = System.Drawing.Color.Black;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Margin = new Padding(6, 0, 6, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new Padding(96, 0, 96, 0);
            this.labelMessage.Size = new System.Drawing.Size(1200, 174);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "message";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonContinue);
            this.panelButtons.Controls.Add(this.buttonAskDraleBex);
            this.panelButtons.Controls.Add(this.buttonDownload);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 724);
            this.panelButtons.Margin = new Padding(6);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1200, 125);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonContinue
            // 
            this.buttonContinue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonContinue.ForeColor = System.Drawing.Color.White;
            this.buttonContinue.IsContinueButton = true;
            this.buttonContinue.Location = new System.Drawing.Point(612, 29);
            this.buttonContinue.Margin = new Padding(6);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(157, 60);
            this.buttonContinue.TabIndex = 1;
            this.buttonContinue.Text = "Continue";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new EventHandler(this.ButtonContinue_Click);
            // 
            // buttonAskDraleBex
            // 
            this.buttonAskDraleBex.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonAskDraleBex.Location = new System.Drawing.Point(398, 29);
            this.buttonAskDraleBex.Margin = new Padding(6);
            this.buttonAskDraleBex.Name = "buttonAskDraleBex";
            this.buttonAskDraleBex.Size = new System.Drawing.Size(201, 60);
            this.buttonAskDraleBex.TabIndex = 0;
            this.buttonAskDraleBex.Text = "Ask DraleBex";
            this.buttonAskDraleBex.UseVisualStyleBackColor = true;
            this.buttonAskDraleBex.Click += new EventHandler(this.ButtonAskDraleBex_Click);
            // 
            // buttonDownload
            // 
            this.buttonDownload.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDownload.Location = new System.Drawing.Point(184, 29);
            this.buttonDownload.Margin = new Padding(6);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(201, 60);
            this.buttonDownload.TabIndex = 2;
            this.buttonDownload.Text = "Download";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Visible = false;
            this.buttonDownload.Click += new EventHandler(this.ButtonDownload_Click);
            // 
            // panelException
            // 
            this.panelException.Controls.Add(this.labelException);
            this.panelException.Dock = DockStyle.Top;
            this.panelException.Location = new System.Drawing.Point(0, 350);
            this.panelException.Margin = new Padding(6);
            this.panelException.Name = "panelException";
            this.panelException.Size = new System.Drawing.Size(1200, 180);
            this.panelException.TabIndex = 3;
            // 
            // labelException
            // 
            this.labelException.Dock = DockStyle.Fill;
            this.labelException.Font = new System.Drawing.Font("Arial", 10.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelException.ForeColor = System.Drawing.Color.Black;
            this.labelException.Location = new System.Drawing.Point(0, 0);
            this.labelException.Margin = new Padding(6, 0, 6, 0);
            this.labelException.Name = "labelException";
            this.labelException.Padding = new Padding(96, 0, 96, 0);
            this.labelException.Size = new System.Drawing.Size(1200, 150);
            this.labelException.TabIndex = 0;
            this.labelException.Text = "exception";
            // 
            // panelDatabaseSays
            // 
            this.panelDatabaseSays.Controls.Add(this.labelDatabaseSays);
            this.panelDatabaseSays.Dock = DockStyle.Top;
            this.panelDatabaseSays.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelDatabaseSays.Location = new System.Drawing.Point(0, 300);
            this.panelDatabaseSays.Margin = new Padding(6);
            this.panelDatabaseSays.Name = "panelDatabaseSays";
            this.panelDatabaseSays.Size = new System.Drawing.Size(1200, 50);
            this.panelDatabaseSays.TabIndex = 4;
            // 
            // labelDatabaseSays
            // 
            this.labelDatabaseSays.Dock = DockStyle.Fill;
            this.labelDatabaseSays.Font = new System.Drawing.Font("Arial", 10.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelDatabaseSays.ForeColor = System.Drawing.Color.Black;
            this.labelDatabaseSays.Location = new System.Drawing.Point(0, 0);
            this.labelDatabaseSays.Margin = new Padding(6, 0, 6, 0);
            this.labelDatabaseSays.Name = "labelDatabaseSays";
            this.labelDatabaseSays.Padding = new Padding(96, 0, 96, 0);
            this.labelDatabaseSays.Size = new System.Drawing.Size(1200, 50);
            this.labelDatabaseSays.TabIndex = 0;
            this.labelDatabaseSays.Text = "Database Says";
            this.labelDatabaseSays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelAnalysisDraleBex
            // 
            this.panelAnalysisDraleBex.Controls.Add(this.labelAnalysisDraleBex);
            this.panelAnalysisDraleBex.Dock = DockStyle.Top;
            this.panelAnalysisDraleBex.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelAnalysisDraleBex.Location = new System.Drawing.Point(0, 500);
            this.panelAnalysisDraleBex.Margin = new Padding(6);
            this.panelAnalysisDraleBex.Name = "panelAnalysisDraleBex";
            this.panelAnalysisDraleBex.Size = new System.Drawing.Size(1200, 52);
            this.panelAnalysisDraleBex.TabIndex = 5;
            // 
            // labelAnalysisDraleBex
            // 
            this.labelAnalysisDraleBex.Dock = DockStyle.Fill;
            this.labelAnalysisDraleBex.Font = new System.Drawing.Font("Arial", 10.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAnalysisDraleBex.ForeColor = System.Drawing.Color.Black;
            this.labelAnalysisDraleBex.Location = new System.Drawing.Point(0, 0);
            this.labelAnalysisDraleBex.Margin = new Padding(6, 12, 6, 0);
            this.labelAnalysisDraleBex.Name = "labelAnalysisDraleBex";
            this.labelAnalysisDraleBex.Padding = new Padding(96, 0, 96, 0);
            this.labelAnalysisDraleBex.Size = new System.Drawing.Size(1200, 50);
            this.labelAnalysisDraleBex.TabIndex = 0;
            this.labelAnalysisDraleBex.Text = "DraleBex Analysis";
            this.labelAnalysisDraleBex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PriviVelExceptionForm
            // 
            this.AcceptButton = this.buttonContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1200, 889);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.panelAnalysisDraleBex);
            this.Controls.Add(this.panelException);
            this.Controls.Add(this.panelDatabaseSays);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriviVelExceptionForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Exception Report";
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageMessage)).EndInit();
            this.panelMessage.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelException.ResumeLayout(false);
            this.panelDatabaseSays.ResumeLayout(false);
            this.panelAnalysisDraleBex.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
