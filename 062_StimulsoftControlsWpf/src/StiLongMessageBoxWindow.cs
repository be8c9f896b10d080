/*
 * Two types derived from Node that only carry strings. HtmlNode stores five parts in the order
 * TextBefore, Key1Bold, TextCenter, Key2Bold, TextAfter, copied straight from its constructor.
 * BoldTextNode stores one BoldText string, which stays null when the empty constructor is used.
 */
namespace Stimulsoft.Controls.Wpf
{
    public class HtmlNode : Node
    {
        public string TextBefore;
        public string Key1Bold;
        public string TextCenter;
        public string Key2Bold;
        public string TextAfter;

        public HtmlNode(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
        {
            this.TextBefore = textBefore;
            this.Key1Bold = key1Bold;
            this.TextCenter = textCenter;
            this.Key2Bold = key2Bold;
            this.TextAfter = textAfter;
        }
    }

    public class BoldTextNode : Node
    {
        public string BoldText;

        public BoldTextNode()
        {
        }

        public BoldTextNode(string boldText)
        {
            this.BoldText = boldText;
        }
    }
}
