/*
 * Control that shows an error message held in the Text dependency property. Outside the designer
 * it loads its look from the V2 theme helper at construction, and it reports its ID through
 * IStiWpfV2Control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ErrorControl : Control, IStiWpfV2Control
    {
        #region Properties
        /// <summary>
        /// Registered without metadata, so Text is null until it is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
          "Text",
          typeof(string),
          typeof(ErrorControl));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        #endregion

        #region Constructors
        public ErrorControl()
        {
            // In the designer no theme is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.ErrorControl;
        #endregion
    }
}
