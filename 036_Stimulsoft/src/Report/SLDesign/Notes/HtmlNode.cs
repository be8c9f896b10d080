/*
 * Stores one note as five text segments, with Key1Bold and Key2Bold placed between the plain
 * segments. The only constructor sets every field.
 */
using Stimulsoft.Report.SLDesign.Notes;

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

        #region Constructors
        /// <summary>
        /// Arguments follow field order, and none is checked, so null or empty values are stored as
        /// given.
        /// </summary>
        public HtmlNode(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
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
