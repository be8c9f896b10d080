using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public class StiToolBar : ToolBar
    {
        /// <summary>
        /// Raised when the toolbar's template has been applied and its parts (horizontalRoot,
        /// horizontalStackPanel) can be reached.
        /// </summary>
        public event EventHandler ToolbarApplyTemplate;

        /// <summary>The template's root border.</summary>
        public Border horizontalRoot;

        /// <summary>The template's panel beside the buttons.</summary>
        public FrameworkElement horizontalStackPanel;

        /// <summary>The horizontal margin of the toolbar's buttons.</summary>
        public double marginHorizontalValue;

        /// <summary>Hides the toolbar's overflow button.</summary>
        public bool HideAdditionalButton { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            horizontalRoot = GetTemplateChild("horizontalRoot") as Border;
            horizontalStackPanel = GetTemplateChild("horizontalStackPanel") as FrameworkElement;

            if (HideAdditionalButton && GetTemplateChild("OverflowGrid") is UIElement overflow)
                overflow.Visibility = Visibility.Collapsed;

            foreach (var item in Items)
                if (item is StiToolBarButton button)
                    button.Margin = new Thickness(marginHorizontalValue, 0, marginHorizontalValue, 0);

            // The handlers style these parts: a template that lacks them raises nothing.
            if (horizontalRoot != null && horizontalStackPanel != null)
                ToolbarApplyTemplate?.Invoke(this, EventArgs.Empty);
        }
    }
}
