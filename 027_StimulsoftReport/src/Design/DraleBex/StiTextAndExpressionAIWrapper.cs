/*
 * Connects a text or expression editor control in the report designer to the AI assistant. One
 * wrapper per control is cached in a static table; it reads and writes the control's text, runs
 * the built-in expression parser, and hands the expression to an AI chat session when asked. Check
 * first validates with StiParser and shows the result. When AI chat is enabled and the parser
 * returns a result, the user may choose the AI path instead. A lockCheck flag blocks reentrant
 * checks until the result is shown or a timer fires 800 ms after the AI window opens, and
 * Dispose(Form) drops a closing form's wrappers.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.DraleBex
{
    internal sealed class StiTextAndExpressionAIWrapper : IStiTextAndExpressionEditorDraleBex
    {
        /// <summary>
        /// Keyed by the editor control, holding one wrapper per control that GetWrapper reuses, so
        /// the AI session and the lock persist between checks of the same control.
        /// </summary>
        private static Hashtable hashtable = new Hashtable();

        private StiReport report;

        private Control control;

        private StiText systemText;

        private Form ownerForm;

        private IStiTextAndExpressionAIChatSession session;

        /// <summary>
        /// True while a check runs, or for 800 ms after the AI window opens; Check returns at once
        /// while it is set, so a double click cannot open two assistants.
        /// </summary>
        private bool lockCheck;

        /// <summary>
        /// When set, Check wraps the text in braces before parsing; GetWrapper always passes false,
        /// so only wrappers built directly through the constructor use it.
        /// </summary>
        private bool needBraces;

        /// <summary>
        /// When set, Check skips the parser and goes straight to the AI session.
        /// </summary>
        private bool onlyAICheck;

        public string GetExpression()
        {
            // Text read from the control is unpacked with the designer's settings; ApplyValue runs
            // the matching PackExpression step, so the two must stay paired.
            return StiExpressionPacker.UnPackExpression(this.Text, this.report?.Designer, true);
        }

        public void ApplyValue(string text)
        {
            string val = StiExpressionPacker.PackExpression(text, this.report?.Designer, true);
            this.Text = val;
        }

        public string GetScriptLanguage()
        {
            if (this.report == null)
                return "C#";

            switch (this.report.ScriptLanguage)
            {
                case StiReportLanguageType.CSharp: return "C#";
                case StiReportLanguageType.VB: return "VB";
                case StiReportLanguageType.JS: return "JS";
                // Languages other than the three listed fall back to the enum name instead of
                // throwing, unlike the other wrappers.
                default: return this.report.ScriptLanguage.ToString();
            }
        }

        public object GetReport()
        {
            return this.report;
        }

        /// <summary>
        /// The session is only ever assigned while it is null and is never cleared, so once true
        /// this stays true.
        /// </summary>
        internal bool IsOpened => this.session != null;

        private string Text
        {
            get => this.control.Text;
            set => this.control.Text = value;
        }

        public void Check()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            // Any assistant window already open is closed before the new check, whichever path
            // follows.
            StiAIAssistantCreator.CloseAI();

            bool isAliasMode = this.report != null && this.report.Designer != null && this.report.Designer.UseAliases;

            string expression = this.Text;
            // Example: Sum(x) becomes {Sum(x)}, and {a becomes {a}; text already braced at both
            // ends is unchanged. The braced form only feeds the parser.
            if (this.needBraces)
            {
                if (!expression.StartsWith("{"))
                    expression = "{" + expression;
                if (!expression.EndsWith("}"))
                    expression = expression + "}";
            }

            if (this.onlyAICheck)
            {
                this.CheckExpressionWithAI();
                return;
            }

            var res = StiParser.CheckExpression(expression, this.systemText, isAliasMode, null, null);

            // Only a non-null parser result with AI chat enabled offers the choice; answering No
            // takes the AI path and returns with the lock still set, leaving the timer in
            // CheckExpressionWithAI to release it. A null result, or disabled AI, goes to
            // ShowInformation.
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

            // Reached only on paths that start no timer, so the lock is released here at once.
            this.lockCheck = false;
        }

        private void CheckExpressionWithAI()
        {
            // The session is created once and reused; if the creator returns null, the lock is
            // released and nothing is shown.
            if (this.session == null)
                this.session = StiAIAssistantCreator.GetTextAndExpressionSession(this);

            if (this.session == null)
            {
                this.lockCheck = false;
                return;
            }

            // A reused session is reset before the check action is set on it.
            this.session.ClearAndInitChat();
            this.session.CustomAction = StiAIButtonActionId.Action_CheckExpression;

            StiAIAssistantCreator.ShowAI(this.session, this.ownerForm);

            // The lock is released 800 ms after ShowAI rather than at once, so clicks arriving
            // while the assistant opens are ignored; the Windows Forms timer ticks on the UI
            // thread, and its handler stops and disposes it after one tick.
            var timerUnlock = new System.Windows.Forms.Timer()
            {
                Interval = 800
            };

            timerUnlock.Tick += (a, b) =>
            {
                timerUnlock.Stop();
                timerUnlock.Dispose();
                this.lockCheck = false;
            };

            timerUnlock.Start();
        }

        public static void CheckExpression(StiReport report, Control control, StiText systemText, bool onlyAICheck = false)
        {
            var wrapper = GetWrapper(report, control, systemText, onlyAICheck);

            wrapper?.Check();
        }

        public static bool IsSessionOpened(StiCodeEditor editor, bool onlyAICheck = false)
        {
            var wrapper = GetWrapper(editor.Report, editor, editor.Component as StiText, onlyAICheck);

            return wrapper != null && wrapper.IsOpened;
        }

        /// <summary>
        /// Returns the cached wrapper for the control if one exists; report, systemText and
        /// onlyAICheck are used only on creation, so later calls with other values get the first
        /// wrapper. The owner form comes from control.FindForm() at that moment.
        /// </summary>
        private static StiTextAndExpressionAIWrapper GetWrapper(StiReport report, Control control, StiText systemText, bool onlyAICheck = false)
        {
            lock (hashtable)
            {
                var wrapper = hashtable[control] as StiTextAndExpressionAIWrapper;
                if (wrapper != null)
                    return wrapper;

                wrapper = new StiTextAndExpressionAIWrapper(report, control, systemText, control.FindForm(), false, onlyAICheck);

                if (wrapper != null)
                    hashtable[control] = wrapper;

                return wrapper;
            }
        }

        /// <summary>
        /// Removes every cached entry whose control now sits on the given form; controls detached
        /// from any form return null from FindForm and match only when form is null.
        /// </summary>
        public static void Dispose(Form form)
        {
            ((from v in hashtable.Keys.Cast<Control>()
              where v.FindForm() == form
              select v).ToList()).ForEach(t => hashtable.Remove(t));
        }

        public StiTextAndExpressionAIWrapper(StiReport report, Control control, StiText systemText, Form ownerForm, bool needBraces = false, bool onlyAICheck = false)
        {
            this.report = report;
            this.control = control;
            this.systemText = systemText;
            this.ownerForm = ownerForm;
            this.needBraces = needBraces;
            this.onlyAICheck = onlyAICheck;

            // Without a text component, a throwaway StiText is attached to the first page to give
            // the parser a context. If report is null, a new StiReport supplies that page, but the
            // report field stays null, so GetReport and GetScriptLanguage still see no report.
            if (systemText == null)
            {
                this.systemText = new StiText();

                if (report == null)
                    report = new StiReport();

                this.systemText.Parent = report.Pages[0];
                this.systemText.Page = report.Pages[0];
            }
        }
    }
}
