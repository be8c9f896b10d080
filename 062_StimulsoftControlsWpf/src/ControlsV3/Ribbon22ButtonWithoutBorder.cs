using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A themed button. The constructor loads its style, and GetV3ID identifies the control kind.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ButtonWithoutBorder : Button, IStiWpfV3Control
    {
        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ButtonWithoutBorder;
        }
        #endregion

        #region Constructors
        public Ribbon22ButtonWithoutBorder()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
