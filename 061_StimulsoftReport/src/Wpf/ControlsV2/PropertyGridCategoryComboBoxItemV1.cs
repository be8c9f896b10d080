/*
 * A sealed StiComboBoxItem whose only change is to return its own StiWpfV2ControlID from the
 * overridden GetV2ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
	[DesignTimeVisible(false)]
	public sealed class PropertyGridCategoryComboBoxItemV1 : StiComboBoxItem
	{
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridCategoryComboBoxItemV1;
        }
        #endregion
    }
}
