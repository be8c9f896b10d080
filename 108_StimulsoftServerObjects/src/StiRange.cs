/*
 * Describes an index span, either from StartIndex to EndIndex or the whole set when IsAll is true.
 */
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiRange
    {
        [DefaultValue(-1)]
        public int StartIndex { get; set; }

        [DefaultValue(-1)]
        public int EndIndex { get; set; }
        
        [DefaultValue(false)]
        public bool IsAll { get; set; }

        #region Ctor
        /// <summary>
        /// A value of -1 in StartIndex and EndIndex marks no index; both this and the isAll
        /// constructor leave them at -1.
        /// </summary>
        public StiRange()
        {
            StartIndex = -1;
            EndIndex = -1;
            IsAll = false;
        }

        public StiRange(int startIndex, int endIndex)
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
            IsAll = false;
        }

        public StiRange(bool isAll)
        {
            StartIndex = -1;
            EndIndex = -1;
            IsAll = isAll;
        }
        #endregion Ctor

    }
}
