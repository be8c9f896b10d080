/*
 * A sealed TextBlock, hidden from the designer toolbox, that reports its control ID through
 * GetV3ID and passes each new instance to the shared theme loader.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ColumnHeader : TextBlock, IStiWpfV3Control
    {
        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ColumnHeader;
        }
        #endregion

        #region Constructors
        public Ribbon22ColumnHeader()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
