/*
 * Sealed content control that frames a StiWindowV2. It exposes a CornerRadius that defaults to 0
 * and becomes 9 on Windows 11. Once its template is applied, it connects the template's close
 * button so that a click closes the owner window.
 */
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiWindowBorderV2 : ContentControl, IStiWpfV2Control
    {
        #region Dependency Properties

        /// <summary>
        /// Border's corner radius.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius", typeof(CornerRadius), typeof(StiWindowBorderV2), new PropertyMetadata(new CornerRadius(0)));

        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiWindowBorderV2;
        #endregion

        #region Properties
        /// <summary>
        /// Set from outside. It stays null until then, and while it is null the close button does
        /// nothing.
        /// </summary>
        internal StiWindowV2 OwnerWindow { get; set; }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The handler is attached only if the template contains a PART_ButtonClose of exactly
            // this button type; otherwise clicks are not hooked here.
            var buttonClose = this.GetTemplateChild("PART_ButtonClose") as StiRibbonWindowButtonCloseDarkV2;
            if (buttonClose != null)
                buttonClose.Click += this.ButtonClose_Click;
        }
        #endregion

        #region Events
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from routing further up before the window closes.
            e.Handled = true;
            this.OwnerWindow?.Close();
        }
        #endregion

        #region Constructor
        public StiWindowBorderV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // SetValue stores a local value, which takes precedence over style setters, so on
            // Windows 11 the radius stays 9 unless code sets it again.
            if (StiOSVersion.IsWindows11())
                this.SetValue(CornerRadiusProperty, new CornerRadius(9));
        }
        #endregion
    }
}
