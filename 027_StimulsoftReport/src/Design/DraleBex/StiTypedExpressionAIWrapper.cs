/*
 * Connects an expression editor that carries an expected return type to the AI assistant. A
 * wrapper is cached per editor control in a static table. CheckExpression and ShowChatAI fetch it,
 * store the expression kind and return type on it, then either validate the text or open the chat.
 * Check runs StiAIExpressionChecker against the report and return type, and when AI chat is
 * enabled and a result comes back, the user may switch to the AI path. ShowChat and the AI check
 * share one session and one lockCheck flag, which a timer clears 800 ms after the assistant opens.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.DraleBex
{
    internal sealed class StiTypedExpressionAIWrapper : IStiTypedExpressionEditorDraleBex
    {
        private StiReport report;

        private Control editor;

        private Form ownerForm;

        private IStiTypedExpressionAIChatSession session;

        /// <summary>
        /// Keyed by editor control, so the session and lock persist across calls for the same
        /// editor.
        /// </summary>
        private static Hashtable hashtable = new Hashtable();

        private bool lockCheck;

        /// <summary>
        /// Defaults to string; SetReturnType may set it to null, which GetReturnType treats as
        /// string.
        /// </summary>
        private Type returnType = typeof(string);

        private bool onlyAICheck;

        public string GetExpression()
        {
            return this.editor.Text;
        }

        public void ApplyValue(string text)
        {
            this.editor.Text = text;
        }

        public string GetScriptLanguage()
        {
            if (report == null)
                return "C#";

            switch (this.report.ScriptLanguage)
            {
                case StiReportLanguageType.CSharp:
                    return "C#";

                case StiReportLanguageType.JS:
                    return "JS";

                case StiReportLanguageType.VB:
                    return "VB";

                // Any language other than C#, JS and VB throws NotSupportedException.
                default:
                    throw new NotSupportedException();
            }
        }

        public object GetReport()
        {
            return this.report;
        }

        public string GetReturnType()
        {
            // Example: typeof(int) gives System.Int32, and a null type gives System.String.
            if (returnType != null)
                return returnType.ToString();

            return typeof(string).ToString();
        }

        /// <summary>
        /// Replaced on every CheckExpression and ShowChatAI call, so it holds the latest request's
        /// kind for this editor.
        /// </summary>
        public StiTypedExpressionAIType ExpressionType { get; private set; }

        public void SetExpressionType(StiTypedExpressionAIType expressionType)
        {
            this.ExpressionType = expressionType;
        }

        public void SetReturnType(Type returnType)
        {
            this.returnType = returnType;
        }

        public void Check()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            // With onlyAICheck the local checker is skipped, and the lock is left for the AI
            // path's timer to release.
            if (this.onlyAICheck)
            {
                this.CheckExpressionWithAI();
                return;
            }

            var expression = this.editor.Text;

            // The text is checked as it stands, without the pack/unpack step or brace wrapping of
            // the text-and-expression wrapper.
            var res = StiAIExpressionChecker.Check(expression, this.report, this.returnType);

            // A non-null result with AI chat enabled offers the AI path; answering No opens it and
            // returns with the lock still set. Every other case, including a null result, goes to
            // ShowInformation and releases the lock right away.
            if (res != null && StiAIHelper.IsAIChatEnabled())
            {
                var result = StiMessageBox.ShowCore(this.ownerForm, res.BaseMessage, Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Check"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, null, Stimulsoft.Base.Localization.Loc.GetEnum("DialogResultOK"), Stimulsoft.Base.Localization.StiLocalization.Get("DraleBex", "FixWithAI"));
                if (result == DialogResult.No)
                {
                    this.CheckExpressionWithAI();
                    return;
                }
            }
            else StiAIExpressionChecker.ShowInformation(res, this.ownerForm);

            this.lockCheck = false;
        }

        /// <summary>
        /// Opens the chat with the same session and lock rules as the AI check, but sets no custom
        /// action.
        /// </summary>
        internal void ShowChat()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            // Both chat entry points create the session through GetCalcColumnExpressionSession and
            // keep it for later calls.
            if (this.session == null)
                this.session = StiAIAssistantCreator.GetCalcColumnExpressionSession(this);

            if (this.session == null)
            {
                this.lockCheck = false;
                return;
            }

            this.session.ClearAndInitChat();

            StiAIAssistantCreator.ShowAI( this.session, this.ownerForm);

            // Released 800 ms after ShowAI through TimerUnlock_Tick, so clicks made while the
            // assistant opens are dropped.
            var timerUnlock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        private void CheckExpressionWithAI()
        {
            if (this.session == null)
                this.session = StiAIAssistantCreator.GetCalcColumnExpressionSession(this);

            if (this.session == null)
            {
                this.lockCheck = false;
                return;
            }

            // CustomAction is set after the reset on every AI check, whereas ShowChat leaves it
            // unset.
            this.session.ClearAndInitChat();
            this.session.CustomAction = StiAIButtonActionId.Action_CheckRecycleExpression;

            StiAIAssistantCreator.ShowAI(this.session, this.ownerForm);

            var timerUnlock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        public static void CheckExpression(StiReport report, Control editor, Type returnType, StiTypedExpressionAIType expressionType, bool onlyAICheck = false)
        {
            // The report and onlyAICheck matter only for a new wrapper; return type and kind are
            // set on every call before Check or ShowChat reads them.
            var wrapper = GetWrapper(report, editor, onlyAICheck);
            wrapper?.SetExpressionType(expressionType);
            wrapper?.SetReturnType(returnType);
            wrapper?.Check();
        }

        public static void ShowChatAI(StiReport report, Control editor, Type returnType, StiTypedExpressionAIType expressionType, bool onlyAICheck = false)
        {
            var wrapper = GetWrapper(report, editor, onlyAICheck);
            wrapper?.SetExpressionType(expressionType);
            wrapper?.SetReturnType(returnType);
            wrapper?.ShowChat();
        }

        private static StiTypedExpressionAIWrapper GetWrapper(StiReport report, Control editor, bool onlyAICheck = false)
        {
            lock (hashtable)
            {
                // Creates and stores a wrapper on the first request for an editor; later requests
                // return it unchanged, whatever report is passed.
                if (!(hashtable[editor] is StiTypedExpressionAIWrapper wrapper))
                {
                    wrapper = new StiTypedExpressionAIWrapper(report, editor, editor.FindForm(), onlyAICheck);
                    hashtable[editor] = wrapper;
                }

                return wrapper;
            }
        }

        /// <summary>
        /// Every key must be a StiEditBase, or the cast throws while the query runs; entries whose
        /// editor sits on the given form are removed.
        /// </summary>
        public static void Dispose(Form form)
        {
            ((from v in hashtable.Keys.Cast<StiEditBase>()
              where ((Control)v).FindForm() == form
              select v).ToList()).ForEach(t => hashtable.Remove(t));
        }

        public StiTypedExpressionAIWrapper(StiReport report, Control editor, Form ownerForm, bool onlyAICheck = false)
        {
            this.report = report;
            this.editor = editor;
            this.ownerForm = ownerForm;
            this.onlyAICheck = onlyAICheck;
        }

        /// <summary>
        /// Fires once: stops its timer and clears the lock set by ShowChat or
        /// CheckExpressionWithAI.
        /// </summary>
        private void TimerUnlock_Tick(object sender, EventArgs e)
        {
            var timer = (System.Windows.Forms.Timer)sender;
            timer.Stop();

            this.lockCheck = false;
        }
    }
}
