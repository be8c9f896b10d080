namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    public static class StiAITextConsts
    {
        public const string You = "You";
        public const string DraleBex = "DraleBex";

        /// <summary>
        /// These constants are compiled into callers' code, so changing a value takes effect only
        /// after those callers are rebuilt.
        /// </summary>
        public const string ConnectionStringNotSpecified = "Connection string not specified";
        public const string QueryNotSpecified = "Query not specified";

        public const string ExpressionNotSpecified = "The expression is not specified.";
        public const string ScriptNotSpecified = "The script is not specified.";
        public const string TextFormatNotSpecified = "The text format is not specified.";

        /// <summary>
        /// Texts shown verbatim in the chat; You and DraleBex are the sender labels for user and
        /// assistant messages.
        /// </summary>
        public const string WelcomeMessage = "Hi, I'm DraleBex. How can I help you?";
        public const string ExceptionMessage = "An unexpected error has occurred. Please try your request again.";
    }
}
