/*
 * A tree node whose header text is five segments: plain text, a bold key, plain text, a second
 * bold key and plain text, rendered in that order by Node.AttachTo, with empty segments skipped.
 */
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.Notes
{
    public class HtmlNode : Node
	{
        #region Fields
        public string TextBefore;
        public string Key1Bold;
        public string TextCenter;
        public string Key2Bold;
        public string TextAfter;
        #endregion

        #region Methods
        public HtmlNode(string textBefore, string key1Bold, string textCenter,
            string key2Bold, string textAfter) 
		{
			this.TextBefore = textBefore;
			this.Key1Bold = key1Bold;
			this.TextCenter = textCenter;
			this.Key2Bold = key2Bold;
			this.TextAfter = textAfter;
		} 
        #endregion
	}
}
