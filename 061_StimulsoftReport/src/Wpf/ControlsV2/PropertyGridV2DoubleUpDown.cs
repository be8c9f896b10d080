/*
 * A numeric up-down control for the property grid that reports its own control identifier.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2DoubleUpDown : DoubleUpDown
    {
        #region Methods.override
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2DoubleUpDown;
        }
        #endregion
    }
}
