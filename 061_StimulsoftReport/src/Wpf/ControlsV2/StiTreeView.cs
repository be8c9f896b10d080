/*
 * A tree view that loads its V2 theme, in the mode given by the overridable ThemeMode, except in a
 * design surface.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A tree view that loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeView : System.Windows.Controls.TreeView, IStiWpfV2Control
    {
        public StiTreeView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTreeView;
        }

        /// <summary>
        /// The constructor reads this before any subclass constructor body runs, so an override
        /// must not depend on fields set there.
        /// </summary>
        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
