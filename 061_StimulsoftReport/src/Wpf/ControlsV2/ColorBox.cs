/*
 * Sealed ribbon color button that only identifies itself as ColorBox through the overridden
 * GetV2ID.
 */
using System.ComponentModel;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class ColorBox : RibbonColorButtonV2
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.ColorBox;
        #endregion
    }
}
