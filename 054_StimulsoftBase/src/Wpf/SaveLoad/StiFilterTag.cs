/*
 * Pairs display text with a filter string and a cloud flag, and shows itself as that text wherever
 * it is converted to a string.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public sealed class StiFilterTag
    {
        #region Properties
        public string Text { get; set; }
        
        public string Filter { get; set; }
        
        public bool AllowCloud { get; set; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Text;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Stores the three arguments as given, with no null or format checks on text or filter.
        /// </summary>
        public StiFilterTag(string text, string filter, bool allowCloud)
        {
            this.Text = text;
            this.Filter = filter;
            this.AllowCloud = allowCloud;
        }
        #endregion
    }
}
