namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Options of one parse: a parser to reuse and whether the compiled commands are returned instead of the value.
    /// </summary>
    public class StiParserParameters
    {
        #region Properties
        /// <summary>
        /// When true, ParseTextValue returns the compiled List of StiParser.StiAsmCommand of the expression.
        /// </summary>
        public bool ReturnAsmList { get; set; }

        /// <summary>
        /// The parser used for the parse; it is created when null and kept here for later ExecuteAsm calls.
        /// </summary>
        public StiParser Parser { get; set; }
        #endregion
    }
}
