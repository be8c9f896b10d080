/*
 * A log entry that groups child log items under a text and a description. Its GroupActions ident
 * lets the JSON converter pick this type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.TaskScheduler.Logs
{
    public sealed class StiGroupActionsLogItem : StiLogItem
    {
        #region Properties

        public override StiLogItemIdent Ident => StiLogItemIdent.GroupActions;

        [DefaultValue(null)]
        public string Text { get; set; }

        [DefaultValue(null)]
        public string Description { get; set; }

        /// <summary>
        /// Starts as an empty list, so children of any StiLogItem kind can be added without a null
        /// check.
        /// </summary>
        public List<StiLogItem> Items { get; set; } = new List<StiLogItem>();

        #endregion

        #region Methods

        public static StiGroupActionsLogItem Get(string text, string description)
        {
            return new StiGroupActionsLogItem
            {
                Text = text,
                Description = description
            };
        }

        #endregion
    }
}
