namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Tells which kind of script the report's events hold.
    /// </summary>
    public static class StiDefaultScriptModeHelper
    {
        #region Consts
        private const string BlocklyHeader = "<xml xmlns=\"https://developers.google.com/blockly/xml\">";
        #endregion

        #region Methods
        /// <summary>
        /// True when an event of the report holds a blocks script (the Blockly XML, which the saved report
        /// keeps XML-escaped).
        /// </summary>
        public static bool UsedBlocksScript(this StiReport report)
        {
            if (report == null)
                return false;

            var text = report.SaveToString();
            return text.Contains(BlocklyHeader.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
        }
        #endregion
    }
}
