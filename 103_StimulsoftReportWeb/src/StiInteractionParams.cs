using System.Collections;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The interaction that a request asks for: the values of the parameters, the sorting and the drill-down steps.
    /// </summary>
    public class StiInteractionParams
    {
        public Hashtable Variables { get; set; }

        public Hashtable Sorting { get; set; }

        /// <summary>
        /// The drill-down steps in their order, each a Hashtable.
        /// </summary>
        public ArrayList DrillDown { get; set; } = new ArrayList();
    }
}
