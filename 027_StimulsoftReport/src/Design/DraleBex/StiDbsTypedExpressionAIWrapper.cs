using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.DraleBex
{
    /// <summary>
    /// Wraps an editor of a dashboard element's expression (a meter), whose functions come from the
    /// element, and hands it to the dashboard expression assistant session. There is one wrapper per
    /// editor, cached in the static table.
    /// </summary>
    internal sealed class StiDbsTypedExpressionAIWrapper : IStiDbsTypesExpressionEditorDraleBex
    {
        private StiReport report;

        private Control editor;

        private Form ownerForm;

        private IStiDbsTypedExpressionAIChatSession session;

        private IStiMeterFunctionsProvider meterFunctionsProvider;

        /// <summary>
        /// Keyed by the editor control and shared by all instances.
        /// </summary>
        private static Hashtable hashtable = new Hashtable();

        private bool lockCheck;

        private Type returnType = typeof(string);

        public string GetExpression()
        {
            return this.editor.Text;
        }

        public void ApplyValue(string text)
        {
            this.editor.Text = text;
        }

        public object GetReport()
        {
            return this.report;
        }

        public string GetReturnType()
        {
            return (this.returnType ?? typeof(string)).ToString();
        }

        /// <summary>
        /// The functions the element's meter offers, or none without a provider.
        /// </summary>
        public List<string> GetFunctions()
        {
            return this.meterFunctionsProvider?.GetFunctions() ?? new List<string>();
        }

        /// <summary>
        /// Opens the assistant's chat on the editor; while it opens, a second call is ignored.
        /// </summary>
        internal void ShowChat()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            if (this.session == null)
                this.session = StiAIAssistantCreator.GetDbsTypedExpressionSession(this);

            if (this.session == null)
            {
                this.lockCheck = false;
                return;
            }

            this.session.ClearAndInitChat();

            StiAIAssistantCreator.ShowAI(this.session, this.ownerForm);

            // Releases the lock 800 ms after the chat is shown, so rapid repeated clicks cannot
            // reopen it.
            var timerUnlock = new Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        public static void ShowChatAI(StiReport report, Control editor, Type returnType, IStiMeterFunctionsProvider meterFunctionsProvider, bool onlyAICheck = false)
        {
            var wrapper = GetWrapper(report, editor);
            wrapper.returnType = returnType;
            wrapper.meterFunctionsProvider = meterFunctionsProvider;
            wrapper.ShowChat();
        }

        private static StiDbsTypedExpressionAIWrapper GetWrapper(StiReport report, Control editor)
        {
            lock (hashtable)
            {
                if (!(hashtable[editor] is StiDbsTypedExpressionAIWrapper wrapper))
                {
                    wrapper = new StiDbsTypedExpressionAIWrapper(report, editor, editor.FindForm());
                    hashtable[editor] = wrapper;
                }

                return wrapper;
            }
        }

        public StiDbsTypedExpressionAIWrapper(StiReport report, Control editor, Form ownerForm)
        {
            this.report = report;
            this.editor = editor;
            this.ownerForm = ownerForm;
        }

        private void TimerUnlock_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();

            this.lockCheck = false;
        }
    }
}
