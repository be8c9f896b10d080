/*
 * Shows a modal message dialog built from one form whose button panel starts with every Yes, No,
 * OK and Cancel button, plus spacer controls. The static Show overloads all funnel into ShowCore.
 * ShowCore creates the form, strips the unneeded buttons with one of the Set...Buttons methods,
 * fills in the caption and text, sizes the width from the message and the remaining buttons, picks
 * an icon and a sound, and runs ShowDialog. A short timer re-applies the default-button focus once
 * the dialog is up. The chosen icon kind and its image live in fields read by the icon panel's
 * paint handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    public class StiMessageBox : StiForm
    {
        #region Fields
        /// <summary>
        /// Image drawn by PictureIcon_Paint; when it is null nothing is drawn and the icon panel is
        /// hidden.
        /// </summary>
        private Image imageMessage;
        /// <summary>
        /// Kept so the paint handler can shift the Question image down by an extra I2.
        /// </summary>
        private MessageBoxIcon iconMessage;
        private System.ComponentModel.IContainer components;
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

        #region Methods
        public StiMessageBox()
        {
            this.InitializeComponent();

            this.Localize();

            this.KeyPreview = true;
            // KeyPreview lets the form see Escape before the focused button does, so This_KeyDown
            // can close the dialog even when no CancelButton is set, as with the Yes/No set.
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
        }

        /// <summary>
        /// Runs from the constructor, so the localized texts are in place before ShowCore replaces
        /// any of them with okText, yesText or noText.
        /// </summary>
        private void Localize()
        {
            this.buttonYes.Text = Base.Localization.Loc.GetEnum("DialogResultYes");
            this.buttonNo.Text = Base.Localization.Loc.GetEnum("DialogResultNo");
            this.buttonOK.Text = Base.Localization.Loc.GetEnum("DialogResultOK");
            this.buttonCancel.Text = Base.Localization.Loc.GetEnum("DialogResultCancel");
        }

        /// <summary>
        /// Leaves only buttonOK and the hidden separatorOK on the panel. Because OK is both the
        /// accept and the cancel button, Enter and the form's cancel key both answer through
        /// buttonOK.
        /// </summary>
        internal void SetOkButtons()
        {
            this.panelButtons.Controls.Remove(this.buttonYes);
            this.panelButtons.Controls.Remove(this.buttonNo);
            this.panelButtons.Controls.Remove(this.buttonCancel);
            this.panelButtons.Controls.Remove(this.separatorYes);
            this.panelButtons.Controls.Remove(this.separatorNo);

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;

            this.buttonOK.HotFocus = false;
        }

        internal void SetOkCancelButtons()
        {
            this.panelButtons.Controls.Remove(this.buttonYes);
            this.panelButtons.Controls.Remove(this.buttonNo);
            this.panelButtons.Controls.Remove(this.separatorYes);
            this.panelButtons.Controls.Remove(this.separatorNo);

            // The OK spacer sits between OK and Cancel in the docked row, so showing it puts a gap
            // between the two buttons.
            this.separatorOK.Visible = true;

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;

            this.buttonOK.HotFocus = false;
            // The form is not shown yet when this runs, so ShowCore's timer focuses buttonOK again
            // once the dialog is open.
            this.buttonOK.Focus();
        }

        /// <summary>
        /// Keeps Yes, its spacer and No, and assigns no CancelButton. Only a Button1 default is
        /// handled here; a Button2 default is focused later by ShowCore's timer.
        /// </summary>
        internal void SetYesNoButtons(MessageBoxDefaultButton defaultButton)
        {
            this.panelButtons.Controls.Remove(this.buttonOK);
            this.panelButtons.Controls.Remove(this.buttonCancel);
            this.panelButtons.Controls.Remove(this.separatorNo);

            if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                this.AcceptButton = this.buttonYes;
                this.buttonYes.HotFocus = false;
                this.buttonYes.Focus();
            }
        }

        /// <summary>
        /// Removes only buttonOK, so both spacers stay. Escape maps to Cancel, and the button
        /// chosen by Button1, Button2 or Button3 gets focus; ShowCore's timer focuses Button2 and
        /// Button3 again once the dialog is visible.
        /// </summary>
        internal void SetYesNoCancelButtons(MessageBoxDefaultButton defaultButton)
        {
            this.panelButtons.Controls.Remove(this.buttonOK);

            this.CancelButton = this.buttonCancel;

            if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                this.AcceptButton = this.buttonYes;
                this.buttonYes.HotFocus = false;
                this.buttonYes.Focus();
            }

            if (defaultButton == MessageBoxDefaultButton.Button2)
            {
                this.buttonNo.Focus();
            }

            if (defaultButton == MessageBoxDefaultButton.Button3)
            {
                this.buttonCancel.Focus();
            }
        }

        /// <summary>
        /// Each Show overload fills whatever it omits with no owner, an empty caption, the OK
        /// button set, no icon and Button1 as the default before calling ShowCore.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return StiMessageBox.ShowCore(null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption)
        {
            return StiMessageBox.ShowCore(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return StiMessageBox.ShowCore(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string okText = null)
        {
            return StiMessageBox.ShowCore(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, okText);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return StiMessageBox.ShowCore(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return StiMessageBox.ShowCore(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return StiMessageBox.ShowCore(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return StiMessageBox.ShowCore(null, text, caption, buttons, icon, defaultButton, null);
        }

        public static DialogResult ShowCore(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string okText = null)
        {
            // Forwards with no custom Yes or No texts.
            return StiMessageBox.ShowCore(owner, text, caption, buttons, icon, defaultButton, okText, null, null);
        }

        public static DialogResult ShowCore(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string okText = null, string yesText = null, string noText = null)
        {
            // The using block disposes the form once ShowDialog returns, so only the DialogResult
            // is handed back. Button kinds other than the four handled below match no branch, and
            // every button then stays on the panel.
            using (StiMessageBox messageBox = new StiMessageBox())
            {
                // Overrides the OK text for every button set; a null or empty value keeps the
                // localized text.
                if (!string.IsNullOrEmpty(okText))
                    messageBox.buttonOK.Text = okText;

                if (buttons == MessageBoxButtons.OK)
                    messageBox.SetOkButtons();

                else if (buttons == MessageBoxButtons.OKCancel)
                    messageBox.SetOkCancelButtons();

                else if (buttons == MessageBoxButtons.YesNo)
                {
                    // Hides the title-bar control box, so a Yes/No dialog closes only through a
                    // button or through the Escape handler.
                    messageBox.ControlBox = false;
                    messageBox.SetYesNoButtons(defaultButton);
                    // Custom Yes and No texts are applied only for this button set, after
                    // SetYesNoButtons has run.
                    if (!string.IsNullOrEmpty(yesText))
                        messageBox.buttonYes.Text = yesText;
                    
                    if (!string.IsNullOrEmpty(noText))
                        messageBox.buttonNo.Text = noText;
                }

                else if (buttons == MessageBoxButtons.YesNoCancel)
                    messageBox.SetYesNoCancelButtons(defaultButton);


                messageBox.ShowInTaskbar = false;
                messageBox.Text = caption;
                // The message must be set before the width is computed, because
                // GetTotalMessageWidth measures the label's text.
                messageBox.labelMessage.Text = text;
                // Runs after the Set...Buttons call, so GetTotalWidth sums only the controls left
                // on the panel. The form takes whichever is larger, the message width or the
                // button-row width.
                messageBox.Width = Math.Max(GetTotalMessageWidth(messageBox, icon), GetTotalWidth(messageBox));
                messageBox.iconMessage = icon;
                // GetIcon returns an image for every icon except None, so the panel is shown
                // exactly when GetTotalMessageWidth has added its width.
                messageBox.imageMessage = GetIcon(icon);
                messageBox.pictureIcon.Visible = messageBox.imageMessage != null;

                PlaySound(icon);

                // The earlier Focus calls ran before the form was shown. This Windows Forms timer
                // ticks on the UI thread about 100 ms into the modal loop, stops and disposes
                // itself, and then focuses the default button again. The OK set needs no work
                // here.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (c, e) =>
                {
                    timer.Stop();
                    timer.Dispose();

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

                        else if (defaultButton == MessageBoxDefaultButton.Button3)
                            messageBox.buttonCancel.Focus();
                    }
                };
                timer.Start();

                return messageBox.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Error plays the Hand sound, and Information and Warning play the Beep sound; Question
        /// and None are silent. The aliases Hand, Stop, Asterisk and Exclamation share these enum
        /// values and behave the same.
        /// </summary>
        private static void PlaySound(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error)
                SystemSounds.Hand.Play();
            
            if (icon == MessageBoxIcon.Information)
                SystemSounds.Beep.Play();
            
            if (icon == MessageBoxIcon.Warning)
                SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Icons come in Large size. None, and any value not listed, yields null.
        /// </summary>
        private static Image GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    return StiControlImages.SystemParts.Information(Base.StiImageSize.Large, true);

                case MessageBoxIcon.Warning:
                    return StiControlImages.SystemParts.Warning(Base.StiImageSize.Large, true);

                case MessageBoxIcon.Error:
                    return StiControlImages.SystemParts.Error(Base.StiImageSize.Large, true);

                case MessageBoxIcon.Question:
                    return StiControlImages.SystemParts.Question(Base.StiImageSize.Large, true);
            }
            return null;
        }

        private static int GetTotalMessageWidth(StiMessageBox messageBox, MessageBoxIcon icon)
        {
            // The measured single-line text width plus I(48) is held between I(300) and I(500).
            // Then I12*4 and, when an icon is shown, the icon panel width are added. For example,
            // a text measuring past the upper bound still counts as I(500) plus those extras, so a
            // long message cannot widen the form without limit.
            int width = TextRenderer.MeasureText(messageBox.labelMessage.Text, messageBox.labelMessage.Font).Width + Base.StiScaleUI.I(48);
            width = Math.Max(width, Base.StiScaleUI.I(300));
            width = Math.Min(width, Base.StiScaleUI.I(500));
            width += Base.StiScaleUI.I12 * 4;

            if (icon != MessageBoxIcon.None)
                width += messageBox.pictureIcon.Width;

            return width;
        }

        private static int GetTotalWidth(StiMessageBox messageBox)
        {
            // Sums the Width of every control still on the button panel, hidden spacers included,
            // and adds I(96).
            return messageBox.panelButtons.Controls.Cast<Control>().Select(c => c.Width).Sum() + Base.StiScaleUI.I(96);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // When this handler gets Escape it closes the form directly; with no DialogResult set,
            // ShowDialog then returns Cancel.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void PictureIcon_Paint(object sender, PaintEventArgs e)
        {
            if (this.imageMessage == null)
                return;

            Graphics graphics = e.Graphics;

            // The panel is docked at the form's top-left, so its Bounds origin is 0,0 and lines up
            // with its own drawing surface. The image sits flush with the right edge and is
            // centred vertically, nudged down by I2. For example, a 63x99 panel with a 32x32 image
            // gives X = 31 and Y = 33 + I2.
            var rectIcon = this.pictureIcon.Bounds;
            rectIcon = new Rectangle(
                (rectIcon.Right - this.imageMessage.Width),
                (rectIcon.Top + (rectIcon.Height - this.imageMessage.Height) / 2) + Base.StiScaleUI.I2,
                this.imageMessage.Width,
                this.imageMessage.Height);

            if (this.iconMessage == MessageBoxIcon.Question)
                rectIcon.Y += Base.StiScaleUI.I2;

            graphics.DrawImage(this.imageMessage, rectIcon);
        }
        #endregion

        #region Methods.Designer generated
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Adds the seven panel controls in the order Yes, spacer, No, spacer, OK, spacer, Cancel.
        /// Docked right, they lay out left to right in that same order, which the Set...Buttons
        /// methods then thin out.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new StiButton();
            this.labelMessage = new StiLabel();
            this.panelButtons = new StiButtonPanel();
            this.buttonYes = new StiButton();
            this.separatorYes = new StiToolButton();
            this.separatorOK = new StiToolButton();
            this.buttonNo = new StiButton();
            this.separatorNo = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.pictureIcon = new Panel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AutoWidth = true;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Dock = DockStyle.Right;
            this.buttonOK.FixedHeight = true;
            this.buttonOK.Location = new Point(308, 12);
            this.buttonOK.Margin = new Padding(2);
            this.buttonOK.MinAutoWidth = 80;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // separatorOK
            // 
            this.separatorOK.Dock = DockStyle.Right;
            this.separatorOK.Location = new Point(132, 12);
            this.separatorOK.Name = "separatorOK";
            this.separatorOK.Size = new Size(8, 26);
            this.separatorOK.Style = StiToolBarButtonStyle.Space;
            this.separatorOK.TabIndex = 14;
            this.separatorOK.Visible = false;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.Font = new Font("Arial", 9F);
            this.labelMessage.Location = new Point(63, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new Padding(16);
            this.labelMessage.Size = new Size(337, 99);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "Message";
            this.labelMessage.TextAlign = ContentAlignment.MiddleLeft;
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
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 99);
            this.panelButtons.Margin = new Padding(2);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(400, 50);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonYes
            // 
            this.buttonYes.AutoWidth = true;
            this.buttonYes.DialogResult = DialogResult.Yes;
            this.buttonYes.Dock = DockStyle.Right;
            this.buttonYes.FixedHeight = true;
            this.buttonYes.Location = new Point(52, 12);
            this.buttonYes.Margin = new Padding(2);
            this.buttonYes.MinAutoWidth = 80;
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(80, 26);
            this.buttonYes.TabIndex = 0;
            this.buttonYes.Text = "Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            // 
            // separatorYes
            // 
            this.separatorYes.Dock = DockStyle.Right;
            this.separatorYes.Location = new Point(132, 12);
            this.separatorYes.Name = "separatorYes";
            this.separatorYes.Size = new Size(8, 26);
            this.separatorYes.Style = StiToolBarButtonStyle.Space;
            this.separatorYes.TabIndex = 13;
            // 
            // buttonNo
            // 
            this.buttonNo.AutoWidth = true;
            this.buttonNo.DialogResult = DialogResult.No;
            this.buttonNo.Dock = DockStyle.Right;
            this.buttonNo.FixedHeight = true;
            this.buttonNo.Location = new Point(140, 12);
            this.buttonNo.Margin = new Padding(2);
            this.buttonNo.MinAutoWidth = 80;
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(80, 26);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "No";
            this.buttonNo.UseVisualStyleBackColor = true;
            // 
            // separatorNo
            // 
            this.separatorNo.Dock = DockStyle.Right;
            this.separatorNo.Location = new Point(220, 12);
            this.separatorNo.Name = "separatorNo";
            this.separatorNo.Size = new Size(8, 26);
            this.separatorNo.Style = StiToolBarButtonStyle.Space;
            this.separatorNo.TabIndex = 12;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoWidth = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new Point(228, 12);
            this.buttonCancel.Margin = new Padding(2);
            this.buttonCancel.MinAutoWidth = 80;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // pictureIcon
            // 
            this.pictureIcon.Dock = DockStyle.Left;
            this.pictureIcon.Location = new Point(0, 0);
            this.pictureIcon.Margin = new Padding(2);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Padding = new Padding(24, 0, 0, 0);
            this.pictureIcon.Size = new Size(63, 99);
            this.pictureIcon.TabIndex = 3;
            this.pictureIcon.Paint += PictureIcon_Paint;
            // 
            // StiMessageBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 149);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureIcon);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiMessageBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;
            this.Text = "StiMessageBox";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
