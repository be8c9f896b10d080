/*
 * Holds the hyperlink text that a hyperlink search looks up.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiFindHyperlinkOptions : StiObject
    {
        public string Hyperlink { get; set; }

        #region Constructors
        public StiFindHyperlinkOptions()
        {
        }
        #endregion
    }
}
