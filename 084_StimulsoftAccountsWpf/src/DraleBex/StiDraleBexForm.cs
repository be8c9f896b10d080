/*
 * Hosts a single chat window that shows a conversation with an AI chat session inside a WebView2
 * control. ShowAI is the entry point: it makes sure the WebView2 runtime is present, then reuses,
 * replaces or creates the one open form, which runs the session's pending button action or shows
 * the current chat once the browser has finished initializing. Typed messages and button actions
 * both render the user's text with a Stop button, wait briefly, await the session's reply and pass
 * it to ShowAnswer. ShowAnswer splits fenced code blocks out of plain text and renders both as
 * HTML. Clicks in the page return as web messages that stop a request, apply code to the session's
 * editor or copy it. The form and its session share one HTML generator, which the request and
 * answer paths reset and refill before navigating the page to its output.
 */
using Microsoft.Web.WebView2.Core;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects.DraleBex;
using Stimulsoft.Server.Objects.DraleBex.Html;
using Stimulsoft.Report;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Web.WebView2.WinForms;

namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    public class StiDraleBexForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The chat session this window was built for, held as the concrete class. Each action
        /// runner casts it to the narrower session kind its action needs, and the web message
        /// handler reads its editor and generator.
        /// </summary>
        private StiAIChatSession session = null;
        /// <summary>
        /// The one window opened through ShowAI. It is cleared by CloseAI and by the Closed
        /// handler, so the next ShowAI call builds a fresh form.
        /// </summary>
        private static StiDraleBexForm currentForm = null;
        #endregion

        #region Properties
        /// <summary>
        /// Set once in the constructor to the session's own generator, so this property and
        /// session.HtmlGenerator always refer to the same object.
        /// </summary>
        internal StiHtmlContentGenerator HtmlGenerator { get; }

        internal WebView2 WebView => this.webView;

        /// <summary>
        /// A fresh GUID for each request. A request whose key has been replaced by a later one when
        /// its reply arrives drops that reply, so only the newest request updates the page.
        /// </summary>
        internal string CurrentActiveKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs after InitializeComponent, so it overwrites the designer title. The window title is
        /// a fixed string, and only the clear button text comes from the localization table.
        /// </summary>
        private void Localize()
        {
            this.Text = "DraleBex (Beta)";
            this.buttonClearChat.Text = StiLocalization.Get("Gui", "monthcalendar_clearbutton");
        }

        /// <summary>
        /// Creates the WebView2 environment with the user data folder taken from the designer's
        /// WebView2 options, then binds the control to it. The CoreWebView2InitializationCompleted
        /// event fires after this completes.
        /// </summary>
        private async Task InitializeWebViewAsync()
        {
            var environment = await CoreWebView2Environment.CreateAsync(null, Stimulsoft.Report.StiOptions.Designer.WebView2.GetFolder());
            await this.webView.EnsureCoreWebView2Async(environment);
        }
        
        /// <summary>
        /// Returns at once without showing anything when the runtime is missing and the user
        /// declines the install dialog or the install reports failure.
        /// </summary>
        public static void ShowAI(Stimulsoft.Base.DraleBex.IStiAIChatSession session, IWin32Window window)
        {
            if (!DorlaRelView2Installer.IsInstalled)
            {
                var win = new StiInstallWebView2MessageWindow();
                if (win.ShowDialog() == true)
                {
                    // The installer is called without await and returns a plain boolean, so this
                    // call finishes before the method continues.
                    var isInstalled = DorlaRelView2Installer.InstallWebView2RuntimeAsync();
                    if (!isInstalled)
                        return;
                }
                else
                    return;
            }

            // An action asked with another session reopens the window, whose start runs it.
            if (currentForm != null && currentForm.session != session &&
                session.CustomAction != Base.DraleBex.StiAIButtonActionId.None)
                CloseAI();

            // An existing window is brought back rather than duplicated: restored if minimized,
            // activated, and given the pending action if there is one.
            if (currentForm != null)
            {
                if (currentForm.WindowState == FormWindowState.Minimized)
                    currentForm.WindowState = FormWindowState.Normal;

                currentForm.Activate();

                // Here the open form was built with the session passed in, which RunCustomActionAsync
                // reads.
                if (session.CustomAction != Base.DraleBex.StiAIButtonActionId.None)
                {
                    // The action starts 50 ms later on the dispatcher of the calling thread
                    // instead of inline, so ShowAI returns first. The timer stops itself on its
                    // first tick, so the action runs once.
                    var timer = new System.Windows.Threading.DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(50);
                    timer.Tick += async (object sender, EventArgs e) =>
                    {
                        timer.Stop();
                        await currentForm.RunCustomActionAsync();
                    };
                    timer.Start();
                }

                return;
            }

            // Show with an owner keeps the window modeless. The new form runs the session's
            // pending action itself when its WebView2 finishes initializing.
            currentForm = new StiDraleBexForm(session);
            currentForm.Show(window);
        }

        /// <summary>
        /// Safe to call when no window is open. currentForm is also set to null by the Closed
        /// handler, so both paths leave it cleared.
        /// </summary>
        public static void CloseAI()
        {
            currentForm?.Close();
            currentForm = null;
        }

        /// <summary>
        /// Escapes the five XML special characters in place before reading the text. The ampersand
        /// goes first, otherwise the ampersands of the entities added later would be escaped again:
        /// "a&lt;b" gives "a&amp;lt;b", not "a&amp;amp;lt;b". The result is then trimmed on both
        /// ends, which also drops the line break that AppendLine leaves after the last line.
        /// </summary>
        private string PrepareXmlCharacters(StringBuilder builder)
        {
            builder.Replace("&", "&amp;");
            builder.Replace("<", "&lt;");
            builder.Replace(">", "&gt;");
            builder.Replace("\"", "&quot;");
            builder.Replace("'", "&apos;");

            var text = builder.ToString();

            text = text.TrimStart();
            text = text.TrimEnd();

            return text;
        }

        /// <summary>
        /// Shared path for every button action. It renders the request alone with a Stop button,
        /// waits in proportion to its length, runs the matching action, and shows the reply only if
        /// no newer request has started.
        /// </summary>
        private async Task RunActionAsync(StiAIAction action)
        {
            var userMessage = action.UserMessage;

            // Reset empties the shared generator, so the page shows only this request and not
            // earlier answers.
            this.HtmlGenerator.Reset();
            this.HtmlGenerator.AddElement(new StiAIHtmlElements.Group2(false, userMessage, false));
            this.HtmlGenerator.AddGlobalButtonElement(StiGlobalButtonType.Stop);
            this.WebView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());

            // Taken before any await, so a message typed or an action started during the wait
            // replaces it and this run's reply is discarded.
            string key = Guid.NewGuid().ToString();
            this.CurrentActiveKey = key;

            // Pause grows with the message length: a 40-character message waits 40 * 5 + 100 = 300
            // ms before the request is sent.
            int delay = userMessage.Length * 5 + 100;
            await Task.Delay(delay);

            // An action of any other type leaves result null, so the page keeps showing the
            // request and its Stop button.
            string result = null;
            if (action is StiAIActions.ConvertToBlockly aConvertToBlockly)
            {
                string value = await this.RunConvertToBlocklyActionAsync(aConvertToBlockly);
                result = value;
            }
            else if (action is StiAIActions.ConvertBlocklyToEventScript aConvertBlocklyToEventScript)
            {
                string value = await this.RunConvertBlocklyToEventScriptActionAsync(aConvertBlocklyToEventScript);
                result = value;
            }
            else if (action is StiAIActions.CheckEventScript aCheckEventScript)
            {
                string value = await this.RunCheckEventScriptActionAsync(aCheckEventScript);
                result = value;
            }
            else if (action is StiAIActions.CheckTextAndExpression aCheckExpression)
            {
                string value = await this.RunCheckExpressionActionAsync(aCheckExpression);
                result = value;
            }
            else if (action is StiAIActions.CheckIntTextAndExpression aCheckIntExpression)
            {
                string value = await this.RunCheckIntExpressionActionAsync(aCheckIntExpression);
                result = value;
            }
            else if (action is StiAIActions.FixOnlyExpression aFixOnlyExpression)
            {
                string value = await this.RunFixOnlyExpressionActionAsync(aFixOnlyExpression);
                result = value;
            }
            else if (action is StiAIActions.FixCalcColumnExpression aFixCalcColumnExpression)
            {
                string value = await this.RunFixCalcColumnExpressionActionAsync(aFixCalcColumnExpression);
                result = value;
            }
            else if (action is StiAIActions.FixSqlConnectionQuery aFixSqlConnectionQuery)
            {
                string value = await this.RunFixSqlConnectionQueryActionAsync(aFixSqlConnectionQuery);
                result = value;
            }
            else if (action is StiAIActions.CheckQuery aCheckQuery)
            {
                string value = await this.RunCheckSqlQueryActionAsync(aCheckQuery);
                result = value;
            }
            else if (action is StiAIActions.ShowExamplesSqlConnectionQuery aShowExamplesSqlConnection)
            {
                string value = await this.RunShowExamplesSqlConnectionQueryActionAsync(aShowExamplesSqlConnection);
                result = value;
            }
            else if (action is StiAIActions.ExplainQuery aGetQueryDetails)
            {
                string value = await this.RunGetQueryDetailsActionAsync(aGetQueryDetails);
                result = value;
            }
            else if (action is StiAIActions.OptimizeQuery aOptimizeQuery)
            {
                string value = await this.RunOptimizeQueryActionAsync(aOptimizeQuery);
                result = value;
            }
            else if (action is StiAIActions.GenerateNewQuery aGetQueryByColumns)
            {
                string value = await this.RunGetQueryByColumnAndParametersActionAsync(aGetQueryByColumns);
                result = value;
            }
            else if (action is StiAIActions.CheckTextFormat aCheckTextFormat)
            {
                string value = await this.RunCheckTextFormatActionAsync(aCheckTextFormat);
                result = value;
            }
            else if (action is StiAIActions.UserFunctionCheckScript aUserFunctionCheckScript)
            {
                string value = await this.RunUserFunctionCheckScriptActionAsync(aUserFunctionCheckScript);
                result = value;
            }

            // Another request has started since this one, so its reply would overwrite a newer
            // page.
            if (this.CurrentActiveKey != key)
                return;

            // A null reply, from a runner that already showed its own message or from a caught
            // exception, leaves the page as it is.
            if (!string.IsNullOrEmpty(result))
                this.ShowAnswer(result);
        }

        /// <summary>
        /// Needs an event script session. It sends both the editor's script language and its
        /// Blockly XML as message arguments. An empty XML shows a notice and returns null so the
        /// caller shows nothing more. Any exception also yields null.
        /// </summary>
        private async Task<string> RunConvertBlocklyToEventScriptActionAsync(StiAIActions.ConvertBlocklyToEventScript action)
        {
            var session = (StiAIChatSessions.EventScript)this.session;
            try
            {
                var blocklyXml = session.EventEditor.GetBlocklyXml();
                if (string.IsNullOrEmpty(blocklyXml))
                {
                    this.ShowAnswer("The script is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(new object[] { session.EventEditor.GetScriptLanguage(), blocklyXml }));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Checks that the Blockly session's editor has script text, but only the script language
        /// is passed into the message. An empty script gets a notice instead of a request.
        /// </summary>
        private async Task<string> RunConvertToBlocklyActionAsync(StiAIActions.ConvertToBlockly action)
        {
            var session = (StiAIChatSessions.Blockly)this.session;
            try
            {
                if (string.IsNullOrEmpty(session.BlocklyEditor.GetScript()))
                {
                    this.ShowAnswer("The script is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(session.BlocklyEditor.GetScriptLanguage()));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The script is read only to refuse an empty one. The message itself is built with no
        /// arguments, so any script content it needs comes from the session or the action.
        /// </summary>
        private async Task<string> RunCheckEventScriptActionAsync(StiAIActions.CheckEventScript action)
        {
            var session = (StiAIChatSessions.EventScript)this.session;
            try
            {
                var currentScript = session.EventEditor.GetScript();
                if (string.IsNullOrEmpty(currentScript))
                {
                    this.ShowAnswer("The script is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The expression is trimmed before the check, so one holding only whitespace counts as
        /// missing. The same check guards the next three expression runners, each with its own
        /// session kind.
        /// </summary>
        private async Task<string> RunCheckExpressionActionAsync(StiAIActions.CheckTextAndExpression action)
        {
            var session = (StiAIChatSessions.TextAndExpression)this.session;
            try
            {
                var currentExpression = session.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                if (string.IsNullOrEmpty(currentExpression))
                {
                    this.ShowAnswer("The expression is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same as the text-and-expression check, but for the integer text-and-expression session
        /// kind.
        /// </summary>
        private async Task<string> RunCheckIntExpressionActionAsync(StiAIActions.CheckIntTextAndExpression action)
        {
            var session = (StiAIChatSessions.IntTextAndExpression)this.session;
            try
            {
                var currentExpression = session.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                if (string.IsNullOrEmpty(currentExpression))
                {
                    this.ShowAnswer("The expression is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same trim-then-check pattern for the expression-only session kind.
        /// </summary>
        private async Task<string> RunFixOnlyExpressionActionAsync(StiAIActions.FixOnlyExpression action)
        {
            var session = (StiAIChatSessions.OnlyExpression)this.session;
            try
            {
                var currentExpression = session.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                if (string.IsNullOrEmpty(currentExpression))
                {
                    this.ShowAnswer("The expression is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same trim-then-check pattern for the typed expression session kind, which the calculated
        /// column fix uses.
        /// </summary>
        private async Task<string> RunFixCalcColumnExpressionActionAsync(StiAIActions.FixCalcColumnExpression action)
        {
            var session = (StiAIChatSessions.TypedExpression)this.session;
            try
            {
                var currentExpression = session.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                if (string.IsNullOrEmpty(currentExpression))
                {
                    this.ShowAnswer("The expression is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only the connection string is checked. An empty one shows a notice and no request is
        /// sent.
        /// </summary>
        private async Task<string> RunFixSqlConnectionQueryActionAsync(StiAIActions.FixSqlConnectionQuery action)
        {
            var session = (StiAIChatSessions.SqlConnection)this.session;
            try
            {
                var connectionString = session.SqlEditor.GetConnectionString();
                if (string.IsNullOrEmpty(connectionString))
                {
                    this.ShowAnswer("Connection string not specified");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The check, explain and optimize runners share this guard: an empty query from the SQL
        /// editor shows "Query not specified" and returns null.
        /// </summary>
        private async Task<string> RunCheckSqlQueryActionAsync(StiAIActions.CheckQuery action)
        {
            var session = (StiAIChatSessions.DatabaseQuery)this.session;
            try
            {
                var query = session.SqlEditor.GetQuery();
                if (string.IsNullOrEmpty(query))
                {
                    this.ShowAnswer("Query not specified");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        private async Task<string> RunGetQueryDetailsActionAsync(StiAIActions.ExplainQuery action)
        {
            var session = (StiAIChatSessions.DatabaseQuery)this.session;
            try
            {
                var query = session.SqlEditor.GetQuery();
                if (string.IsNullOrEmpty(query))
                {
                    this.ShowAnswer("Query not specified");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        private async Task<string> RunOptimizeQueryActionAsync(StiAIActions.OptimizeQuery action)
        {
            var session = (StiAIChatSessions.DatabaseQuery)this.session;
            try
            {
                var query = session.SqlEditor.GetQuery();
                if (string.IsNullOrEmpty(query))
                {
                    this.ShowAnswer("Query not specified");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new query, so unlike the other query runners it needs no existing query and
        /// sends the request with no guard.
        /// </summary>
        private async Task<string> RunGetQueryByColumnAndParametersActionAsync(StiAIActions.GenerateNewQuery action)
        {
            var session = (StiAIChatSessions.DatabaseQuery)this.session;
            try
            {
                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the session without a cast, so it runs for any session kind, with no precondition.
        /// </summary>
        private async Task<string> RunShowExamplesSqlConnectionQueryActionAsync(StiAIActions.ShowExamplesSqlConnectionQuery action)
        {
            try
            {
                var result = await this.session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// An empty text format shows a notice instead of sending a request.
        /// </summary>
        private async Task<string> RunCheckTextFormatActionAsync(StiAIActions.CheckTextFormat action)
        {
            var session = (StiAIChatSessions.TextFormat)this.session;
            try
            {
                if (string.IsNullOrEmpty(session.TextFormatEditor.GetFormat()))
                {
                    this.ShowAnswer("The text format is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// An empty user function script shows a notice instead of sending a request.
        /// </summary>
        private async Task<string> RunUserFunctionCheckScriptActionAsync(StiAIActions.UserFunctionCheckScript action)
        {
            var session = (StiAIChatSessions.UserFunction)this.session;
            try
            {
                if (string.IsNullOrEmpty(session.UserFunctionEditor.GetScript()))
                {
                    this.ShowAnswer("The script is not specified.");
                    return null;
                }

                var result = await session.DoAsync(action.GetAIMessage(null));
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the name written after an opening code fence to a highlighting type, ignoring case:
        /// "VBNet" becomes "vbnet" and maps to VBNet, and "xml" maps to Blockly like "blockly". A
        /// null, empty or unknown name falls back to the session's own script type.
        /// </summary>
        private StHtmlScriptType GetScriptType(string exampleName)
        {
            if (!string.IsNullOrEmpty(exampleName))
            {
                exampleName = exampleName.ToLowerInvariant();
                switch (exampleName)
                {
                    case "sql":
                        return StHtmlScriptType.SQL;

                    case "csharp":
                        return StHtmlScriptType.CSharp;

                    case "vb":
                    case "vbnet":
                        return StHtmlScriptType.VBNet;

                    case "js":
                    case "javascript":
                        return StHtmlScriptType.JS;

                    case "xml":
                    case "blockly":
                        return StHtmlScriptType.Blockly;

                }
            }

            return this.session.GetScriptType();
        }

        /// <summary>
        /// Parses a reply into plain text and fenced code blocks and renders them as a single
        /// answer group with a New Chat button. The reply is split only on "\r\n". A line whose
        /// trimmed start is three backticks opens a block, the rest of that line being its name,
        /// and the next such line closes it. For example "Intro\r\n```sql\r\nSELECT 1\r\n```"
        /// yields a text item "Intro" and a SQL code example "SELECT 1".
        /// </summary>
        internal void ShowAnswer(string message)
        {
            this.HtmlGenerator.Reset();

            var items = new List<StiAIHtmlElement>();

            var builder = new StringBuilder();
            string exampleName = null;
            // Fence lines are never appended, and ordinary lines keep their leading spaces, so
            // indentation inside code is preserved.
            foreach (var line in message.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                var trimmedLine = line.TrimStart();
                if (trimmedLine.StartsWith("```"))
                {
                    // Closing fence. A bare opening fence sets the name to an empty string, which
                    // is not null, so it is still closed here.
                    if (exampleName != null)
                    {
                        // Each block asks the session for a new copy button id, which the web
                        // message handler later uses to find this example.
                        string copyButtonId = this.session.GetAvailableButtonCopyId();
                        string blocklyCode = PrepareXmlCharacters(builder);
                        var buttonType = StiCodeExampleButtonType.Copy;
                        // In a Blockly session, content that begins with an XML root declaring a
                        // namespace over https is offered as Blockly. AllowApplyValue is checked
                        // afterwards and replaces either button type with Apply.
                        if (this.session is StiAIChatSessions.Blockly && blocklyCode.StartsWith("&lt;xml xmlns=&quot;https://"))
                        {
                            buttonType = StiCodeExampleButtonType.SetBlockly;
                            exampleName = "Blockly";
                        }
                        if (this.session.AllowApplyValue)
                        {
                            buttonType = StiCodeExampleButtonType.Apply;
                        }
                        var script = GetScriptType(exampleName);
                        items.Add(new StiAIHtmlElements.CodeExample(exampleName, blocklyCode, copyButtonId, false) { Script = script, ButtonType = buttonType });
                        builder.Clear();
                        exampleName = null;
                        continue;
                    }
                    else
                    {
                        // Opening fence. Text gathered so far becomes its own trimmed item first,
                        // so text and code stay in reply order.
                        if (builder.Length > 0)
                        {
                            var result = builder.ToString();
                            result = result.TrimStart();
                            result = result.TrimEnd();
                            items.Add(new StiAIHtmlElements.OnlyText(result, false));
                            builder.Clear();
                        }
                        exampleName = trimmedLine.Substring(3).Trim();
                    }
                }
                else builder.AppendLine(line);
            }

            // Handles what is left after the last line: an unclosed block still becomes a code
            // example, otherwise the trailing text becomes a text item.
            if (builder.Length > 0)
            {
                if (exampleName != null)
                {
                    string copyButtonId = this.session.GetAvailableButtonCopyId();
                    string blocklyCode = this.PrepareXmlCharacters(builder);
                    var buttonType = StiCodeExampleButtonType.Copy;
                    // For a block left open at the end of the reply, the Blockly test applies to
                    // event script sessions, and the Apply choice depends on the session kind
                    // instead of AllowApplyValue.
                    if (this.session is StiAIChatSessions.EventScript && blocklyCode.StartsWith("&lt;xml xmlns=&quot;https://"))
                    {
                        buttonType = StiCodeExampleButtonType.SetBlockly;
                        exampleName = "Blockly";
                    }

                    if (this.session is StiAIChatSessions.SqlConnection ||
                        this.session is StiAIChatSessions.TextAndExpression ||
                        this.session is StiAIChatSessions.EventScript ||
                        this.session is StiAIChatSessions.OnlyExpression ||
                        this.session is StiAIChatSessions.TypedExpression ||
                        this.session is StiAIChatSessions.UserFunction ||
                        this.session is StiAIChatSessions.DatabaseQuery)
                    {
                        buttonType = StiCodeExampleButtonType.Apply;
                    }
                    var script = GetScriptType(exampleName);
                    items.Add(new StiAIHtmlElements.CodeExample(exampleName, blocklyCode, copyButtonId, false) { Script = script, ButtonType = buttonType });
                }
                else
                {
                    var result = builder.ToString();
                    result = result.TrimStart();
                    result = result.TrimEnd();
                    items.Add(new StiAIHtmlElements.OnlyText(result, false));
                }
            }

            this.HtmlGenerator.AddElement(new StiAIHtmlElements.Group3(true, items));
            this.HtmlGenerator.AddGlobalButtonElement(StiGlobalButtonType.NewChat);
            // Before the browser is initialized the answer is still built into the shared
            // generator. It is not shown until something navigates the page, such as the
            // initialization handler.
            if (this.WebView.CoreWebView2 == null)
                return;

            this.WebView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());
        }

        /// <summary>
        /// Handles typed text the same way as RunActionAsync. Here each character adds 20 ms to the
        /// wait, so 30 characters wait 30 * 20 + 100 = 700 ms, and the request key is taken only
        /// after that wait.
        /// </summary>
        private async Task Process_UserMessage(string inputText)
        {
            this.HtmlGenerator.Reset();
            this.HtmlGenerator.AddElement(new StiAIHtmlElements.Group2(false, inputText, false));
            this.HtmlGenerator.AddGlobalButtonElement(StiGlobalButtonType.Stop);
            this.webView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());

            int delay = inputText.Length * 20 + 100;
            await Task.Delay(delay);

            string key = Guid.NewGuid().ToString();
            this.CurrentActiveKey = key;

            string answer;
            try
            {
                // A failed or thrown request ends the method quietly and leaves the request page
                // and its Stop button showing.
                answer = await session.DoAsync(inputText);
            }
            catch
            {
                return;
            }
            if (this.CurrentActiveKey != key)
                return;

            if (!string.IsNullOrEmpty(answer))
                this.ShowAnswer(answer);
        }

        /// <summary>
        /// Runs the session's pending button action once, using the first button action whose id
        /// matches. For the Blockly-to-event-script conversion, the editor's current script
        /// language is copied into the action first.
        /// </summary>
        internal async Task RunCustomActionAsync()
        {
            if (this.session.CustomAction == Base.DraleBex.StiAIButtonActionId.None)
                return;

            var action = this.session.ButtonActions.FirstOrDefault(x => x.ActionId == this.session.CustomAction);
            if (this.session.CustomAction == Base.DraleBex.StiAIButtonActionId.ConvertBlocklyToEventScript)
                ((StiAIActions.ConvertBlocklyToEventScript)action).ScriptLanguage = ((StiAIChatSessions.EventScript)this.session).EventEditor.GetScriptLanguage();

            // The pending action is cleared before the chat is reset and the action runs, so a
            // later initialization or ShowAI call does not run it again.
            this.session.CustomAction = Base.DraleBex.StiAIButtonActionId.None;
            this.session.ClearAndInitChat();
            await this.RunActionAsync(action);
        }
        #endregion

        #region Events
        private void This_Load(object sender, EventArgs e)
        {
            this.textBoxMessage.Focus();
        }

        /// <summary>
        /// Clears the static reference so ShowAI builds a new window next time, and saves the
        /// window's settings, which the constructor loads.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            currentForm = null;
            StiFormSettings.Save(this);
        }

        /// <summary>
        /// With KeyPreview on, the base call raises KeyDown, so This_KeyDown also runs and closes
        /// the form on Escape before DialogResult is set here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Resets the session's chat and renders the shared generator's current content.
        /// </summary>
        private void ButtonNewChat_Click(object sender, EventArgs e)
        {
            this.session.ClearAndInitChat();
            this.webView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());
            this.textBoxMessage.Text = "";
            this.textBoxMessage.Focus();
        }

        /// <summary>
        /// The page posts string messages: the Stop and Skip button ids, or the copy button id of a
        /// code example. Any other message re-renders the current content.
        /// </summary>
        private void WebView_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string key = e.TryGetWebMessageAsString();

            if (key == StiAIHtmlElements.GlobalButton.ButtonStopId)
            {
                this.session.StopCurrentRequest();
                // After stopping, the page is re-rendered from the generator, which still holds
                // the request element added by the runner.
                this.webView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());
                return;
            }
            else if (key == StiAIHtmlElements.GlobalButton.ButtonSkipId)
            {
                return;
            }

            // Searches the session's generator, the same object as HtmlGenerator, for the example
            // created in ShowAnswer.
            var codeExample = this.session.HtmlGenerator.FindCodeExampleElement(key);
            if (codeExample != null)
            {
                var result = codeExample.Text;
                // Reverses PrepareXmlCharacters. "&amp;" is decoded last, so "&amp;lt;" becomes
                // "&lt;" as it was before escaping, and not "<".
                result = result.Replace("&lt;", "<");
                result = result.Replace("&gt;", ">");
                result = result.Replace("&quot;", "\"");
                result = result.Replace("&apos;", "'");
                result = result.Replace("&amp;", "&");

                // Apply and SetBlockly buttons write the decoded code to the session's editor.
                // Copy puts it on the clipboard.
                if (codeExample.ButtonType == StiCodeExampleButtonType.Apply ||
                    codeExample.ButtonType == StiCodeExampleButtonType.SetBlockly)
                    this.session.Editor.ApplyValue(result);
                else
                    Clipboard.SetText(result);

                return;
            }

            this.webView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());
        }

        /// <summary>
        /// Runs once, since it unsubscribes itself first. Escape handling is attached to the
        /// browser, developer tools are turned off, and the pending action or the current chat is
        /// shown.
        /// </summary>
        private async void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            this.webView.CoreWebView2InitializationCompleted -= this.WebView_CoreWebView2InitializationCompleted;
            this.webView.KeyDown += this.WebView_KeyDown;
            this.webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
            if (this.session.CustomAction != Base.DraleBex.StiAIButtonActionId.None)
                await this.RunCustomActionAsync();
            else
                this.webView.CoreWebView2.NavigateToString(this.HtmlGenerator.GenerateHtml());
            
            this.textBoxMessage.Focus();
            // Enabled only here, because its handler navigates the page and needs the initialized
            // browser.
            this.buttonClearChat.Enabled = true;
        }

        /// <summary>
        /// Keys pressed while the browser has focus arrive here, so Escape closes the window from
        /// inside the page too.
        /// </summary>
        private void WebView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        /// <summary>
        /// Enter sends the message. Shift+Enter is left to the multiline box to insert a line
        /// break. Enter in an empty box is not marked handled and sends nothing.
        /// </summary>
        private async void TextBoxMessage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if ((ModifierKeys & Keys.Shift) > 0)
                    return;

                if (this.textBoxMessage.Text.Length > 0)
                {
                    e.Handled = true;
                    // While the session is locked, Enter is swallowed and the typed text stays in
                    // the box.
                    if (this.session.IsLocked)
                        return;

                    string message = this.textBoxMessage.Text;

                    this.textBoxMessage.Text = string.Empty;
                    // Clears the box a second time 50 ms later, after this key press has finished
                    // being processed.
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += this.TimerClear_Tick;
                    timer.Start();

                    await this.Process_UserMessage(message);
                }
            }
        }

        /// <summary>
        /// The timer stops itself on its first tick, so it fires only once.
        /// </summary>
        private void TimerClear_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();
            this.textBoxMessage.Text = string.Empty;
        }

        #endregion

        #region Controls
        /// <summary>
        /// Only disposed when not null.
        /// </summary>
        private IContainer components;
        private WebView2 webView;
        private StiTextBox textBoxMessage;
        private StiButton buttonClearChat;
        #endregion

        #region Constructors
        /// <summary>
        /// Takes the session as the interface and casts it to the concrete session class. The
        /// generator is reset before any render, and controls are created before Localize and
        /// before handlers are attached to them. The clear button stays disabled until the browser
        /// has initialized.
        /// </summary>
        public StiDraleBexForm(Base.DraleBex.IStiAIChatSession session)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;
            this.session = (StiAIChatSession)session;
            this.HtmlGenerator = this.session.HtmlGenerator;
            this.HtmlGenerator.Reset();
            this.InitializeComponent();
            this.Localize();
            this.buttonClearChat.Enabled = false;

            // Ensure that WebView is initializing
            // This is not awaited. Initialisation finishes later through the message loop, so the
            // handler subscribed below still gets the completion event.
            _ = this.InitializeWebViewAsync();

            // Restores saved window settings after the controls exist. This_Closed saves them
            // again.
            StiFormSettings.Load(this, false, false);

            this.textBoxMessage.BackColor = StiUX.InputBackground;
            this.textBoxMessage.ForeColor = StiUX.InputForeground;

            this.webView.CoreWebView2InitializationCompleted += this.WebView_CoreWebView2InitializationCompleted;
            this.webView.WebMessageReceived += this.WebView_WebMessageReceived;
            this.textBoxMessage.KeyDown += TextBoxMessage_KeyDown;
            this.KeyDown += this.This_KeyDown;
            this.Load += this.This_Load;
            this.Closed += this.This_Closed;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser is anchored on all four sides and grows with the form, and the message box
        /// is anchored to the bottom. The designer title is replaced by Localize. KeyPreview lets
        /// the form see keys before its controls.
        /// </summary>
        private void InitializeComponent()
        {
            webView = new WebView2();
            textBoxMessage = new StiTextBox();
            buttonClearChat = new StiButton();
            ((System.ComponentModel.ISupportInitialize)webView).BeginInit();
            SuspendLayout();
            // webView
            webView.AllowExternalDrop = true;
            webView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = System.Drawing.Color.White;
            webView.Location = new System.Drawing.Point(12, 12);
            webView.MinimumSize = new System.Drawing.Size(20, 20);
            webView.Name = "webView";
            webView.Size = new System.Drawing.Size(440, 653);
            webView.TabIndex = 0;
            webView.ZoomFactor = 1D;
            // textBoxMessage
            textBoxMessage.AcceptsReturn = true;
            textBoxMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxMessage.Font = new System.Drawing.Font("Arial", 10F);
            textBoxMessage.Location = new System.Drawing.Point(8, 675);
            textBoxMessage.Multiline = true;
            textBoxMessage.Name = "textBoxMessage";
            textBoxMessage.Size = new System.Drawing.Size(448, 58);
            textBoxMessage.TabIndex = 2;
            // buttonClearChat
            buttonClearChat.AutoWidth = true;
            buttonClearChat.Location = new System.Drawing.Point(12, 12);
            buttonClearChat.Name = "buttonClearChat";
            buttonClearChat.Size = new System.Drawing.Size(55, 28);
            buttonClearChat.TabIndex = 3;
            buttonClearChat.Text = "Clear";
            buttonClearChat.UseVisualStyleBackColor = true;
            buttonClearChat.Visible = false;
            buttonClearChat.Click += this.ButtonNewChat_Click;
            // StiDraleBexForm
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(464, 741);
            Controls.Add(buttonClearChat);
            Controls.Add(textBoxMessage);
            Controls.Add(webView);
            KeyPreview = true;
            Name = "StiDraleBexForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Compilation";
            ((System.ComponentModel.ISupportInitialize)webView).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
