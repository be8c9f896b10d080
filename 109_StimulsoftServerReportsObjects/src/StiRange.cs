/*
 * Index range where -1 in both indexes means no index is set and IsAll flags the whole set.
 */
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiRange
    {
        /// <summary>
        /// DefaultValue only describes the default; the constructors are what actually assign -1.
        /// </summary>
        [DefaultValue(-1)]
        public int StartIndex { get; set; }

        [DefaultValue(-1)]
        public int EndIndex { get; set; }

        [DefaultValue(false)]
        public bool IsAll { get; set; }

        public StiRange()
        {
            this.StartIndex = -1;
            this.EndIndex = -1;
            this.IsAll = false;
        }

        public StiRange(int startIndex, int endIndex)
        {
            this.StartIndex = startIndex;
            this.EndIndex = endIndex;
            this.IsAll = false;
        }

        /// <summary>
        /// This constructor leaves both indexes at -1, so IsAll is never combined with explicit
        /// indexes.
        /// </summary>
        public StiRange(bool isAll)
        {
            this.StartIndex = -1;
            this.EndIndex = -1;
            this.IsAll = isAll;
        }
    }
}
