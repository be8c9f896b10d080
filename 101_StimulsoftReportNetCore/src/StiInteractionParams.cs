/*
 * Interaction request values: the action, plus variable, sorting and collapsing tables and a
 * drill-down list, all untyped collections.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.NetCore
{
    public class StiInteractionParams
    {
        public StiAction Action { get; set; }

        public Hashtable Variables { get; set; }

        public Hashtable Sorting { get; set; }

        public Hashtable Collapsing { get; set; }

        public ArrayList DrillDown { get; set; }
    }
}
