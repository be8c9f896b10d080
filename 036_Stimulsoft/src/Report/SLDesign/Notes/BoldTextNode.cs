/*
 * Holds one text value as a Node subclass, set by the constructor or later through the public
 * field.
 */
using Stimulsoft.Report.SLDesign.Notes;

namespace Stimulsoft.Report.SLDesign.Notes
{
    public class BoldTextNode : Node
    {
        #region Fields
        public string BoldText;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves BoldText null until it is assigned.
        /// </summary>
        public BoldTextNode()
        {
        }

        public BoldTextNode(string boldText)
        {
            this.BoldText = boldText;
        }
        #endregion
    }
}
