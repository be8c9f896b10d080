/*
 * Carries the inputs of a bookmark search: a component guid, the bookmark text, and a manual flag
 * that starts false.
 */
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiFindBookmarkOptions : StiObject
    {
        public string ComponentGuid { get; set; }
        public string Text { get; set; }

        [DefaultValue(false)]
        public bool IsManual { get; set; }

        #region Constructors
        public StiFindBookmarkOptions()
        {
            this.IsManual = false;
        }
        #endregion
    }
}
