/*
 * A TimePicker subclass whose only change is to report the PropertyGridV2TimePicker id from
 * GetV2ID; all picking behaviour comes from the base class.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Компонент для выбора времени.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridV2TimePicker : TimePicker
    {
        #region Override

        /// <inheritdoc/>
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2TimePicker;
        }
        #endregion
    }
}
