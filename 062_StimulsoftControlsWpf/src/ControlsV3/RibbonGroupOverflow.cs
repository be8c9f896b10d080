/*
 * A themed group box for ribbon overflow groups that adds one property, the visibility of a
 * run-dialog button, which the class itself only stores.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Smi = System.Windows.Controls;
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ribbon Item
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class RibbonGroupOverflow : GroupBox, IStiWpfV3Control
    {
        #region Constructor
        public RibbonGroupOverflow() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonGroupOverflow;
        }
        #endregion

        #region Properties
        public Visibility RunDialogButtonVisibility
        {
            get { return (Visibility)this.GetValue(RunDialogButtonVisibilityProperty); }
            set { this.SetValue(RunDialogButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to Collapsed; nothing in this class reads or changes it after registration.
        /// </summary>
        public static readonly DependencyProperty RunDialogButtonVisibilityProperty =
            DependencyProperty.Register("RunDialogButtonVisibility", 
            typeof(Visibility), 
            typeof(RibbonGroupOverflow), 
            new FrameworkPropertyMetadata(Visibility.Collapsed));
        #endregion
    }
}
