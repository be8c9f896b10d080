/*
 * Defines a tree node whose label starts with a bold segment.
 */
namespace Stimulsoft.Report.Wpf
{
    public class BoldTextNode : Node
    {
        public string BoldText;

        public BoldTextNode()
        {
        }

        public BoldTextNode(string boldText)
        {
            BoldText = boldText;
        }
    }
}
