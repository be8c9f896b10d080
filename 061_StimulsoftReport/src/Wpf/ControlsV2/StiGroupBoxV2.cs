/*
 * Reuses StiGroupBox and its theme loading, and only returns a different StiWpfV2ControlID from
 * the overridden GetV2ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiGroupBoxV2 : StiGroupBox
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiGroupBoxV2;
        }
        #endregion
    }
}
