/*
 * A themed toggle button that carries an Icon of any type, a Text caption and a ShowCheck flag as
 * dependency properties for its template. ShowCheck defaults to true, while Icon and Text have no
 * defaults. The constructor loads the default V2 theme unless it is in design mode, and GetV2ID
 * returns its own identifier.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiThumbnailButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(StiThumbnailButton));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiThumbnailButton));

        /// <summary>
        /// The default of true lives in the metadata, so clearing a local value returns ShowCheck
        /// to true, not false.
        /// </summary>
        public static readonly DependencyProperty ShowCheckProperty =
            DependencyProperty.Register("ShowCheck", typeof(bool), typeof(StiThumbnailButton), new PropertyMetadata(true));
        #endregion

        #region Properties
        public object Icon
        {
            get { return (object) GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool ShowCheck
        {
            get { return (bool) GetValue(ShowCheckProperty); }
            set { SetValue(ShowCheckProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiThumbnailButton;
        }
        #endregion

        #region Constructors
        public StiThumbnailButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
