using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The white drop-down arrow of the dark bars (the status bar's unit and zoom buttons), drawn by its theme style.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DropDownArrowWhite : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DropDownArrowWhite;
        }
        #endregion

        #region Constructor
        public DropDownArrowWhite()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
