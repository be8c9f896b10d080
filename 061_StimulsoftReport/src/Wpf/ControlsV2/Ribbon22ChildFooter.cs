/*
 * A ContentControl that loads its Default-mode theme outside a designer and reports the
 * Ribbon22ChildFooter id. It also adds a CornerRadius dependency property, which a plain
 * ContentControl does not have.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Окно нижнего колонтитула.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ChildFooter : ContentControl, IStiWpfV2Control
    {
        #region Constructors

        public Ribbon22ChildFooter()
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
            return StiWpfV2ControlID.Ribbon22ChildFooter;
        }
        #endregion

        #region Properties

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is a CornerRadius with all four radii zero.
        /// The control never reads the value itself; it is left to whatever style or template binds
        /// it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Ribbon22ChildFooter));
        #endregion
    }
}
