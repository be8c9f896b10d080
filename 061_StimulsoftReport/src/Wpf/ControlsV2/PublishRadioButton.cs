/*
 * A radio button adds a bindable Text dependency property, reports its own control ID and loads
 * its theme when constructed.
 */
#pragma warning disable CS1591
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PublishRadioButton : System.Windows.Controls.RadioButton, IStiWpfV2Control
    {
        #region Properties
        /// <summary>
        /// Text is registered without default metadata, so the property reads null until a value is
        /// set or bound.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextProperty = System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(PublishRadioButton));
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

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PublishRadioButton;
        }
        #endregion

        public PublishRadioButton()
        {
            // Returning early in design mode skips theme loading, so the designer shows default
            // radio button styling.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
		}
    }
}
#pragma warning restore CS1591
