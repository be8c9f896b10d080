#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PublishRadioButtonLanguage : StiRadioButton
    {
        #region Methods.override
        /// <summary>
        /// Identifies the language choice in the publishing wizard; the factory matches on this
        /// value, not on the class type.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PublishRadioButtonLanguage;
        }
        #endregion Methods.override
    }
}
