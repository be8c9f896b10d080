/*
 * Orders format services by their Position for sorting non-generic collections, through a shared
 * instance created in the static constructor.
 */
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Collections;
using System.Windows.Forms;

namespace ObtaFen
{
    public class StiTextFormatPositionComparer : IComparer
    {
        #region IComparer
        public int Compare(object x, object y)
        {
            // A pair where either object is not a format service compares as equal, so such items
            // keep no defined order.
            if (x is StiFormatService formatService1 && y is StiFormatService formatService2)
            {
                return formatService1.Position.CompareTo(formatService2.Position);
            }
            else return 0;
        }
        #endregion

        #region Methods (static)

        public static StiTextFormatPositionComparer Comparer;


        static StiTextFormatPositionComparer()
        {
            Comparer = new StiTextFormatPositionComparer();
        }
        #endregion
    }
}
