/*
 * Lets the AI assistant check the format string in a text box: the wrapper exposes the box's text
 * and the report's script language to an AI session, and Check opens that session with the
 * format-check action. The session is created on first use and reused, and a lockCheck flag
 * ignores repeated Check calls until a timer fires 800 ms after the window opens.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.DraleBex
{
    internal sealed class StiTextFormatAIWrapper : IStiTextFormatEditorDraleBex
    {
        private readonly StiEditBox textBox;
        private readonly StiReport report;
        private readonly Form ownerForm;
        private IStiTextFormatAIChatSession aiSession;
        private bool lockCheck;

        public StiTextFormatAIWrapper(StiEditBox textBox, StiReport report, Form ownerForm)
        {
            this.textBox = textBox;
            this.report = report;
            this.ownerForm = ownerForm;
        }

        public string GetFormat()
        {
            return this.textBox.Text;
        }

        public void ApplyValue(string text)
        {
            this.textBox.Text = text;
        }

        public string GetScriptLanguage()
        {
            if (this.report == null)
                return "C#";

            switch (this.report.ScriptLanguage)
            {
                case StiReportLanguageType.CSharp:
                    return "C#";

                case StiReportLanguageType.JS:
                    return "JS";

                case StiReportLanguageType.VB:
                    return "VB";

                default:
                    // Only C#, JS and VB are mapped; any other script language throws
                    // NotSupportedException.
                    throw new NotSupportedException();
            }
        }

        public void Check()
        {
            if (this.lockCheck)
                return;
            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            if (this.aiSession == null)
                this.aiSession = StiAIAssistantCreator.GetTextFormatAIChatSession(this);

            // With no session there is nothing to show, so the lock is dropped at once.
            if (this.aiSession == null)
            {
                this.lockCheck = false;
                return;
            }

            this.aiSession.ClearAndInitChat();
            this.aiSession.CustomAction = StiAIButtonActionId.Action_CheckTextFormat;

            StiAIAssistantCreator.ShowAI( this.aiSession, this.ownerForm);

            // The 800 ms delay keeps a second click from reopening the assistant while it appears;
            // the Windows Forms timer ticks on the UI thread.
            var timerUnlock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        /// <summary>
        /// Stops the timer on its first tick, so it fires only once, and clears the lock that Check
        /// set.
        /// </summary>
        private void TimerUnlock_Tick(object sender, EventArgs e)
        {
            var timer = (System.Windows.Forms.Timer)sender;
            timer.Stop();

            this.lockCheck = false;
        }
    }
}
