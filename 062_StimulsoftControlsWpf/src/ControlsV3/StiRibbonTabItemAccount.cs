/*
 * Account tab item built on the contextual tab item, keeping all of its behavior and changing only
 * the V3 control identifier it reports.
 */
#region Usings
using System.Drawing.Design;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media.Animation;
#endregion Usings

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiRibbonTabItemAccount : StiRibbonTabContextualItem
    {
        #region Properties

        /// <summary>
        /// Without this override the class would report the inherited StiRibbonTabContextualItem
        /// identifier.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonTabItemAccount;
        }

        #endregion
    }
}
