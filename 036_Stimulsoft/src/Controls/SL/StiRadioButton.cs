using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>A radio button: a click checks it and clears the others of its parent panel (of its GroupName).</summary>
    public class StiRadioButton : StiToggleButtonBase
    {
        public string GroupName { get; set; }

        protected override void OnToggle()
        {
            if (IsChecked) return;
            IsChecked = true;
            var panel = Parent as Panel;
            if (panel == null) return;
            foreach (UIElement child in panel.Children)
            {
                var radio = child as StiRadioButton;
                if (radio != null && radio != this && radio.GroupName == GroupName) radio.IsChecked = false;
            }
        }
    }
}
