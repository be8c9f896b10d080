/*
 * Orders format service objects by their Position value for non-generic sorting. One shared
 * instance lives in the static field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.SLDesign
{
    public class StiTextFormatPositionComparer : IComparer
    {
        #region Fields
        public static StiTextFormatPositionComparer Comparer = new StiTextFormatPositionComparer();
        #endregion

        #region Methods.IComparer Members
        public int Compare(object x, object y)
        {
            StiFormatService s1 = x as StiFormatService;
            StiFormatService s2 = y as StiFormatService;
            // A null argument, or one that is not a StiFormatService, reports equality with
            // anything.
            if(s1 == null || s2 == null)return 0;
            return s1.Position.CompareTo(s2.Position);
        }
        #endregion

    }
}
