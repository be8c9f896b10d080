/*
 * A themed Button that on Windows 11 sets its border to StiScale.ScaleThickness and its
 * CornerRadius dependency property to 2, for a template to bind; on other systems CornerRadius
 * keeps its default of 0. Design mode skips both the theme and this setup. GetV2ID is virtual so
 * derived buttons such as StiSchedulerLogButton report their own identifier.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiButton : Button, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiButton), new PropertyMetadata(new CornerRadius(0)));
        #endregion

        #region Properties
        /// <summary>
        /// A plain auto-property defaulting to true, not a dependency property, so it cannot be
        /// bound or styled.
        /// </summary>
        public bool ApplyStyleInToolbar { get; set; } = true;
        #endregion

        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiButton;
        }
        #endregion

        #region Constructors
        public StiButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            if (StiOSVersion.IsWindows11())
            {
                BorderThickness = new Thickness(StiScale.ScaleThickness);
                SetValue(CornerRadiusProperty, new CornerRadius(2));
            }
        }
        #endregion
    }
}
