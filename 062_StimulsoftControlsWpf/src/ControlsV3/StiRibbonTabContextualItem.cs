/*
 * Ribbon tab item subclass that adds no behavior of its own and differs from StiRibbonTabItem only
 * in the control identifier it reports.
 */
#region Usings
using System.Drawing.Design;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
#endregion Usings

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// DesignTimeVisible(false) keeps this class out of designer toolboxes.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiRibbonTabContextualItem : StiRibbonTabItem
    {
        #region Properties

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonTabContextualItem;
        }

        #endregion
    }
}
