#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PublishThemeRadioButton : StiRadioButton
    {
        #region Methods.override
        /// <summary>
        /// Identifies the theme choice in the publishing wizard; keeping this value unique keeps
        /// its styling separate from other choices.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PublishThemeRadioButton;
        }
        #endregion Methods.override
    }
}
