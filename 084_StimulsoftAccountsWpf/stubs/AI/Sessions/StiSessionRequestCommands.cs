// Stand-in: the request commands of the AI service's chat sessions (Stimulsoft.AI, which no part holds): each is sent
// as its JSON (StiRequestCommand.SaveToString). The AI service is not reached, so no command gets an answer.
using Stimulsoft.AI.Objects.Commands.Request;

namespace Stimulsoft.AI.Objects.Sessions
{
    public static class StiSessionRequestCommands
    {
        public sealed class Blockly : StiRequestCommand
        {
            public string History { get; set; }
            public string Message { get; set; }
            public string Script { get; set; }
            public string SessionKey { get; set; }
        }

        public sealed class DatabaseQuery : StiRequestCommand
        {
            public string Columns { get; set; }
            public string CurrentQuery { get; set; }
            public string DataSourceName { get; set; }
            public string DatabaseType { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string Parameters { get; set; }
            public string SessionKey { get; set; }
            public bool StoredProcedureMode { get; set; }
        }

        public sealed class EventScript : StiRequestCommand
        {
            public string DataTables { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string Script { get; set; }
            public string ScriptLanguage { get; set; }
            public string SessionKey { get; set; }
            public string Variables { get; set; }
        }

        public sealed class Globalization : StiRequestCommand
        {
            public string Language { get; set; }
            public string Lines { get; set; }
            public string SessionKey { get; set; }
        }

        public sealed class IntTextAndExpression : StiRequestCommand
        {
            public string DataTables { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string Script { get; set; }
            public string SessionKey { get; set; }
            public string Variables { get; set; }
        }

        public sealed class OnlyExpression : StiRequestCommand
        {
            public string DataTables { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string Script { get; set; }
            public string ScriptLanguage { get; set; }
            public string SessionKey { get; set; }
            public string UserFunctions { get; set; }
            public string Variables { get; set; }
        }

        public sealed class SqlConnection : StiRequestCommand
        {
            public string CurrentConnectionString { get; set; }
            public string DatabaseType { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string SessionKey { get; set; }
        }

        public sealed class TextAndExpression : StiRequestCommand
        {
            public string DataTables { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string Script { get; set; }
            public string ScriptLanguage { get; set; }
            public string SessionKey { get; set; }
            public string UserFunctions { get; set; }
            public string Variables { get; set; }
        }

        public sealed class TextFormat : StiRequestCommand
        {
            public string CurrentFormat { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string ScriptLanguage { get; set; }
            public string SessionKey { get; set; }
        }

        public sealed class TypedExpression : StiRequestCommand
        {
            public string DataTables { get; set; }
            public string History { get; set; }
            public string Message { get; set; }
            public string ReturnType { get; set; }
            public string Script { get; set; }
            public string ScriptLanguage { get; set; }
            public string SessionKey { get; set; }
            public string Variables { get; set; }
        }

        public sealed class UserFunctionCheckScript : StiRequestCommand
        {
            public string Arguments { get; set; }
            public string FunctionName { get; set; }
            public string History { get; set; }
            public string Language { get; set; }
            public string Message { get; set; }
            public string ReturnType { get; set; }
            public string Script { get; set; }
            public string SessionKey { get; set; }
        }

        public sealed class UserFunctionConvertScript : StiRequestCommand
        {
            public string FromLanguage { get; set; }
            public string Script { get; set; }
            public string SessionKey { get; set; }
            public string ToLanguage { get; set; }
        }
    }
}
