using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// The SL context menu: its Content opens in a popup at the mouse when the ParentControl is right-clicked;
    /// ClosePopup closes it (an item's click does so).
    /// </summary>
    public class StiContextMenu : ContentControl
    {
        #region Fields
        private readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.MousePoint };
        #endregion

        #region Properties
        private FrameworkElement parentControl;
        public FrameworkElement ParentControl
        {
            get { return parentControl; }
            set
            {
                if (parentControl != null) parentControl.MouseRightButtonUp -= ParentControlMouseRightButtonUp;
                parentControl = value;
                if (parentControl != null) parentControl.MouseRightButtonUp += ParentControlMouseRightButtonUp;
            }
        }
        #endregion

        #region Methods
        private void ParentControlMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            popup.Child = this;
            popup.PlacementTarget = parentControl;
            popup.IsOpen = true;
        }

        public void ClosePopup()
        {
            popup.IsOpen = false;
        }
        #endregion
    }
}
