namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Keeps the rows whose value in the column Path meets Condition with Value (and Value2 for
    /// ranges). Values are kept as text, as the user typed them.
    /// </summary>
    public class StiDataFilterRule
    {
        #region Properties
        public string Key { get; set; }

        public string Path { get; set; }

        public StiDataFilterCondition Condition { get; set; }

        public string Value { get; set; }

        public string Value2 { get; set; }

        /// <summary>
        /// A disabled rule lets every row pass.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
        #endregion

        public StiDataFilterRule()
        {
        }

        public StiDataFilterRule(string path, StiDataFilterCondition condition, string value = null)
        {
            this.Path = path;
            this.Condition = condition;
            this.Value = value;
        }

        public StiDataFilterRule(string key, string path, StiDataFilterCondition condition, string value, string value2)
        {
            this.Key = key;
            this.Path = path;
            this.Condition = condition;
            this.Value = value;
            this.Value2 = value2;
        }
    }
}
