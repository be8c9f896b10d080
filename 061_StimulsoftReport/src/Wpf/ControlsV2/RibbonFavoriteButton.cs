/*
 * Reuses all of RibbonFavoriteButton2016, including template wiring, events and theme loading, and
 * differs only in the identifier that its GetV2ID override returns.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonFavoriteButton : RibbonFavoriteButton2016
    {
        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonFavoriteButton;
        }
        #endregion
    }
}
