namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Orders a data table by the column of the meter whose key is Key.
    /// </summary>
    public class StiDataSortRule
    {
        #region Properties
        public string Key { get; set; }

        public StiDataSortDirection Direction { get; set; }
        #endregion

        public StiDataSortRule(string key, StiDataSortDirection direction)
        {
            this.Key = key;
            this.Direction = direction;
        }
    }
}
