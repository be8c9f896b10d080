/*
 * A tree node whose header shows BoldText in bold followed by the inherited Text in plain type;
 * Node.AttachTo checks for this type when it builds the row header.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.Notes
{
    public class BoldTextNode : Node
    {
        #region Fields
        public string BoldText; 
        #endregion

        #region Methods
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
