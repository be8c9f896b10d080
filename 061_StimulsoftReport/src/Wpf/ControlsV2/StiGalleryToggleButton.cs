/*
 * A themed toggle button that carries an Icon of any type and a Text caption as dependency
 * properties for its template, with no default values. The constructor loads the default V2 theme
 * unless it is in design mode. GetV2ID returns its own identifier.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A control that allows a user to switch between three states: checked, unchecked, and indeterminate.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiGalleryToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(StiGalleryToggleButton));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiGalleryToggleButton));
        #endregion

        #region Properties
        public object Icon
        {
            get { return (object) GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string Text
        {
            // The registration declares string, so WPF rejects values of other types when they are
            // set, and this cast sees only a string or null.
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiGalleryToggleButton;
        }
        #endregion

        #region Constructors
        public StiGalleryToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
