/*
 * Tab item that reports its control identifier and loads the default theme, skipping the theme in
 * the designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDesignerEmptyTabItemV2 : TabItem, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        /// <summary>
        /// Identifier returned through IStiWpfV2Control for this control kind.
        /// </summary>
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDesignerEmptyTabItemV2;
        }
        #endregion

        public StiDesignerEmptyTabItemV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
