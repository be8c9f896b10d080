/*
 * A StiRadioButton subclass whose only addition is the PropertyGridV2ToggleButton id from GetV2ID;
 * its selection behaviour, including any grouping, is inherited.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Кнопка-переключатель.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridV2ToggleButton : StiRadioButton
    {
        #region Override

        /// <inheritdoc/>
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ToggleButton;
        }
        #endregion
    }
}
