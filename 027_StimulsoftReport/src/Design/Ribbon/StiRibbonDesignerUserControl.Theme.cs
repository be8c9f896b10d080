using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl
    {
        #region IStiVisualThemeControl
        /// <summary>
        /// Takes the colors of the current theme into the ribbon.
        /// </summary>
        public void RefreshThemeColors()
        {
            this.BackColor = StiUX.Background;
            ribbonControl.BackColor = StiUX.Background;
            ribbonControl.ForeColor = StiUX.Foreground;
            ribbonControl.Invalidate(true);
        }
        #endregion
    }
}
