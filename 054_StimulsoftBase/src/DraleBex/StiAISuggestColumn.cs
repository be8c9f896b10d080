namespace Stimulsoft.Base.DraleBex
{
    /// <summary>
    /// Describes one column proposed by the assistant, with the text format to show its values in.
    /// </summary>
    public sealed class StiAISuggestColumn
    {
        #region Properties
        public string ColumnName { get; set; }
        public StiSuggestColumnsTextFormat TextFormat { get; set; }
        #endregion

        #region Methods.override
        /// <summary>
        /// Returning ColumnName lets list controls display the suggestion directly.
        /// </summary>
        public override string ToString()
        {
            return ColumnName;
        }
        #endregion
    }
}
