/*
 * Defines a tree node whose label alternates plain and bold text.
 */
namespace Stimulsoft.Report.Wpf
{
    public class HtmlNode : Node
    {
        public string TextBefore;
        public string Key1Bold;
        public string TextCenter;
        public string Key2Bold;
        public string TextAfter;

        /// <summary>
        /// AttachTo builds this node's header from these five parts in order, and it skips any that
        /// are null or empty.
        /// </summary>
        public HtmlNode(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
        {
            TextBefore = textBefore;
            Key1Bold = key1Bold;
            TextCenter = textCenter;
            Key2Bold = key2Bold;
            TextAfter = textAfter;
        }
    }
}
