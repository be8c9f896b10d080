using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The accounts' drop-down button: a toggle button whose theme (Themes/V2/<ID>.xaml) holds the popup ("Popup")
    /// that shows <see cref="DropDownContent"/>. Each kind names its own theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public abstract class DropDownButton : ToggleButton, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public abstract StiAccountV2ControlID GetV2ID();

        public virtual StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion

        #region Properties
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent",
            typeof(object), typeof(DropDownButton), new PropertyMetadata(OnDropDownContentChanged));

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        /// <summary>
        /// Content that implements IDropDownPopup learns the button that opens it.
        /// </summary>
        private static void OnDropDownContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is IDropDownPopup popup)
                popup.DropDownButton = sender;
        }
        #endregion

        #region Methods
        private Popup popup;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            popup = GetTemplateChild("Popup") as Popup;
        }

        public void ClosePopup()
        {
            if (popup != null) popup.IsOpen = false;
            IsChecked = false;
        }
        #endregion

        protected DropDownButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
