/*
 * Toolbar for ribbon use that exposes an IsRight flag as a dependency property and, unless it is
 * in a designer, loads its default-mode theme when constructed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonBar : ToolBar, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonBar;
        #endregion

        /// <summary>
        /// Registered without metadata, so it defaults to false and changing it sets no layout or
        /// render flags. It only has an effect where a style or template reads it.
        /// </summary>
        public static readonly DependencyProperty IsRightProperty = DependencyProperty.Register("IsRight", typeof(bool), typeof(RibbonBar));
        public bool IsRight
        {
            get
            {
                return (bool)this.GetValue(IsRightProperty);
            }
            set
            {
                this.SetValue(IsRightProperty, value);
            }
        }

        public RibbonBar()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
