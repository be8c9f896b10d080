/*
 * Carries the inputs of a text search. The case and whole-word flags start false and the direction
 * starts at Down. The optional start and end page indexes stay null until set.
 */
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiFindTextOptions : StiObject
    {
        #region Properties
        public string Text { get; set; }

        [DefaultValue(false)]
        public bool MatchCase { get; set; }

        [DefaultValue(false)]
        public bool MatchWholeWord { get; set; }

        [DefaultValue(StiFindDirection.Down)]
        public StiFindDirection Direction { get; set; }

        public long? StartPageIndex { get; set; }
        public long? EndPageIndex { get; set; }
        #endregion

        #region Constructors
        public StiFindTextOptions()
        {
            this.MatchCase = false;
            this.MatchWholeWord = false;
            this.Direction = StiFindDirection.Down;
        }
        #endregion
    }
}
