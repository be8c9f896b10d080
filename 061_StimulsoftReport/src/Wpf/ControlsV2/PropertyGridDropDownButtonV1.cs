/*
 * A ComboBox-based drop-down button for the property grid with bindable Header and DropDownContent
 * properties. When DropDownContent is set to an IDropDownPopup, the change callback gives that
 * content a reference back to this button. After the template is applied, the part named "Popup"
 * is cached, and GetPopup returns it to callers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PropertyGridDropDownButtonV1 : ComboBox, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Stays null until OnApplyTemplate runs, and stays null if the template has no Popup part
        /// with that name.
        /// </summary>
        private Popup popup;
        #endregion

        #region Constructor
        public PropertyGridDropDownButtonV1()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridDropDownButtonV1;
        }
        #endregion

        #region Properties
        [Localizability(LocalizationCategory.NeverLocalize)]
        [Bindable(true), Category("Content")]
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header),
            typeof(object),
            typeof(PropertyGridDropDownButtonV1));
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        [Localizability(LocalizationCategory.NeverLocalize)]
        [Bindable(true), Category("Content")]
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent),
            typeof(object),
            typeof(PropertyGridDropDownButtonV1),
            new PropertyMetadata(OnDropDownContentProperty));
        /// <summary>
        /// Runs on every change of DropDownContent. Only content that implements IDropDownPopup is
        /// given the back-reference; other content is stored without any link.
        /// </summary>
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((e.NewValue is IDropDownPopup dropDown))
                dropDown.DropDownButton = sender as PropertyGridDropDownButtonV1;
        }
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast yields null when the part is missing or is not a Popup.
            popup = GetTemplateChild("Popup") as Popup;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null if it is called before the template has been applied.
        /// </summary>
        public Popup GetPopup()
        {
            return popup;
        }
        #endregion
    }
}
