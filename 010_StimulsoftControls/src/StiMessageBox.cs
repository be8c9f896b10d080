/*
 * Shows a modal message dialog built from one designer layout that holds every button, then
 * trimmed to the requested MessageBoxButtons set. Every Show overload funnels into ShowCore.
 * ShowCore creates a fresh form, removes unneeded buttons through one of the Set*Buttons methods,
 * sizes the form from the measured text and the remaining buttons, and picks an icon and a sound.
 * It then returns the result of ShowDialog. The default button's focus is set while configuring
 * and set again by a one-shot timer once the dialog is showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.Media;

#pragma warning disable 1591


namespace Stimulsoft.Controls
{
	public class StiMessageBox : StiForm
	{
		#region Fields
        /// <summary>
        /// Drawn by PictureIcon_Paint; it stays null for MessageBoxIcon.None and unmatched values,
        /// and then nothing is painted.
        /// </summary>
        private Image imageMessage = null;
		/// <summary>
		/// Kept only so the paint handler can nudge the question image down.
		/// </summary>
		private MessageBoxIcon iconMessage;

        private System.ComponentModel.IContainer components = null;
        private StiButton buttonOK;
        internal StiLabel labelMessage;
        private StiButtonPanel panelButtons;
        private StiButton buttonYes;
        private StiButton buttonNo;
        private StiToolButton separatorOK;
        private StiToolButton separatorYes;
        private StiToolButton separatorNo;
		private StiButton buttonCancel;
		private Panel pictureIcon;
		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent has to run first because Localize writes into the buttons it
		/// creates.
		/// </summary>
		public StiMessageBox()
		{
		    InitializeComponent();

            Localize();
            KeyPreview = true;
            KeyDown += This_KeyDown;
		}

        private void Localize()
        {
            buttonYes.Text = Loc.GetEnum("DialogResultYes");
            buttonNo.Text = Loc.GetEnum("DialogResultNo");
            buttonOK.Text = Loc.GetEnum("DialogResultOK");
            buttonCancel.Text = Loc.GetEnum("DialogResultCancel");
        }

        /// <summary>
        /// Leaves only buttonOK and the still hidden separatorOK in the panel; AcceptButton and
        /// CancelButton both point at OK, so either dialog key picks it.
        /// </summary>
        internal void SetOkButtons()
        {
            panelButtons.Controls.Remove(buttonYes);
            panelButtons.Controls.Remove(buttonNo);
            panelButtons.Controls.Remove(buttonCancel);
            panelButtons.Controls.Remove(separatorYes);
            panelButtons.Controls.Remove(separatorNo);

            AcceptButton = buttonOK;
            CancelButton = buttonOK;
	        buttonOK.HotFocus = false;
        }


        /// <summary>
        /// Keeps OK, Cancel and the separator between them, which is made visible here. Focus has
        /// no effect before the form is shown, which is why ShowCore's timer repeats it.
        /// </summary>
        internal void SetOkCancelButtons()
        {
            panelButtons.Controls.Remove(buttonYes);
            panelButtons.Controls.Remove(buttonNo);
            panelButtons.Controls.Remove(separatorYes);
            panelButtons.Controls.Remove(separatorNo);
            separatorOK.Visible = true;

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
	        buttonOK.HotFocus = false;
			buttonOK.Focus();
        }


        /// <summary>
        /// Keeps Yes, separatorYes and No. Only Button1 sets an AcceptButton; for Button2 the timer
        /// focuses No later. No CancelButton is set, and ShowCore hides the control box for this
        /// set.
        /// </summary>
        internal void SetYesNoButtons(MessageBoxDefaultButton defaultButton)
        {
            panelButtons.Controls.Remove(buttonOK);
            panelButtons.Controls.Remove(buttonCancel);
            panelButtons.Controls.Remove(separatorNo);

            if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                AcceptButton = buttonYes;
                buttonYes.HotFocus = false;
                buttonYes.Focus();
            }
        }

        /// <summary>
        /// Removes only OK; the hidden separatorOK stays in the panel but takes no docking space.
        /// </summary>
        internal void SetYesNoCancelButtons(MessageBoxDefaultButton defaultButton)
        {
            panelButtons.Controls.Remove(buttonOK);

            CancelButton = buttonCancel;
            if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                AcceptButton = buttonYes;
                buttonYes.HotFocus = false;
                buttonYes.Focus();
            }
            if (defaultButton == MessageBoxDefaultButton.Button2)
                buttonNo.Focus();
            if (defaultButton == MessageBoxDefaultButton.Button3)
                buttonCancel.Focus();
        }

        /// <summary>
        /// Each Show overload forwards to ShowCore, filling in no owner, an empty caption, OK, no
        /// icon and Button1 wherever the caller gives none.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return ShowCore(null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption)
        {
            return ShowCore(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return ShowCore(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string okText = null)
        {
            return ShowCore(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, okText);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowCore(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowCore(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowCore(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowCore(null, text, caption, buttons, icon, defaultButton, null);
        }

        /// <summary>
        /// Seven-argument calls bind here, because the wider overload would need its defaults; this
        /// one adds null Yes and No texts.
        /// </summary>
        public static DialogResult ShowCore(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string okText = null)
        {
            return ShowCore(owner, text, caption, buttons, icon, defaultButton, okText, null, null);
        }

        public static DialogResult ShowCore(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton 
            defaultButton, string okText = null, string yesText = null, string noText = null)
        {
            // Each call builds its own form, so no state carries between dialogs; the using block
            // disposes it after ShowDialog returns.
            using (var messageBox = new StiMessageBox())
            {
                // Set before the width is computed below, because that width is measured from the
                // buttons.
                if(!string.IsNullOrEmpty(okText))
                    messageBox.buttonOK.Text = okText;

                if (buttons == MessageBoxButtons.OK)
                    messageBox.SetOkButtons();

                else if (buttons == MessageBoxButtons.OKCancel)
                    messageBox.SetOkCancelButtons();

                else if (buttons == MessageBoxButtons.YesNo)
                {
                    // Without the control box the title bar has no close button; Escape still
                    // closes through This_KeyDown.
                    messageBox.ControlBox = false;
                    messageBox.SetYesNoButtons(defaultButton);

                    // Custom Yes and No texts are honoured only for the YesNo set.
                    if(!string.IsNullOrEmpty(yesText))
                        messageBox.buttonYes.Text = yesText;
                    if (!string.IsNullOrEmpty(noText))
                        messageBox.buttonNo.Text = noText;
                }

                else if (buttons == MessageBoxButtons.YesNoCancel)
                    messageBox.SetYesNoCancelButtons(defaultButton);

	            messageBox.ShowInTaskbar = false;
				messageBox.Text = caption;
                messageBox.labelMessage.Text = text;
                // The wider of message and button row wins. For YesNoCancel with no icon and short
                // text, where StiScaleUI returns its argument: buttons 80+8+80+8+8+80+96 = 360
                // against 348 for the message, so the form is 360 wide.
                messageBox.Width = Math.Max(GetTotalMessageWidth(messageBox, icon), GetTotalWidth(messageBox));
                // Must follow the width change, because the extra height is measured against the
                // label's current width.
                messageBox.Height += GetExtraMessageHeight(messageBox);
                messageBox.iconMessage = icon;
                messageBox.imageMessage = GetIcon(icon);
                messageBox.pictureIcon.Visible = messageBox.imageMessage != null;

                PlaySound(icon);

                // The first tick comes after ShowDialog has started the message loop, when the
                // buttons can take focus. The timer stops and disposes itself, so the default
                // focus is applied once.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (c, e) =>
				              	{
				              		timer.Stop();
                                    timer.Dispose();

									// OKCancel always refocuses OK; YesNo with Button1 and the OK
									// set rely on the earlier setup.
									if (buttons == MessageBoxButtons.OKCancel)
	                                    messageBox.buttonOK.Focus();

                                    else if (buttons == MessageBoxButtons.YesNo)
				              		{
                                        if (defaultButton == MessageBoxDefaultButton.Button2)
                                            messageBox.buttonNo.Focus();
				              		}

									else if (buttons == MessageBoxButtons.YesNoCancel)
									{
										if (defaultButton == MessageBoxDefaultButton.Button2)
											messageBox.buttonNo.Focus();

										if (defaultButton == MessageBoxDefaultButton.Button3)
											messageBox.buttonCancel.Focus();
									}
				              	};
                timer.Start();

                return messageBox.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Error, which shares its value with Hand and Stop, plays Hand; Information and Warning
        /// share Beep; Question and None stay silent.
        /// </summary>
        private static void PlaySound(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error) SystemSounds.Hand.Play();
            if (icon == MessageBoxIcon.Information) SystemSounds.Beep.Play();
            if (icon == MessageBoxIcon.Warning) SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Aliased members such as Stop, Asterisk and Exclamation share values with these cases and
        /// land here too; anything else returns null.
        /// </summary>
        private static Image GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return StiControlImages.SystemParts.Error(StiImageSize.Size32, true);

                case MessageBoxIcon.Question:
                    return StiControlImages.SystemParts.Question(StiImageSize.Size32, true);

                case MessageBoxIcon.Warning:
                    return StiControlImages.SystemParts.Warning(StiImageSize.Size32, true);

                case MessageBoxIcon.Information:
                    return StiControlImages.SystemParts.Information(StiImageSize.Size32, true);
            }

            return null;
        }

        /// <summary>
        /// For text 100 px wide with unit scale: 100+48 = 148, raised to the 300 floor, plus 4×12
        /// gives 348. The 63 px icon panel adds more when an icon is given, giving 411. Text over
        /// 452 px is capped at 500 before the additions and wraps instead.
        /// </summary>
        private static int GetTotalMessageWidth(StiMessageBox messageBox, MessageBoxIcon icon)
        {
            var width = TextRenderer.MeasureText(messageBox.labelMessage.Text, messageBox.labelMessage.Font).Width + StiScaleUI.I(48);
            width = Math.Max(width, StiScaleUI.I(300));
	        width = Math.Min(width, StiScaleUI.I(500));
	        width += StiScaleUI.I12*4;

	        if (icon != MessageBoxIcon.None)
	            width += messageBox.pictureIcon.Width;

	        return width;
        }

        /// <summary>
        /// Wraps the text at the label width minus its 16 px padding on each side and returns how
        /// much taller the label must grow. A 99 px label with 100 px of wrapped text needs
        /// 100+32-99 = 33. Text that fits returns 0, never a negative value.
        /// </summary>
        private static int GetExtraMessageHeight(StiMessageBox messageBox)
        {
            var label = messageBox.labelMessage;
            int constrainedWidth = label.Width - label.Padding.Horizontal;
            if (constrainedWidth <= 0)
                return 0;

            var size = TextRenderer.MeasureText(label.Text, label.Font, new Size(constrainedWidth, int.MaxValue), TextFormatFlags.WordBreak);
            return Math.Max(0, size.Height + label.Padding.Vertical - label.Height);
        }

        /// <summary>
        /// Sums the widths of every control still in the panel, hidden separators included, plus 96
        /// scaled pixels.
        /// </summary>
        private static int GetTotalWidth(StiMessageBox messageBox)
        {
	        return messageBox.panelButtons.Controls.Cast<Control>().Select(c => c.Width).Sum() + StiScaleUI.I(96);
        }

        /// <summary>
        /// KeyPreview gives the form Escape before the focused control. Marking it handled and
        /// closing ends ShowDialog for every button set.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true; 
                Close();
            }
        }

		/// <summary>
		/// The panel is docked at the form's top-left, so its Bounds match its own coordinates. The
		/// image is right-aligned and centred vertically, then lowered by I2. With 63×99 and a 32
		/// px image it lands at x 31, y 33 plus I2.
		/// </summary>
		private void PictureIcon_Paint(object sender, PaintEventArgs e)
		{
			if (imageMessage == null) return;

			var g = e.Graphics;
			var rect = pictureIcon.Bounds;
			rect = new Rectangle(rect.Right - imageMessage.Width, rect.Top + (rect.Height - imageMessage.Height) / 2 + StiScaleUI.I2, imageMessage.Width, imageMessage.Height);
			if (iconMessage == MessageBoxIcon.Question) rect.Y += StiScaleUI.I2;
			g.DrawImage(imageMessage, rect);
		}
        #endregion

        #region Methods.Overrided
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Right-docked controls lay out with the last added outermost, so left to right the panel
        /// reads Yes, No, OK, Cancel with separators between.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Stimulsoft.Controls.StiButton();
            this.labelMessage = new Stimulsoft.Controls.StiLabel();
            this.panelButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonYes = new Stimulsoft.Controls.StiButton();
            this.separatorYes = new Stimulsoft.Controls.StiToolButton();
            this.separatorOK = new Stimulsoft.Controls.StiToolButton();
            this.buttonNo = new Stimulsoft.Controls.StiButton();
            this.separatorNo = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.pictureIcon = new System.Windows.Forms.Panel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AutoWidth = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.FixedHeight = true;
            this.buttonOK.Location = new System.Drawing.Point(308, 12);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOK.MinAutoWidth = 80;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 26);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // separatorOK
            // 
            this.separatorOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorOK.Location = new System.Drawing.Point(132, 12);
            this.separatorOK.Name = "separatorOK";
            this.separatorOK.Size = new System.Drawing.Size(8, 26);
            this.separatorOK.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Space;
            this.separatorOK.TabIndex = 14;
            this.separatorOK.Visible = false;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 9F);
            this.labelMessage.Location = new System.Drawing.Point(63, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(16);
            this.labelMessage.Size = new System.Drawing.Size(337, 99);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "Message";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonYes);
            this.panelButtons.Controls.Add(this.separatorYes);
            this.panelButtons.Controls.Add(this.buttonNo);
            this.panelButtons.Controls.Add(this.separatorNo);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.separatorOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 99);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(2);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(400, 50);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonYes
            // 
            this.buttonYes.AutoWidth = true;
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonYes.FixedHeight = true;
            this.buttonYes.Location = new System.Drawing.Point(52, 12);
            this.buttonYes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonYes.MinAutoWidth = 80;
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(80, 26);
            this.buttonYes.TabIndex = 0;
            this.buttonYes.Text = "Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            // 
            // separatorYes
            // 
            this.separatorYes.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorYes.Location = new System.Drawing.Point(132, 12);
            this.separatorYes.Name = "separatorYes";
            this.separatorYes.Size = new System.Drawing.Size(8, 26);
            this.separatorYes.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Space;
            this.separatorYes.TabIndex = 13;
            // 
            // buttonNo
            // 
            this.buttonNo.AutoWidth = true;
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNo.FixedHeight = true;
            this.buttonNo.Location = new System.Drawing.Point(140, 12);
            this.buttonNo.Margin = new System.Windows.Forms.Padding(2);
            this.buttonNo.MinAutoWidth = 80;
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(80, 26);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "No";
            this.buttonNo.UseVisualStyleBackColor = true;
            // 
            // separatorNo
            // 
            this.separatorNo.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorNo.Location = new System.Drawing.Point(220, 12);
            this.separatorNo.Name = "separatorNo";
            this.separatorNo.Size = new System.Drawing.Size(8, 26);
            this.separatorNo.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Space;
            this.separatorNo.TabIndex = 12;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoWidth = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(228, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.MinAutoWidth = 80;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // pictureIcon
            // 
            this.pictureIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureIcon.Margin = new System.Windows.Forms.Padding(2);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.pictureIcon.Size = new System.Drawing.Size(63, 99);
            this.pictureIcon.TabIndex = 3;
            this.pictureIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureIcon_Paint);
            // 
            // StiMessageBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 149);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureIcon);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.KeyPreview = true;
            this.Name = "StiMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiMessageBox";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
