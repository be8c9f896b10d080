/*
 * Feeds a user-defined function being edited to the AI assistant. SetData stores the code editor
 * and a snapshot of the function's name, script, language, return type and arguments, and the
 * getters hand those to an AI session. Check and ShowChatAI open that session with or without the
 * check-function action, guarded by a lockCheck flag that a timer clears 800 ms later.
 * ConvertAsync asks the same session to translate a script between languages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.DraleBex
{
    internal sealed class StiUserFunctionAIWrapper : IStiUserFunctionEditorDraleBex
    {
        private readonly Form ownerForm;

        private IStiUserFunctionSession aiSession;

        private StiCodeEditor codeEditor;

        private string functionName;

        private string script;

        private string language;

        private string returnType;

        private List<string> arguments;

        private bool lockCheck;

        public StiUserFunctionAIWrapper(Form ownerForm)
        {
            this.ownerForm = ownerForm;
        }

        /// <summary>
        /// Returns the text captured by SetData, not the editor's current text; later edits are not
        /// seen until SetData runs again.
        /// </summary>
        public string GetScript()
        {
            return this.script;
        }

        public string GetFunctionName()
        {
            return this.functionName;
        }

        public string GetLanguage()
        {
            return this.language;
        }

        public string GetReturnType()
        {
            return this.returnType;
        }

        public List<string> GetArguments()
        {
            return this.arguments;
        }

        /// <summary>
        /// Needs SetData first; before it, codeEditor is null and this line throws
        /// NullReferenceException.
        /// </summary>
        public void ApplyValue(string text)
        {
            this.codeEditor.Text = text;
        }

        /// <summary>
        /// Must run before a check, chat or ApplyValue, since the getters and ApplyValue read what
        /// it stores.
        /// </summary>
        public void SetData(StiCodeEditor codeEditor, string functionName, string language, string returnType, List<string> arguments)
        {
            this.codeEditor = codeEditor;
            this.functionName = functionName;
            this.script = codeEditor.Text;
            this.language = language;
            this.returnType = returnType;
            this.arguments = arguments;
        }

        public void Check()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            // The session is created on first use by Check, ShowChatAI or ConvertAsync and then
            // shared by all three.
            if (this.aiSession == null)
                this.aiSession = StiAIAssistantCreator.GetUserFunctionSession(this);

            if (this.aiSession == null)
            {
                this.lockCheck = false;
                return;
            }

            this.aiSession.ClearAndInitChat();
            this.aiSession.CustomAction = StiAIButtonActionId.Action_CheckUserFunction;

            StiAIAssistantCreator.ShowAI(this.aiSession, this.ownerForm);

            // The lock stays on until the timer ticks 800 ms after ShowAI, so repeated clicks in
            // that time are ignored.
            var timerUnlock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        public void ShowChatAI()
        {
            if (this.lockCheck)
                return;

            this.lockCheck = true;

            StiAIAssistantCreator.CloseAI();

            if (this.aiSession == null)
                this.aiSession = StiAIAssistantCreator.GetUserFunctionSession(this);

            if (this.aiSession == null)
            {
                this.lockCheck = false;
                return;
            }

            this.aiSession.ClearAndInitChat();

            StiAIAssistantCreator.ShowAI(this.aiSession, this.ownerForm);

            var timerUnlock = new System.Windows.Forms.Timer
            {
                Interval = 800
            };
            timerUnlock.Tick += this.TimerUnlock_Tick;
            timerUnlock.Start();
        }

        /// <summary>
        /// Neither takes nor checks the lock, so it can run while a check is open; it still closes
        /// any open assistant first and returns null when no session can be created.
        /// </summary>
        public async Task<string> ConvertAsync(string fromLanguage, string toLanguage, string script)
        {
            StiAIAssistantCreator.CloseAI();

            if (this.aiSession == null)
                this.aiSession = StiAIAssistantCreator.GetUserFunctionSession(this);

            if (this.aiSession == null)
                return null;

            // The session's result is returned unchanged.
            var res = await this.aiSession.DoAsync(fromLanguage, toLanguage, script);

            return res;
        }

        /// <summary>
        /// Stops the timer after one tick and clears the lock set by Check or ShowChatAI.
        /// </summary>
        private void TimerUnlock_Tick(object sender, System.EventArgs e)
        {
            var timer = (System.Windows.Forms.Timer)sender;
            timer.Stop();

            this.lockCheck = false;
        }
    }
}
