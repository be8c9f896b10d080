/*
 * A plain Control that only loads its theme and reports the Ribbon22Separator control ID;
 * everything it shows comes from its template and style.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22Separator : Control, IStiWpfV3Control
    {
        #region Constructors
        public Ribbon22Separator()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22Separator;
        }
        #endregion
    }
}
