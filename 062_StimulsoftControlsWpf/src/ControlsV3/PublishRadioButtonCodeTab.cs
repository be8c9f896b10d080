#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PublishRadioButtonCodeTab : ElledorRadioButton
    {
        #region Methods.override
        /// <summary>
        /// Identifies the code-tab choice in the publishing wizard, so the factory styles it apart
        /// from other radio buttons.
        /// </summary>
        public override ElledorWpfV3ControlID GetV3ID()
        {
            return ElledorWpfV3ControlID.PublishRadioButtonCodeTab;
        }
        #endregion Methods.override
    }
}
