/*
 * Abstract themed Button base class. Outside the designer, each instance loads the Default account
 * theme when it is constructed, and each subclass supplies its own control ID.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public abstract class CloudRibbonWindowButtonBase : Button,IStiAccountV2Control
    {
        #region IStiAccountV2Control.override

        public abstract StiAccountV2ControlID GetV2ID();

        #endregion

        public CloudRibbonWindowButtonBase()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region Dependency Properties

        /// <summary>
        /// Registered on the base type, so every derived button shares this one CornerRadius
        /// property for its template to bind to. The default is a zero radius.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CloudRibbonWindowButtonBase), new PropertyMetadata(default(CornerRadius)));
        #endregion
    }
}
