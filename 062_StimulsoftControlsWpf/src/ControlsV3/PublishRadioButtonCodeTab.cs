#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PublishRadioButtonCodeTab : StiRadioButton
    {
        #region Methods.override
        /// <summary>
        /// Identifies the code-tab choice in the publishing wizard, so the factory styles it apart
        /// from other radio buttons.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PublishRadioButtonCodeTab;
        }
        #endregion Methods.override
    }
}
