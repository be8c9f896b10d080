/*
 * Orders context-tool services by ascending Position through one shared non-generic comparer, for
 * sorts that take a System.Collections.IComparer.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Design.ContextTools
{
    public class StiCTPositionComparer : System.Collections.IComparer
    {
        public static StiCTPositionComparer Comparer = new StiCTPositionComparer();
        public int Compare(object x, object y)
        {
            StiCTService service1 = x as StiCTService;
            StiCTService service2 = y as StiCTService;
            // A null or non-service item ranks equal to anything, so mixed lists sort without
            // throwing.
            if ((service1 == null) || (service2 == null))
            {
                return 0;
            }
            return service1.Position.CompareTo(service2.Position);
        }
    }
}
