#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A checkable tile of the publishing and invoice wizards (the languages of a report); the base radio
    /// button supplies the behaviour and this value picks the look.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PublishRadioButton : StiRadioButton
    {
        #region Methods.override
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PublishRadioButton;
        }
        #endregion Methods.override
    }
}
