/*
 * A ComboBox with a FilterName string property and a custom dropdown position. OnApplyTemplate
 * finds the templated Popup and switches it to custom placement. The placement callback then
 * returns one point, computed from the popup size, the combo box size and StiScale.Factor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Контрол для выбора фильтра.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FilterComboBox : ComboBox, IStiWpfV2Control
    {
        #region Properties

        public string FilterName
        {
            get
            {
                return (string)GetValue(FilterNameProperty);
            }
            set
            {
                SetValue(FilterNameProperty, value);
            }
        }
        public static readonly DependencyProperty FilterNameProperty = DependencyProperty.Register("FilterName", typeof(string), typeof(Ribbon22FilterComboBox));
        #endregion

        #region Method override

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var popup = GetTemplateChild("Popup") as Popup;
            if (popup != null)
            {
                // If the template has no part named Popup, or that part is not a Popup, the
                // default placement is kept.
                popup.Placement = PlacementMode.Custom;
                popup.CustomPopupPlacementCallback = PopupWindow_CustomPopupPlacementCallback;
            }
        }

        private CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            double horizontalOffset = -5d * Stimulsoft.Base.StiScale.Factor;
            // This right-aligns the popup with the combo box, shifted left by the scaled 5 units.
            // With Factor 1, popup width 200 and combo width 120, x is -5 - 80 = -85, so the
            // popup's right edge lands at 115, five units left of the combo's right edge at 120.
            // The y value is the combo height minus the scaled 5, so the popup overlaps the
            // combo's bottom slightly.
            horizontalOffset = horizontalOffset - (popupSize.Width - targetSize.Width);
            return new CustomPopupPlacement[]
            {
                new CustomPopupPlacement(new Point(horizontalOffset, targetSize.Height - 5d * Stimulsoft.Base.StiScale.Factor), PopupPrimaryAxis.Horizontal)
            };
        }
        #endregion

        #region Constructors

        public Ribbon22FilterComboBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22FilterComboBox;
        }
        #endregion
    }
}
