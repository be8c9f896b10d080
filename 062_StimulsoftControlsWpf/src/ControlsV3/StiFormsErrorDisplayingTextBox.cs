/*
 * StiTextBox that adds an ErrorDisplayState dependency property and reports its own V3 control ID.
 * The class only stores the state. Anything bound or styled against the property decides how it is
 * shown.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiFormsErrorDisplayingTextBox : StiTextBox, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiFormsErrorDisplayingTextBox;
        }
        #endregion

        #region Properties
        public StiErrorState ErrorDisplayState
        {
            get
            {
                return (StiErrorState)GetValue(ErrorDisplayStateProperty);
            }
            set
            {
                SetValue(ErrorDisplayStateProperty, value);
            }
        }
        /// <summary>
        /// The metadata default makes every new box report StiErrorState.Unknown until a value is
        /// set.
        /// </summary>
        public static readonly DependencyProperty ErrorDisplayStateProperty =
            DependencyProperty.Register(
                "ErrorDisplayState",
                typeof(StiErrorState),
                typeof(StiFormsErrorDisplayingTextBox),
                new PropertyMetadata(StiErrorState.Unknown));
        #endregion
    }
}
