/*
 * A themed ComboBox and its item type. Both load their theme on construction unless running in the
 * designer, and each reports a fixed control ID. The box generates StiComboBoxItem containers so
 * that its dropdown entries get the same theming.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    #region StiComboBox

    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiComboBox : System.Windows.Controls.ComboBox, IStiAccountV2Control
    {
        #region Methods

        public StiComboBox()
        {
            // In the designer, theme loading and the Windows 11 border adjustment are both
            // skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);

            if (Base.Helpers.StiOSVersion.IsWindows11())
            {
                // On Windows 11 the border thickness is taken from the scaled StiScale value.
                this.BorderThickness = new System.Windows.Thickness(Base.StiScale.ScaleThickness);
            }
        }

        /// <summary>
        /// Declared virtual, so a subclass can report a different ID.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiComboBox;
        }

        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            // Called for each item that is not already its own container, wrapping plain data
            // items in themed entries.
            return new StiComboBoxItem();
        }

        #endregion
    }

    #endregion

    #region StiComboBoxItem

    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiComboBoxItem : System.Windows.Controls.ComboBoxItem, IStiAccountV2Control
    {
        #region Methods

        public StiComboBoxItem()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiComboBoxItem;
        }

        #endregion
    }

    #endregion
}
