using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A tab control with its tabs down the left side; ContentBorderThickness is the border around its content.
    /// </summary>
    public class VerticalTabControl : TabControl
    {
        private Thickness? contentBorderThickness;

        public Thickness ContentBorderThickness
        {
            get { return contentBorderThickness ?? new Thickness(1); }
            set
            {
                contentBorderThickness = value;
                ApplyContentBorderThickness();
            }
        }

        private void ApplyContentBorderThickness()
        {
            if (contentBorderThickness != null && GetTemplateChild("ContentPanel") is Border border)
                border.BorderThickness = contentBorderThickness.Value;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ApplyContentBorderThickness();
        }

        public VerticalTabControl()
        {
            TabStripPlacement = Dock.Left;
        }
    }
}
