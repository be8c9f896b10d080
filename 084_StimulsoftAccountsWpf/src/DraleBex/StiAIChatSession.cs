/*
 * Base class for an AI chat session that keeps an HTML transcript and sends serialized request
 * commands to a remote AI service by HTTP POST. Subclasses supply DoAsync and GetScriptType and
 * call RunCommandAsync. That method waits until no other command is running, then runs the
 * blocking request on a thread-pool task. ChatGuid works as a generation token: ClearAndInitChat
 * and StopCurrentRequest replace it, so a pending RunCommandAsync that started under the old value
 * returns null instead of its reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading.Tasks;
using Stimulsoft.AI.Objects.Commands.Request;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Objects.DraleBex.Html;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Base.Theme;
using Stimulsoft.Client;
using Stimulsoft.Server.Objects.DraleBex;
using static Stimulsoft.Server.Objects.DraleBex.Html.StiAIHtmlElements;
using Stimulsoft.Accounts.Wpf.Authorization;


namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    public abstract class StiAIChatSession : IStiAIChatSession
    {
        #region Events
        public event Action<IStiAIChatSession> ChatClosed;

        public event EventHandler CloseChatForm;

        public event Action<string> AddMessageToChat;

        public event Action<string> ShowRetryButton;
        #endregion

        #region Fields

        /// <summary>
        /// Gets an editor object.
        /// </summary>
        public IStiEditorDraleBex Editor { get; }

        /// <summary>
        /// Gets an html content generator.
        /// </summary>
        internal StiHtmlContentGenerator HtmlGenerator { get; }

        #endregion

        #region Properties
        /// <summary>
        /// Gets a buttons of AI actions.
        /// </summary>
        public virtual StiAIAction[] ButtonActions => null;

        /// <summary>
        /// Gets an unique chat guid.
        /// </summary>
        public string ChatGuid { get; private set; }

        /// <summary>
        /// Gets or sets a history of messages.
        /// </summary>
        protected string History { get; set; }
        
        /// <summary>
        /// Counts running commands; RunCommandAsync increments it and decrements it in a finally
        /// block, so IsLocked turns false again even if the awaited task faults.
        /// </summary>
        protected int commandsInProgress = 0;

        /// <summary>
        /// Gets if the commands are executing.
        /// </summary>
        public bool IsLocked => commandsInProgress > 0;

        /// <summary>
        /// Gets or sets custom action.
        /// </summary>
        public StiAIButtonActionId CustomAction { get; set; }

        /// <summary>
        /// Gets the availability of applying values to the template or data.
        /// </summary>
        public virtual bool AllowApplyValue => false;

        public virtual bool AllowAddFiles => false;

        public virtual string[] AddFileExtensions => null;

        /// <summary>
        /// Gets an actual scrip type.
        /// </summary>
        public abstract StHtmlScriptType GetScriptType();
        #endregion

        #region Methods
        /// <summary>
        /// Entry point for a user message; subclasses build the request and typically route it
        /// through RunCommandAsync.
        /// </summary>
        public abstract Task<string> DoAsync(string message);

        public virtual Task DropFilesAsync(List<string> fileName)
        {
            return Task.CompletedTask;
        }

        protected virtual string GetWelcomeMessage()
        {
            return @"Hi, I'm DraleBex. How can I help you?";
        }

        /// <summary>
        /// Moves the synchronous web call onto the thread pool so the caller's thread is not
        /// blocked while waiting for the response.
        /// </summary>
        protected Task<string> RunCommandTask(StiRequestCommand command, string commandName)
        {
            return Task.Run(() =>
            {
                return this.RunCommand(command, commandName);
            });
        }

        /// <summary>
        /// Posts the command's string form as JSON to an endpoint named by commandName, sending the
        /// current session key and proxy, and returns the response body read as UTF-8. Any
        /// exception is swallowed and a fixed error sentence is returned, so callers always get
        /// text and must treat it as a chat reply.
        /// </summary>
        private string RunCommand(StiRequestCommand command, string commandName)
        {
            try
            {
                ServicePointManager.SecurityProtocol = StiClientConfiguration.SecurityProtocol;

                var rRequest = WebRequest.Create($@"https://ai.service.example/{commandName}");
                
                rRequest.Headers.Add("SessionKey", StiUserInfo.Connection.SessionKey);
                rRequest.Proxy = StiProxy.GetProxy();
                rRequest.Method = "POST";

                var data = command.SaveToString();
                var postBytes = StiGZipHelper.ConvertStringToByteArray(data);

                rRequest.ContentLength = postBytes.Length;
                rRequest.ContentType = "application/json";

                using (var stream = rRequest.GetRequestStream())
                {
                    stream.Write(postBytes, 0, postBytes.Length);
                }

                // 2 minutes gives a 120000 ms timeout; bypassing the cache makes every command
                // reach the server.
                rRequest.Timeout = (int)(TimeSpan.FromMinutes(2)).TotalMilliseconds;
                rRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);

                using (var webResponse = rRequest.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                    {
                        var text = sr.ReadToEnd();
                        return text;
                    }
                }
            }
            catch
            {
                return "An unexpected error has occurred. Please try your request again.";
            }
        }

        protected async Task<string> RunCommandAsync(StiRequestCommand command, string commandName)
        {
            // Snapshot of the generation token, compared after each wait to detect a reset.
            var currentChatGuid = this.ChatGuid;

            // Polling every 50 ms serializes commands: a second call waits until the first
            // finishes.
            while (this.commandsInProgress > 0)
            {
                await Task.Delay(50);
            }

            // If the chat was cleared or stopped while waiting, the command is never sent and null
            // is returned.
            if (currentChatGuid != this.ChatGuid)
                return null;

            string result;
            commandsInProgress++;
            try
            {
                result = await RunCommandTask(command, commandName);
            }
            finally
            {
                commandsInProgress--;
            }

            // A reset during the request discards its reply, e.g. the user pressed stop, so the
            // late answer is not added to the new chat.
            if (currentChatGuid != this.ChatGuid)
                return null;

            return result;
        }

        /// <summary>
        /// Invalidates pending requests through a new guid and removes the last element added to
        /// the HTML transcript.
        /// </summary>
        internal void StopCurrentRequest()
        {
            this.ChatGuid = Guid.NewGuid().ToString();
            this.HtmlGenerator.RemoveLastElement();
        }

        /// <summary>
        /// Resets history and transcript; the new guid also makes any pending request return null.
        /// </summary>
        public void ClearAndInitChat()
        {
            this.ChatGuid = Guid.NewGuid().ToString();
            this.History = null;

            this.HtmlGenerator.Clear();
            this.HtmlGenerator.AddElement(new MessageSender(isAIAssistent: true));
            this.HtmlGenerator.AddElement(new OnlyText(this.GetWelcomeMessage(), true));
        }

        /// <summary>
        /// Yields ids buttonCopyId1, buttonCopyId2 and so on; the counter is not reset by
        /// ClearAndInitChat, so ids stay unique for the session's lifetime.
        /// </summary>
        private int buttonCopyIdNumber = 1;
        public string GetAvailableButtonCopyId()
        {
            var id = "buttonCopyId" + this.buttonCopyIdNumber.ToString();
            this.buttonCopyIdNumber++;
            return id;
        }
        #endregion

        /// <summary>
        /// The HTML generator is created from the current dark-theme state and account user, then
        /// the chat is seeded with the welcome message.
        /// </summary>
        public StiAIChatSession(IStiEditorDraleBex editor)
        {
            this.Editor = editor;
            this.HtmlGenerator = new StiHtmlContentGenerator(StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark, 
                StiAccountSettings.CurrentAccount.User);
            this.ClearAndInitChat();
        }
    }
}
