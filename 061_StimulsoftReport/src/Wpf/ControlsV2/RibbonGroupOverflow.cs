/*
 * GroupBox that hosts a RibbonGroup's content inside that group's overflow popup. RibbonGroup
 * creates it, copies its Header and RunDialogButtonVisibility into it on each opening, and moves
 * the content in and out. Outside design mode its constructor calls
 * StiWpfV2ThemeHelper.LoadControlTheme with the Default mode.
 */
#region Usings
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    [DesignTimeVisible(false)]
    public class RibbonGroupOverflow : GroupBox, IStiWpfV2Control
    {
        #region DependencyProperties
        /// <summary>
        /// Hidden by default, the same as RibbonGroup's own default; the group overwrites it every
        /// time the popup opens.
        /// </summary>
        public static readonly DependencyProperty RunDialogButtonVisibilityProperty =
            DependencyProperty.Register("RunDialogButtonVisibility", typeof(Visibility), typeof(RibbonGroupOverflow), new FrameworkPropertyMetadata(Visibility.Hidden));
        #endregion

        #region Properties
        /// <summary>
        /// Get or set visible run dialog button
        /// </summary>
        [Category(PropertyCategory.Behavior)]
        [DefaultValue(Visibility.Hidden)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public Visibility RunDialogButtonVisibility
        {
            get { return (Visibility)GetValue(RunDialogButtonVisibilityProperty); }
            set { SetValue(RunDialogButtonVisibilityProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonGroupOverflow;
        }
        #endregion

        #region Constructors
        public RibbonGroupOverflow()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
