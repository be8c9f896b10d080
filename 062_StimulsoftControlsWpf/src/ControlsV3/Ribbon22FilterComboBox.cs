/*
 * A sealed combo box that adds a FilterName property. Once its template is applied, it replaces
 * the drop-down popup's placement with a custom callback. The callback right-aligns the popup with
 * the combo box and pulls it slightly up and to the left, scaled by the UI scale factor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FilterComboBox : ComboBox, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// No metadata is given, so FilterName defaults to null.
        /// </summary>
        public static readonly DependencyProperty FilterNameProperty =
            DependencyProperty.Register("FilterName", typeof(string), typeof(Ribbon22FilterComboBox));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22FilterComboBox;
        }
        #endregion

        #region Properties
        public string FilterName
        {
            get
            {
                return (string)this.GetValue(FilterNameProperty);
            }
            set
            {
                this.SetValue(FilterNameProperty, value);
            }
        }
        #endregion

        #region Constructors
        public Ribbon22FilterComboBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template part must be named "Popup" and must be a Popup; otherwise the default
            // placement is kept without error.
            var popup = this.GetTemplateChild("Popup") as Popup;
            if (popup != null)
            {
                // PlacementMode.Custom makes WPF call the callback each time it positions the
                // popup, so the offsets track the current popup and target sizes.
                popup.Placement = PlacementMode.Custom;
                popup.CustomPopupPlacementCallback = this.PopupWindow_CustomPopupPlacementCallback;
            }
        }

        /// <summary>
        /// Returns a single placement, so WPF has no alternative position to try. Example with a
        /// Factor of 1, a popup 200 wide and a target 150 wide and 30 high: x = -5 - 50 = -55, y =
        /// 30 - 5 = 25. The popup's right edge then sits 5 to the left of the target's right edge,
        /// and the popup overlaps the target's bottom by 5. The Horizontal primary axis tells WPF
        /// to flip horizontally if the popup would go off screen.
        /// </summary>
        private CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            double xCoordinate = -5 * Stimulsoft.Base.StiScaleUI.Factor;
            xCoordinate -= (popupSize.Width - targetSize.Width);
            return new CustomPopupPlacement[]
            {
                new CustomPopupPlacement(new Point(xCoordinate, targetSize.Height - 5 * Stimulsoft.Base.StiScaleUI.Factor), PopupPrimaryAxis.Horizontal)
            };
        }
        #endregion
    }
}
