/*
 * A log entry for one action, tagged Action so the JSON converter can recreate it. It holds a
 * text, a path and error details.
 */
using System.ComponentModel;

namespace Stimulsoft.TaskScheduler.Logs
{
    public sealed class StiActionLogItem : StiLogItem
    {
        #region Properties
        public override StiLogItemIdent Ident => StiLogItemIdent.Action;

        [DefaultValue(null)]
        public string Text { get; set; }

        [DefaultValue(null)]
        public string Path { get; set; }

        [DefaultValue(null)]
        public string SubAction { get; set; }

        [DefaultValue(null)]
        public string AdditionalInfo { get; set; }

        [DefaultValue(null)]
        public string Exception { get; set; }

        [DefaultValue(null)]
        public string Message { get; set; }

        [DefaultValue(null)]
        public string StackTrace { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Success needs both Exception and Message to be empty. A non-empty Message on its own
        /// marks the action as failed.
        /// </summary>
        public bool IsSuccess()
        {
            return string.IsNullOrEmpty(Exception) && string.IsNullOrEmpty(Message);
        }

        public static StiActionLogItem Get(string text, string path = null)
        {
            return new StiActionLogItem
            {
                Text = text,
                Path = path
            };
        }

        #endregion
    }
}
