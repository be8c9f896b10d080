/*
 * Push button with a CornerRadius dependency property that templates can bind to. It reports its
 * V2 control ID and loads its default-mode theme outside a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonButton : Button, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonButton;
        #endregion

        /// <summary>
        /// No metadata is supplied, so the default is a zero radius on all four corners, and
        /// nothing in this class reacts when the value changes.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RibbonButton));
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)this.GetValue(CornerRadiusProperty);
            }
            set
            {
                this.SetValue(CornerRadiusProperty, value);
            }
        }

        public RibbonButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
