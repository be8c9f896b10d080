/*
 * Holds the chat sessions that link each designer editor to the remote assistant, with one nested
 * sealed class for each kind of editor. Each session's DoAsync builds a request command from the
 * user's message and the History string stored on the session. On the first turn, while History is
 * still empty, it also collects context from its editor, such as the current script, the report
 * dictionary's variables and data sources, or a connection string. Most text fields are encrypted
 * with the first six characters of the session key before the command is run. The reply is read as
 * a StiResponseCommand whose History replaces the stored one, so later turns carry only the
 * message. The Globalization session instead translates a list of items in batches of fifty and
 * writes the translated text back into those items.
 */
using Newtonsoft.Json;
using Stimulsoft.AI.Objects.Commands;
using Stimulsoft.AI.Objects.Commands.Response;
using Stimulsoft.AI.Objects.Data;
using Stimulsoft.AI.Objects.Commands.Request;
using Stimulsoft.AI.Objects.Sessions;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Styles;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Objects.DraleBex;
using static Stimulsoft.Server.Objects.DraleBex.StiAIActions;
using Stimulsoft.Server.Objects.DraleBex.Html;
using Stimulsoft.Accounts.Wpf.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    /// <summary>
    /// Only a container for the session classes; it declares no fields, so all per-conversation
    /// state lives in each nested session's History and editor reference.
    /// </summary>
    public static class StiAIChatSessions
    {
        /// <summary>
        /// Chat session for the Blockly editor; on the first turn it sends the editor's current
        /// script, and afterwards it relies on the History returned by the server.
        /// </summary>
        public sealed class Blockly : StiAIChatSession, IStiBlocklyAIChatSession
        {
            /// <summary>
            /// The editor passed to the constructor, kept here with its Blockly-specific type so
            /// DoAsync can call GetScript without a cast; the base class receives the same object.
            /// </summary>
            public Base.DraleBex.IStiBlocklyEditorDraleBex BlocklyEditor { get; }
            public Blockly(Base.DraleBex.IStiBlocklyEditorDraleBex sqlEditor) : base(sqlEditor)
            {
                this.BlocklyEditor = sqlEditor;
            }
            /// <summary>
            /// A new array is built on every read, so a caller that changes the returned array does
            /// not affect later reads; this session offers a single action.
            /// </summary>
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new ConvertToBlockly()
            };
            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.Blockly;
            }
            /// <summary>
            /// Sends one chat turn and returns the assistant's text, or null when the command
            /// yields nothing or the server returns a notice. The returned History is stored so the
            /// next call continues the same conversation.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.Blockly()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // An empty History marks the start of a conversation, so only then is the whole
                // Blockly script attached; later turns depend on the server-side history and send
                // just the message.
                if (string.IsNullOrEmpty(this.History))
                {
                    command.Script = this.BlocklyEditor.GetScript();
                }

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                // The key is the first six characters of the current session key, so SessionKey
                // must be at least six characters long or Substring throws before any request is
                // made. Empty fields are skipped and stay as they are rather than being encrypted.
                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                if (!string.IsNullOrEmpty(command.Script))
                    command.Script = StiEncryption.Encrypt(command.Script, key);

                // A null reply ends the turn with null and leaves History unchanged, so the next
                // call behaves as it would have before this one.
                var resultText = await this.RunCommandAsync(command, "blockly");
                if (resultText == null)
                    return null;

                // Everything that reads the reply sits inside the try. Malformed JSON, or a
                // literal null reply that deserializes to a null object, falls through to the
                // generic error text.
                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    // A server notice, such as a quota or authorization message, is shown in a
                    // message box and the turn returns null without touching History.
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    // Replacing History here is what moves the session out of first-turn mode; if
                    // the server returns an empty history, the next call sends the script again.
                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    // Any parsing failure becomes this fixed text, which the caller receives as if
                    // it were an answer; History keeps its previous value.
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the database query editor; on its first turn it describes the data
        /// source, including its name, database type, current query, columns and parameters.
        /// </summary>
        public sealed class DatabaseQuery : StiAIChatSession, IPriviVelQueryAIChatSession
        {
            /// <summary>
            /// Typed reference to the query editor, used only during the first turn to read the
            /// data source details and the query text.
            /// </summary>
            public Base.DraleBex.IPriviVelQueryEditorDraleBex SqlEditor { get; }

            public DatabaseQuery(Base.DraleBex.IPriviVelQueryEditorDraleBex sqlEditor) : base(sqlEditor)
            {
                this.SqlEditor = sqlEditor;
            }
            /// <summary>
            /// Four actions are offered, and the array is rebuilt on each read, so the order shown
            /// here is the order callers see.
            /// </summary>
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new CheckQuery(),
                new ExplainQuery(),
                new OptimizeQuery(),
                new GenerateNewQuery()
            };
            /// <summary>
            /// Returning true lets the surrounding chat UI apply the assistant's answer back to the
            /// editor; Blockly leaves the base value in place.
            /// </summary>
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Replies for this session are treated as SQL whatever the report's script language
            /// is.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.SQL;
            }
            /// <summary>
            /// Follows the same request and response cycle as the other sessions; only the context
            /// gathered on the first turn differs.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.DatabaseQuery()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                // The message is encrypted before the first-turn check, so it is encrypted on
                // every turn, while the data source context is encrypted only when it is gathered.
                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // The data source details are read only when History is empty; on later turns,
                // changes made in the editor are not sent again.
                if (string.IsNullOrEmpty(this.History))
                {
                    // All five values come back through out parameters in a single call; spMode is
                    // assigned as it is, while the string values are encrypted below.
                    this.SqlEditor.GetDataSourceDetails(out var name, out var type, out var columns, out var parameters, out var spMode);
                    command.DataSourceName = name;
                    command.DatabaseType = type;
                    command.CurrentQuery = this.SqlEditor.GetQuery();
                    command.StoredProcedureMode = spMode;

                    if (!string.IsNullOrEmpty(command.DatabaseType))
                        command.DatabaseType = StiEncryption.Encrypt(command.DatabaseType, key);

                    if (!string.IsNullOrEmpty(command.DataSourceName))
                        command.DataSourceName = StiEncryption.Encrypt(command.DataSourceName, key);

                    if (!string.IsNullOrEmpty(command.CurrentQuery))
                        command.CurrentQuery = StiEncryption.Encrypt(command.CurrentQuery, key);

                    // Columns and parameters are sent as JSON text and then encrypted as one
                    // string; a null collection leaves the command field unset instead of sending
                    // an empty array.
                    if (columns != null)
                    {
                        var text = JsonConvert.SerializeObject(columns);
                        command.Columns = StiEncryption.Encrypt(text, key);
                    }

                    if (parameters != null)
                    {
                        var text = JsonConvert.SerializeObject(parameters);
                        command.Parameters = StiEncryption.Encrypt(text, key);
                    }
                }

                // The name databaseQuery selects this command type for RunCommandAsync; a null
                // result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "databaseQuery");
                if (resultText == null)
                    return null;

                try
                {
                    // The reply has the same shape for every session, so parsing and notice
                    // handling match the Blockly session.
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    // Once the server returns a history, the next turn skips the data source block
                    // above.
                    this.History = result.History;
                    return result.Text;

                }
                catch
                {
                    // This fallback is returned as ordinary text, so the caller cannot tell it
                    // apart from an answer by type alone.
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the report event script editor; the first turn sends the script, its
        /// language, the report variables and those data sources the script refers to.
        /// </summary>
        public sealed class EventScript : StiAIChatSession, IStiEventScriptAIChatSession
        {
            public Base.DraleBex.IStiEventScriptEditorDraleBex EventEditor { get; }

            public EventScript(Base.DraleBex.IStiEventScriptEditorDraleBex eventEditor) : base(eventEditor)
            {
                this.EventEditor = eventEditor;
            }
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new CheckEventScript(),
                new ConvertBlocklyToEventScript()
            };
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Maps the report's script language to a highlighting type, for example VB gives
            /// VBNet. A report that is not a StiReport, or a language other than the three checked,
            /// falls back to CSharp.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                var stiReport = this.EventEditor.GetReport() as StiReport;

                if (stiReport != null)
                {
                    if (stiReport.ScriptLanguage == StiReportLanguageType.CSharp)
                        return StHtmlScriptType.CSharp;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.JS)
                        return StHtmlScriptType.JS;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.VB)
                        return StHtmlScriptType.VBNet;
                }

                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Builds the event script request; the dictionary context is gathered only on the
            /// first turn of a conversation.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.EventScript()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // While History is empty the full context is collected; after the first successful
                // reply only the encrypted message and the history go out.
                if (string.IsNullOrEmpty(this.History))
                {
                    // The trimmed script is kept in a local because the data source filter below
                    // searches this plain text before it is encrypted.
                    var script = this.EventEditor.GetScript().TrimStart().TrimEnd();
                    command.Script = script;
                    // The script language is read from the editor rather than from the report, so
                    // it can be sent even when GetReport does not return a StiReport.
                    command.ScriptLanguage = this.EventEditor.GetScriptLanguage();

                    List<StiVariableDetail> variables = null;
                    List<StiDataTableDetail> dataTables = null;

                    // Without a StiReport, both variables and dataTables stay null and neither
                    // field is set on the command.
                    var stiReport = this.EventEditor.GetReport() as StiReport;

                    if (stiReport != null)
                    {
                        // Category entries in the variable list are skipped, so only real
                        // variables are described; when none remain, variables stays null and is
                        // not sent.
                        var stiVariables = stiReport.Dictionary.Variables.ToList().Where(x => !x.IsCategory).ToList();
                        if (stiVariables.Count > 0)
                        {
                            variables = new List<StiVariableDetail>();

                            foreach (var stiVariable in stiVariables)
                            {
                                variables.Add(new StiVariableDetail(stiVariable.Name, stiVariable.Type.ToString()));
                            }
                        }

                        // The table list is always created when a report exists, so it is sent
                        // even when no data source matches, and then it serializes as an empty
                        // JSON array.
                        dataTables = new List<StiDataTableDetail>();
                        foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in stiReport.Dictionary.DataSources)
                        {
                            // A data source counts as used when its name followed by a dot appears
                            // anywhere in the script. For example, a source named Orders is
                            // included when the script contains Orders.Total; the check is a plain
                            // substring search.
                            var tableName = dataSource.Name + ".";

                            if (script.Contains(tableName))
                            {
                                var stiDataColumnDatails = new List<StiColumnDetail>();

                                var stiDataTableDetail = new StiDataTableDetail()
                                {
                                    TableName = dataSource.Name,
                                    Columns = stiDataColumnDatails
                                };

                                dataTables.Add(stiDataTableDetail);

                                // Every column of a matched source is listed with its name and the
                                // text of its type, giving the server the fields that can follow
                                // the dot.
                                foreach (Stimulsoft.Report.Dictionary.StiDataColumn dataColumn in dataSource.Columns)
                                {
                                    stiDataColumnDatails.Add(new StiColumnDetail(dataColumn.Name, dataColumn.Type.ToString()));
                                }
                            }
                        }
                    }

                    // Encryption happens only after the data source filter, because the filter
                    // needs the plain script.
                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);
                    
                    if (!string.IsNullOrEmpty(command.ScriptLanguage))
                        command.ScriptLanguage = StiEncryption.Encrypt(command.ScriptLanguage, key);

                    // Each collection is serialized to JSON before encryption, so the server
                    // receives a single encrypted string for each list.
                    if (variables != null)
                    {
                        var text = JsonConvert.SerializeObject(variables);
                        command.Variables = StiEncryption.Encrypt(text, key);
                    }

                    if (dataTables != null)
                    {
                        var text = JsonConvert.SerializeObject(dataTables);
                        command.DataTables = StiEncryption.Encrypt(text, key);
                    }
                }

                // A null result from the eventScript command ends the turn with null, and History
                // stays as it was.
                var resultText = await this.RunCommandAsync(command, "eventScript");
                if (resultText == null)
                    return null;

                try
                {
                    // Notices, history and text are read from the reply in the same way as in the
                    // other sessions.
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    // Storing the history switches later calls to sending only the message.
                    this.History = result.History;
                    return result.Text;

                }
                catch
                {
                    // Failures while reading the reply are reported as this fixed sentence instead
                    // of an exception.
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Translation session that is not driven by chat: the overload taking a culture and a list
        /// translates each item's Text in batches and writes the results back into the items.
        /// </summary>
        public sealed class Globalization : StiAIChatSession, IStiGlobalizationSession
        {
            /// <summary>
            /// No editor is attached, so null is passed to the base constructor.
            /// </summary>
            public Globalization() : base(null)
            {
            }
            /// <summary>
            /// The chat entry point does nothing here and completes at once with null; translation
            /// goes through the two-argument overload.
            /// </summary>
            public override Task<string> DoAsync(string message)
            {
                return Task.FromResult<string>(null);
            }
            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.Blockly;
            }
            /// <summary>
            /// Translates the Text of every item into the given culture and stores the results on
            /// the items themselves. It returns null on every path, so callers read the results
            /// from the items and not from the returned value.
            /// </summary>
            public async Task<string> DoAsync(string culture, List<object> items)
            {
                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                // lines holds the current batch of numbered texts, and translateLines collects the
                // server's reply text from every batch, one AppendLine for each batch.
                var lines = new List<StiTranslateTextDetails>();
                var translateLines = new StringBuilder();

                // index is the item's position in items, and it is sent with each text so that the
                // reply can be matched back to the right item. The same variable is reused later
                // for other purposes.
                var index = 0;

                // Each element is cast to StiGlobalizationItem, so the list must contain only such
                // items or the loop throws InvalidCastException.
                foreach (StiGlobalizationItem item in items)
                {
                    lines.Add(new StiTranslateTextDetails(index, item.Text));
                    index++;
                    // A request is sent each time fifty texts have been gathered. For example, 120
                    // items produce two full batches here, at positions 0–49 and 50–99, and the
                    // remaining 20 are sent after the loop.
                    if (lines.Count == 50)
                    {
                        var command = new StiSessionRequestCommands.Globalization()
                        {
                            SessionKey = StiUserInfo.Connection.SessionKey,
                            Language = culture
                        };

                        // Culture and the JSON list of numbered lines are encrypted with the same
                        // six-character key prefix, while SessionKey is sent as it is.
                        if (!string.IsNullOrEmpty(command.Language))
                            command.Language = StiEncryption.Encrypt(command.Language, key);

                        var text = JsonConvert.SerializeObject(lines);
                        command.Lines = StiEncryption.Encrypt(text, key);

                        // Each batch is awaited before the next one is built, so batches reach the
                        // server one after another and their replies are appended in item order.
                        var resultText = await this.RunCommandTask(command, "globalization");

                        try
                        {
                            // A failed parse of a batch reply is swallowed, and that batch simply
                            // adds nothing, leaving those items unchanged.
                            var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                            // A notice stops the whole translation at once: no item is updated,
                            // even for batches that have already been translated.
                            if (result.ResultNotice != null)
                            {
                                StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                                return null;
                            }

                            // Only non-empty reply text is appended; AppendLine makes sure the
                            // next batch's reply starts on a new line.
                            if (!string.IsNullOrEmpty(result.Text))
                            {
                                translateLines.AppendLine(result.Text);
                            }
                        }
                        catch
                        {
                        }

                        // The batch is cleared so that the next fifty texts start a new request
                        // while index keeps counting across batches.
                        lines.Clear();
                    }
                }

                // Sends the leftover items that did not fill a batch of fifty; with exactly 100
                // items, lines is empty here and no extra request is made.
                if (lines.Count > 0)
                {
                    var command = new StiSessionRequestCommands.Globalization()
                    {
                        SessionKey = StiUserInfo.Connection.SessionKey,
                        Language = culture,
                    };

                    if (!string.IsNullOrEmpty(command.Language))
                        command.Language = StiEncryption.Encrypt(command.Language, key);

                    var text = JsonConvert.SerializeObject(lines);
                    command.Lines = StiEncryption.Encrypt(text, key);

                    var resultText = await this.RunCommandTask(command, "globalization");

                    try
                    {
                        // A parse failure in the last batch is ignored, as in the loop above, and
                        // those items keep their original text.
                        var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                        if (!string.IsNullOrEmpty(result.Text))
                        {
                            translateLines.AppendLine(result.Text);
                        }
                    }
                    catch
                    {
                    }
                }

                // When every batch came back empty or failed, nothing is parsed and all items keep
                // their text.
                if (translateLines.Length > 0)
                {
                    // Translations are gathered by item position; a slot that receives no text
                    // stays null, and its item is left unchanged.
                    var translateItems = new string[items.Count];
                    // The text is split only on line feeds. Any carriage return that AppendLine
                    // leaves at the end of a line is removed by TrimEnd below.
                    var lns = translateLines.ToString().Split(new[] { '\n' });
                    // -1 means no numbered line has been seen yet, so text that appears before the
                    // first number is dropped.
                    var itemIndex = -1;

                    foreach (var line in lns)
                    {
                        // A reply line is expected to start with the item number followed by a
                        // marker, for example 12# Hallo, where the # is at position 2.
                        index = line.IndexOf("#");

                        // A line with no # in its first six characters is treated as a
                        // continuation of the current item. It is trimmed and appended with no
                        // separator, so a translation split across two reply lines is joined
                        // together.
                        if (index == -1 || index > 5)
                        {
                            if (itemIndex != -1)
                            {
                                translateItems[itemIndex] += line.TrimStart().TrimEnd();
                            }
                            continue;
                        }

                        // The digits before the # select the target slot. For 12# Hallo, itemIndex
                        // becomes 12, and the text after the marker and one more character, Hallo,
                        // is appended to slot 12.
                        if (int.TryParse(line.Substring(0, index), out var itemIndTemp))
                        {
                            itemIndex = itemIndTemp;
                            var text = line.Substring(index + 2).TrimStart().TrimEnd();
                            translateItems[itemIndex] += text;
                        }
                        else if (itemIndex != -1)
                        {
                            // When the text before the # is not a number, the line is treated as
                            // continuation text for the item seen last.
                            translateItems[itemIndex] += line.TrimStart().TrimEnd();
                        }
                    }

                    // Writes the collected translations back in item order; the loop reuses index
                    // as its counter.
                    for (index = 0; index < items.Count; index++)
                    {
                        var outputText = translateItems[index];
                        var item = (StiGlobalizationItem)items[index];

                        // Only slots that received text replace an item's Text, so items that are
                        // missing from the reply keep their original wording.
                        if (outputText != null)
                            item.Text = outputText;
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Chat session for an expression editor that works on integer text and expressions; the
        /// first turn sends the trimmed expression, the variables and the data sources the
        /// expression uses.
        /// </summary>
        public sealed class IntTextAndExpression : StiAIChatSession, IStiIntTextAndExpressionAIChatSession
        {
            public Base.DraleBex.IStiIntTextAndExpressionEditorDraleBex ExpressionEditor { get; }

            public IntTextAndExpression(Base.DraleBex.IStiIntTextAndExpressionEditorDraleBex expressionEditor) : base(expressionEditor)
            {
                this.ExpressionEditor = expressionEditor;
            }
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new CheckIntTextAndExpression()
            };
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Replies are always treated as C#, without looking at the report's language.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Sends one turn and returns the reply text, or null on a notice or a null command
            /// result.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.IntTextAndExpression()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // The expression and the dictionary context are read only on the first turn, while
                // History is empty.
                if (string.IsNullOrEmpty(this.History))
                {
                    // Trimming both ends gives the same result as Trim and removes surrounding
                    // whitespace before the data source search and encryption.
                    var script = this.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                    command.Script = script;

                    List<StiVariableDetail> variables = null;
                    List<StiDataTableDetail> dataTables = null;
                    List<string> userFunctions = null;

                    var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                    if (stiReport != null)
                    {
                        // Only non-category variables are described; when there are none, no
                        // variable list is sent.
                        var stiVariables = stiReport.Dictionary.Variables.ToList().Where(x => !x.IsCategory).ToList();
                        if (stiVariables.Count > 0)
                        {
                            variables = new List<StiVariableDetail>();

                            foreach (var stiVariable in stiVariables)
                            {
                                variables.Add(new StiVariableDetail(stiVariable.Name, stiVariable.Type.ToString()));
                            }
                        }

                        dataTables = new List<StiDataTableDetail>();
                        foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in stiReport.Dictionary.DataSources)
                        {
                            var tableName = dataSource.Name + ".";

                            // A data source is included when its name followed by a dot appears in
                            // the expression text; otherwise its columns are not sent.
                            if (script.Contains(tableName))
                            {
                                var stiDataColumnDatails = new List<StiColumnDetail>();

                                var stiDataTableDetail = new StiDataTableDetail()
                                {
                                    TableName = dataSource.Name,
                                    Columns = stiDataColumnDatails
                                };

                                dataTables.Add(stiDataTableDetail);

                                foreach (Stimulsoft.Report.Dictionary.StiDataColumn dataColumn in dataSource.Columns)
                                {
                                    stiDataColumnDatails.Add(new StiColumnDetail(dataColumn.Name, dataColumn.Type.ToString()));
                                }
                            }
                        }

                        if (stiReport.Dictionary.UserFunctions.Count > 0)
                        {
                            userFunctions = new List<string>();
                            foreach (StiUserFunction function in stiReport.Dictionary.UserFunctions)
                            {
                                if (StiUserFunctionHelper.IsNumericReturnType(function.ReturnType))
                                    userFunctions.Add(StiUserFunctionHelper.GenerateFirstLineScript(stiReport.ScriptLanguage, function, false));
                            }
                        }
                    }

                    // Unlike the event script session, no script language field is filled for this
                    // command.
                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);

                    if (variables != null)
                    {
                        var text = JsonConvert.SerializeObject(variables);
                        command.Variables = StiEncryption.Encrypt(text, key);
                    }

                    if (dataTables != null)
                    {
                        var text = JsonConvert.SerializeObject(dataTables);
                        command.DataTables = StiEncryption.Encrypt(text, key);
                    }
                }

                // Runs the intTextAndExpression command; a null result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "intTextAndExpression");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    // Storing the returned history ends the first-turn context gathering for later
                    // calls.
                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the plain expression editor; its first turn sends the expression, its
        /// language, the variables, the referenced data sources and the report's user functions.
        /// </summary>
        public sealed class OnlyExpression : StiAIChatSession, IStiOnlyExpressionAIChatSession
        {
            public Base.DraleBex.IStiOnlyExpressionEditorDraleBex ExpressionEditor { get; }

            public OnlyExpression(Base.DraleBex.IStiOnlyExpressionEditorDraleBex expressionEditor) : base(expressionEditor)
            {
                this.ExpressionEditor = expressionEditor;
            }
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new FixOnlyExpression()
            };
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Uses the same mapping from script language to highlighting as the event script
            /// session, with CSharp as the default.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                if (stiReport != null)
                {
                    if (stiReport.ScriptLanguage == StiReportLanguageType.CSharp)
                        return StHtmlScriptType.CSharp;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.JS)
                        return StHtmlScriptType.JS;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.VB)
                        return StHtmlScriptType.VBNet;
                }

                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Builds the request, gathers context on the first turn, and parses the reply into
            /// text and a new history.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.OnlyExpression()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // Context is collected only while History is empty; later turns depend on the
                // server keeping the conversation.
                if (string.IsNullOrEmpty(this.History))
                {
                    var script = this.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                    command.Script = script;
                    // The script language comes from the editor and is encrypted below when it is
                    // not empty.
                    command.ScriptLanguage = this.ExpressionEditor.GetScriptLanguage();

                    List<StiVariableDetail> variables = null;
                    List<StiDataTableDetail> dataTables = null;
                    List<string> userFunctions = null;

                    var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                    if (stiReport != null)
                    {
                        var stiVariables = stiReport.Dictionary.Variables.ToList().Where(x => !x.IsCategory).ToList();
                        if (stiVariables.Count > 0)
                        {
                            variables = new List<StiVariableDetail>();

                            foreach (var stiVariable in stiVariables)
                            {
                                variables.Add(new StiVariableDetail(stiVariable.Name, stiVariable.Type.ToString()));
                            }
                        }

                        dataTables = new List<StiDataTableDetail>();
                        foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in stiReport.Dictionary.DataSources)
                        {
                            var tableName = dataSource.Name + ".";

                            if (script.Contains(tableName))
                            {
                                var stiDataColumnDatails = new List<StiColumnDetail>();

                                var stiDataTableDetail = new StiDataTableDetail()
                                {
                                    TableName = dataSource.Name,
                                    Columns = stiDataColumnDatails
                                };

                                dataTables.Add(stiDataTableDetail);

                                foreach (Stimulsoft.Report.Dictionary.StiDataColumn dataColumn in dataSource.Columns)
                                {
                                    stiDataColumnDatails.Add(new StiColumnDetail(dataColumn.Name, dataColumn.Type.ToString()));
                                }
                            }
                        }

                        // Every user function in the dictionary is described by the first line of
                        // its script in the report's language, so the server can see each
                        // function's signature.
                        if (stiReport.Dictionary.UserFunctions.Count > 0)
                        {
                            userFunctions = new List<string>();
                            foreach (StiUserFunction function in stiReport.Dictionary.UserFunctions)
                            {
                                userFunctions.Add(StiUserFunctionHelper.GenerateFirstLineScript(stiReport.ScriptLanguage, function, false));
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);

                    if (!string.IsNullOrEmpty(command.ScriptLanguage))
                        command.ScriptLanguage = StiEncryption.Encrypt(command.ScriptLanguage, key);

                    if (variables != null)
                    {
                        var text = JsonConvert.SerializeObject(variables);
                        command.Variables = StiEncryption.Encrypt(text, key);
                    }

                    if (dataTables != null)
                    {
                        var text = JsonConvert.SerializeObject(dataTables);
                        command.DataTables = StiEncryption.Encrypt(text, key);
                    }

                    // The list of user function signatures is sent as encrypted JSON only when the
                    // dictionary has at least one function.
                    if (userFunctions != null)
                    {
                        var text = JsonConvert.SerializeObject(userFunctions);
                        command.UserFunctions = StiEncryption.Encrypt(text, key);
                    }
                }

                // Runs the onlyExpression command; a null result ends the turn with null and
                // leaves History unchanged.
                var resultText = await this.RunCommandAsync(command, "onlyExpression");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the SQL connection editor; it sends the database type once and sends
        /// the connection string again whenever the user edits it between turns.
        /// </summary>
        public sealed class SqlConnection : StiAIChatSession, IStiSqlConnectionAIChatSession
        {
            public Base.DraleBex.IStiSqlConnectionEditorDraleBex SqlEditor { get; }

            public SqlConnection(Base.DraleBex.IStiSqlConnectionEditorDraleBex sqlEditor) : base(sqlEditor)
            {
                this.SqlEditor = sqlEditor;
            }
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new ShowExamplesSqlConnectionQuery(),
                new FixSqlConnectionQuery()
            };

            public override bool AllowApplyValue => true;

            /// <summary>
            /// The connection string that was last sent to the server, stored in plain form so it
            /// can be compared with the editor's value on later turns.
            /// </summary>
            private string lastConnectionString = null;

            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.SQL;
            }
            /// <summary>
            /// Sends one turn and, on later turns, includes the connection string only when it has
            /// changed since it was last sent.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.SqlConnection()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // On the first turn both the database type and the connection string are sent, and
                // the unencrypted string is remembered before it is encrypted.
                if (string.IsNullOrEmpty(this.History))
                {
                    command.DatabaseType = this.SqlEditor.GetDatabaseType();
                    command.CurrentConnectionString = this.SqlEditor.GetConnectionString();
                    this.lastConnectionString = command.CurrentConnectionString;

                    if (!string.IsNullOrEmpty(command.DatabaseType))
                        command.DatabaseType = StiEncryption.Encrypt(command.DatabaseType, key);

                    if (!string.IsNullOrEmpty(command.CurrentConnectionString))
                        command.CurrentConnectionString = StiEncryption.Encrypt(command.CurrentConnectionString, key);
                }
                else
                {
                    // On later turns the database type is not sent again, and the connection
                    // string is sent only if it differs from the stored value.
                    var currentConnectionString = this.SqlEditor.GetConnectionString();
                    // For example, if the user changes a server name in the editor between turns,
                    // the new string is sent and stored; if the string is the same,
                    // CurrentConnectionString stays null on the command.
                    if (this.lastConnectionString != currentConnectionString)
                    {
                        command.CurrentConnectionString = currentConnectionString;
                        this.lastConnectionString = currentConnectionString;

                        if (!string.IsNullOrEmpty(command.CurrentConnectionString))
                            command.CurrentConnectionString = StiEncryption.Encrypt(command.CurrentConnectionString, key);
                    }
                }

                // Runs the sqlConnection command; a null result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "sqlConnection");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the text-and-expression editor; unlike the other expression sessions,
        /// its first turn describes every data source in the dictionary, not only the ones the text
        /// refers to.
        /// </summary>
        public sealed class TextAndExpression : StiAIChatSession, IStiTextAndExpressionAIChatSession
        {
            public Base.DraleBex.IStiTextAndExpressionEditorDraleBex ExpressionEditor { get; }

            public TextAndExpression(Base.DraleBex.IStiTextAndExpressionEditorDraleBex expressionEditor) : base(expressionEditor)
            {
                this.ExpressionEditor = expressionEditor;
            }

            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new CheckTextAndExpression()
            };

            public override bool AllowApplyValue => true;

            /// <summary>
            /// Maps the report's script language to a highlighting type and falls back to CSharp.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                if (stiReport != null)
                {
                    if (stiReport.ScriptLanguage == StiReportLanguageType.CSharp)
                        return StHtmlScriptType.CSharp;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.JS)
                        return StHtmlScriptType.JS;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.VB)
                        return StHtmlScriptType.VBNet;
                }

                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Sends one turn with first-turn context and returns the reply text or null.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.TextAndExpression()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // The full dictionary context is gathered only while History is empty.
                if (string.IsNullOrEmpty(this.History))
                {
                    var script = this.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                    command.Script = script;
                    command.ScriptLanguage = this.ExpressionEditor.GetScriptLanguage();

                    List<StiVariableDetail> variables = null;
                    List<StiDataTableDetail> dataTables = null;
                    List<string> userFunctions = null;

                    var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                    if (stiReport != null)
                    {
                        var stiVariables = stiReport.Dictionary.Variables.ToList().Where(x => !x.IsCategory).ToList();
                        if (stiVariables.Count > 0)
                        {
                            variables = new List<StiVariableDetail>();

                            foreach (var stiVariable in stiVariables)
                            {
                                variables.Add(new StiVariableDetail(stiVariable.Name, stiVariable.Type.ToString()));
                            }
                        }

                        // All data sources are listed with all of their columns whether the text
                        // mentions them or not; when the dictionary has no sources, no table list
                        // is sent.
                        if (stiReport.Dictionary.DataSources.Count > 0)
                        {
                            dataTables = new List<StiDataTableDetail>();
                            foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in stiReport.Dictionary.DataSources)
                            {
                                var stiDataColumnDatails = new List<StiColumnDetail>();

                                var stiDataTableDetail = new StiDataTableDetail()
                                {
                                    TableName = dataSource.Name,
                                    Columns = stiDataColumnDatails
                                };

                                dataTables.Add(stiDataTableDetail);

                                foreach (Stimulsoft.Report.Dictionary.StiDataColumn dataColumn in dataSource.Columns)
                                {
                                    stiDataColumnDatails.Add(new StiColumnDetail(dataColumn.Name, dataColumn.Type.ToString()));
                                }
                            }
                        }

                        // User function signatures are generated in the report's script language
                        // for every function and sent on the first turn.
                        if (stiReport.Dictionary.UserFunctions.Count > 0)
                        {
                            userFunctions = new List<string>();
                            foreach (StiUserFunction function in stiReport.Dictionary.UserFunctions)
                            {
                                userFunctions.Add(StiUserFunctionHelper.GenerateFirstLineScript(stiReport.ScriptLanguage, function, false));
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);

                    if (!string.IsNullOrEmpty(command.ScriptLanguage))
                        command.ScriptLanguage = StiEncryption.Encrypt(command.ScriptLanguage, key);

                    if (variables != null)
                    {
                        var text = JsonConvert.SerializeObject(variables);
                        command.Variables = StiEncryption.Encrypt(text, key);
                    }

                    if (dataTables != null)
                    {
                        var text = JsonConvert.SerializeObject(dataTables);
                        command.DataTables = StiEncryption.Encrypt(text, key);
                    }

                    // Each list goes out as encrypted JSON only when it was built; a report with
                    // no functions leaves UserFunctions unset.
                    if (userFunctions != null)
                    {
                        var text = JsonConvert.SerializeObject(userFunctions);
                        command.UserFunctions = StiEncryption.Encrypt(text, key);
                    }
                }

                // Runs the textAndExpression command; a null result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "textAndExpression");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for the text format editor; the first turn sends the current format and the
        /// script language.
        /// </summary>
        public sealed class TextFormat : StiAIChatSession, IStiTextFormatAIChatSession
        {
            public Base.DraleBex.IStiTextFormatEditorDraleBex TextFormatEditor { get; }

            public TextFormat(Base.DraleBex.IStiTextFormatEditorDraleBex textFormatEditor) : base(textFormatEditor)
            {
                this.TextFormatEditor = textFormatEditor;
            }
            /// <summary>
            /// Replies are always treated as C#.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.CSharp;
            }
            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new CheckTextFormat()
            };
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Replaces the base greeting with this fixed text for this session only.
            /// </summary>
            protected override string GetWelcomeMessage()
            {
                return "Hi, I'm DraleBex.";
            }
            /// <summary>
            /// Sends one turn with the message and, on the first turn, the format context.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.TextFormat()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // The format and the language are read from the editor only while History is
                // empty, so later edits to the format are not sent in the same conversation.
                if (string.IsNullOrEmpty(this.History))
                {
                    command.CurrentFormat = this.TextFormatEditor.GetFormat();
                    command.ScriptLanguage = this.TextFormatEditor.GetScriptLanguage();

                    if (!string.IsNullOrEmpty(command.CurrentFormat))
                        command.CurrentFormat = StiEncryption.Encrypt(command.CurrentFormat, key);

                    if (!string.IsNullOrEmpty(command.ScriptLanguage))
                        command.ScriptLanguage = StiEncryption.Encrypt(command.ScriptLanguage, key);
                }

                // Runs the textFormat command; a null result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "textFormat");
                if (resultText == null)
                    return null;
                
                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Chat session for an expression that must produce a given type; the first turn also sends
        /// the expected return type.
        /// </summary>
        public sealed class TypedExpression : StiAIChatSession, IStiTypedExpressionAIChatSession
        {
            public Base.DraleBex.IStiTypedExpressionEditorDraleBex ExpressionEditor { get; }

            public TypedExpression(Base.DraleBex.IStiTypedExpressionEditorDraleBex expressionEditor) : base(expressionEditor)
            {
                this.ExpressionEditor = expressionEditor;
            }

            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new FixCalcColumnExpression()
            };
            public override bool AllowApplyValue => true;

            /// <summary>
            /// Maps the report's script language to a highlighting type, with CSharp as the
            /// default.
            /// </summary>
            public override StHtmlScriptType GetScriptType()
            {
                var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                if (stiReport != null)
                {
                    if (stiReport.ScriptLanguage == StiReportLanguageType.CSharp)
                        return StHtmlScriptType.CSharp;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.JS)
                        return StHtmlScriptType.JS;
                    if (stiReport.ScriptLanguage == StiReportLanguageType.VB)
                        return StHtmlScriptType.VBNet;
                }

                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Sends one turn and returns the reply text, or null on a notice or a null command
            /// result.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.TypedExpression()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                if (string.IsNullOrEmpty(this.History))
                {
                    var script = this.ExpressionEditor.GetExpression().TrimStart().TrimEnd();
                    command.Script = script;
                    command.ScriptLanguage = this.ExpressionEditor.GetScriptLanguage();
                    // When the editor reports no return type, System.String is sent, so the server
                    // always receives a type on the first turn.
                    command.ReturnType = this.ExpressionEditor.GetReturnType() ?? "System.String";

                    List<StiVariableDetail> variables = null;
                    List<StiDataTableDetail> dataTables = null;

                    var stiReport = this.ExpressionEditor.GetReport() as StiReport;

                    if (stiReport != null)
                    {
                        var stiVariables = stiReport.Dictionary.Variables.ToList().Where(x => !x.IsCategory).ToList();
                        if (stiVariables.Count > 0)
                        {
                            variables = new List<StiVariableDetail>();

                            foreach (var stiVariable in stiVariables)
                            {
                                variables.Add(new StiVariableDetail(stiVariable.Name, stiVariable.Type.ToString()));
                            }
                        }
                        
                        dataTables = new List<StiDataTableDetail>();
                        foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in stiReport.Dictionary.DataSources)
                        {
                            var tableName = dataSource.Name + ".";

                            // As in the event script session, a data source is included only when
                            // its name followed by a dot appears in the expression.
                            if (script.Contains(tableName))
                            {
                                var stiDataColumnDatails = new List<StiColumnDetail>();

                                var stiDataTableDetail = new StiDataTableDetail()
                                {
                                    TableName = dataSource.Name,
                                    Columns = stiDataColumnDatails
                                };

                                dataTables.Add(stiDataTableDetail);

                                foreach (Stimulsoft.Report.Dictionary.StiDataColumn dataColumn in dataSource.Columns)
                                {
                                    stiDataColumnDatails.Add(new StiColumnDetail(dataColumn.Name, dataColumn.Type.ToString()));
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);

                    if (!string.IsNullOrEmpty(command.ScriptLanguage))
                        command.ScriptLanguage = StiEncryption.Encrypt(command.ScriptLanguage, key);

                    // The return type is encrypted like the other first-turn fields; because of
                    // the default above, it is never empty here unless the editor returns an empty
                    // string.
                    if (!string.IsNullOrEmpty(command.ReturnType))
                        command.ReturnType = StiEncryption.Encrypt(command.ReturnType, key);

                    if (variables != null)
                    {
                        var text = JsonConvert.SerializeObject(variables);
                        command.Variables = StiEncryption.Encrypt(text, key);
                    }

                    if (dataTables != null)
                    {
                        var text = JsonConvert.SerializeObject(dataTables);
                        command.DataTables = StiEncryption.Encrypt(text, key);
                    }
                }

                // Runs the command under the name TypedExpression; a null result ends the turn
                // with null.
                var resultText = await this.RunCommandAsync(command, "TypedExpression");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
        }
        /// <summary>
        /// Session for the user function editor, with two entry points: a chat turn that checks a
        /// function's script, and a separate call that converts a script from one language to
        /// another.
        /// </summary>
        public sealed class UserFunction : StiAIChatSession, IStiUserFunctionSession
        {
            public UserFunction(Base.DraleBex.IStiUserFunctionEditorDraleBex userFunctionEditor) : base(userFunctionEditor)
            {
                this.UserFunctionEditor = userFunctionEditor;
            }

            public override StiAIAction[] ButtonActions => new StiAIAction[]
            {
                new UserFunctionCheckScript()
            };

            /// <summary>
            /// Typed reference to the function editor, read only on the first chat turn to get the
            /// language, name, script, return type and arguments.
            /// </summary>
            public Base.DraleBex.IStiUserFunctionEditorDraleBex UserFunctionEditor { get; }

            public override bool AllowApplyValue => true;

            public override StHtmlScriptType GetScriptType()
            {
                return StHtmlScriptType.CSharp;
            }
            /// <summary>
            /// Chat turn for checking the function; it follows the same cycle of History and reply
            /// handling as the other sessions.
            /// </summary>
            public override async Task<string> DoAsync(string message)
            {
                var command = new StiSessionRequestCommands.UserFunctionCheckScript()
                {
                    Message = message,
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    History = this.History
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Message))
                    command.Message = StiEncryption.Encrypt(command.Message, key);

                // The function's details are collected only while History is empty; later turns
                // send just the message.
                if (string.IsNullOrEmpty(this.History))
                {
                    command.Language = this.UserFunctionEditor.GetLanguage();
                    command.FunctionName = this.UserFunctionEditor.GetFunctionName();
                    command.Script = this.UserFunctionEditor.GetScript();
                    command.ReturnType = this.UserFunctionEditor.GetReturnType();

                    if (!string.IsNullOrEmpty(command.FunctionName))
                        command.FunctionName = StiEncryption.Encrypt(command.FunctionName, key);

                    if (!string.IsNullOrEmpty(command.Script))
                        command.Script = StiEncryption.Encrypt(command.Script, key);

                    if (!string.IsNullOrEmpty(command.ReturnType))
                        command.ReturnType = StiEncryption.Encrypt(command.ReturnType, key);

                    // Arguments are sent as encrypted JSON only when the editor returns a
                    // collection; null leaves the field unset.
                    var arguments = this.UserFunctionEditor.GetArguments();

                    if (arguments != null)
                    {
                        var text = JsonConvert.SerializeObject(arguments);
                        command.Arguments = StiEncryption.Encrypt(text, key);
                    }
                }

                // Runs the userFunctionCheckScript command; a null result ends the turn with null.
                var resultText = await this.RunCommandAsync(command, "userFunctionCheckScript");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        // Notices are shown through the message box in the Stimulsoft.Controls
                        // namespace, named here in full, and the turn returns null.
                        Stimulsoft.Controls.StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    this.History = result.History;
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }
            /// <summary>
            /// Converts a script between two languages in a single request. It neither reads nor
            /// writes History, so it does not affect the chat conversation.
            /// </summary>
            public async Task<string> DoAsync(string fromLanguage, string toLanguage, string script)
            {
                // A separate command type is used, and no message or history is attached.
                var command = new StiSessionRequestCommands.UserFunctionConvertScript()
                {
                    SessionKey = StiUserInfo.Connection.SessionKey,
                    FromLanguage = fromLanguage,
                    ToLanguage = toLanguage,
                    Script = script
                };

                // Encrypt all parameters
                var key = StiUserInfo.Connection.SessionKey.Substring(0, 6);

                if (!string.IsNullOrEmpty(command.Script))
                    command.Script = StiEncryption.Encrypt(command.Script, key);

                // Runs the userFunctionConvertScript command; a null result gives null.
                var resultText = await this.RunCommandAsync(command, "userFunctionConvertScript");
                if (resultText == null)
                    return null;

                try
                {
                    var result = JsonConvert.DeserializeObject<StiResponseCommand>(resultText);
                    if (result.ResultNotice != null)
                    {
                        Stimulsoft.Controls.StiMessageBox.Show(result.ResultNotice.ToString(), "Stimulsoft Designer");
                        return null;
                    }

                    // Returns the converted text directly; since History is not touched, repeated
                    // conversions are independent of one another.
                    return result.Text;
                }
                catch
                {
                    return "An unexpected error has occurred. Please try your request again.";
                }
            }

        }
    }
}
