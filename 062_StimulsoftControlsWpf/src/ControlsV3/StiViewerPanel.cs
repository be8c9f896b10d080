/*
 * A content host that loads its theme on construction, reports its V3 identifier and exposes a
 * CornerRadius dependency property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiViewerPanel : ContentControl, IStiWpfV3Control
    {
        public StiViewerPanel()
            : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiViewerPanel;
        }

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)this.GetValue(StiViewerPanel.CornerRadiusProperty);
            }
            set
            {
                this.SetValue(StiViewerPanel.CornerRadiusProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is an all-zero CornerRadius and changing it
        /// triggers no layout or render invalidation by itself. It can still be set through styles
        /// or bindings.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(StiViewerPanel));
    }
}
