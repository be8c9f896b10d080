/*
 * StiGroupBox variant for wizards that reports the WizardGroupBox control ID through its
 * overridden GetV2ID.
 */
#region Imports

using System.ComponentModel;

#endregion


namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class WizardGroupBox : StiGroupBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.WizardGroupBox;
        }
        #endregion
    }
}
