/*
 * The base contract that the other session interfaces here extend. It has an editor target, a
 * settable custom action, and file-drop support with allowed extensions. It also has events for a
 * closed chat, closing the chat form, an added message and the retry button.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Base.DraleBex;

public interface IStiAIChatSession
{
    IStiEditorDraleBex Editor { get; }

    StiAIButtonActionId CustomAction { get; set; }

    bool AllowAddFiles { get; }

    string[] AddFileExtensions { get; }

    void ClearAndInitChat();

    Task DropFilesAsync(List<string> fileName);

    event Action<IStiAIChatSession> ChatClosed;

    event EventHandler CloseChatForm;

    event Action<String> AddMessageToChat;

    event Action<String> ShowRetryButton;
}
