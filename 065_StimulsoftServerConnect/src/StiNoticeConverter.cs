/*
 * Turns a server notice into display text. It reads the StiNotices static string field whose name
 * equals the notice identifier, then either appends a custom message or fills the text's
 * placeholders from the notice arguments.
 */
using System;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Connect
{
    public static class StiNoticeConverter
    {
        #region Methods
        public static string Convert(StiNoticeIdent messageIdent)
        {
            // GetField matches the public static field by exact name. When no such field exists,
            // or its value is not a string, the identifier's own name is returned.
            var fieldInfo = typeof(StiNotices).GetField(messageIdent.ToString());
            if (fieldInfo == null) return messageIdent.ToString();

            var result = fieldInfo.GetValue(null) as string;
            if (result == null) return messageIdent.ToString();

            return result;
        }

        /// <summary>
        /// A custom message takes precedence over arguments. StiCustomMessage returns the message
        /// alone, and other identifiers append it after a colon without formatting the arguments.
        /// </summary>
        public static string Convert(StiNotice message)
        {
            if (message == null) return string.Empty;

            if (message.Ident == StiNoticeIdent.StiCustomMessage)
                return message.CustomMessage;

            var result = Convert(message.Ident);

            if (message.CustomMessage != null)
                return $"{result}: {message.CustomMessage}";

            if (message.Arguments == null || message.Arguments.Count == 0)
                return result;

            return string.Format(result, message.Arguments.ToArray());
        }

        public static bool IsQuotaNotice(StiNotice notice)
        {
            // Tests the identifier name for the Quota prefix, which the Quota fields of StiNotices
            // share. A null notice gives false.
            return notice?.Ident.ToString().StartsWith("Quota") == true;
        }
        #endregion
    }
}
