using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The busy mark shown while a request runs; its template shows it while IsActive is set.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ProgressControl : Control, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.ProgressControl;
        #endregion

        #region Properties
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressControl), new PropertyMetadata(false));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        #endregion

        public ProgressControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);
        }
    }
}
