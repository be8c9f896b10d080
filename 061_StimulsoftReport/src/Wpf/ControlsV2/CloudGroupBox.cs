/*
 * Reuses StiGroupBox, including the theme loading in its constructor, and only returns a different
 * StiWpfV2ControlID from the overridden GetV2ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudGroupBox : StiGroupBox
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudGroupBox;
        }
        #endregion
    }
}
