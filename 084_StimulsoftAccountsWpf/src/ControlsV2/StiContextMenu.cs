/*
 * A ContextMenu subclass that, outside a designer, loads the Default theme for itself through
 * StiAccountV2ThemeHelper and reports StiContextMenu as its ID through IStiAccountV2Control.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a WPF Account ContextMenu control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiContextMenu : ContextMenu, IStiAccountV2Control
    {
        public StiContextMenu()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region IStiControl
        /// <summary>
        /// Virtual, so a subclass can report its own ID in place of StiContextMenu.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiContextMenu;
        }
        #endregion
    }
}
