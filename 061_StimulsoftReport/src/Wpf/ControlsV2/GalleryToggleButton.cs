/*
 * A themed toggle button that carries an Icon of any type and a Text caption as dependency
 * properties for its template to show. The constructor loads the default V2 theme unless it is
 * running in design mode. GetV2ID returns this control's own identifier from StiWpfV2ControlID.
 */
#region Using directives

using System.ComponentModel;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf.ControlsV2;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A control that allows a user to switch between three states: checked, unchecked, and indeterminate.
    /// </summary>
    [DesignTimeVisible(false)]
    public class GalleryToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Typed as object, so the icon may be an image source, an element or any other content the
        /// template can present.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(GalleryToggleButton));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(GalleryToggleButton));
        #endregion

        #region Properties
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string Text
        {
            // The as cast returns null for an unset value instead of throwing.
            get { return GetValue(TextProperty) as string; }
            set { SetValue(TextProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.GalleryToggleButton;
        }
        #endregion

        #region Constructors
        public GalleryToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
