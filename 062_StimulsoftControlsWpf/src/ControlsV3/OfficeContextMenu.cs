/*
 * A StiContextMenu that overrides the V3 ID and adds three dependency properties a template can
 * bind to: a Visibility for a bottom part, arbitrary content for a top part, and a Visibility for
 * the icon background. It has no constructor of its own, so construction runs the StiContextMenu
 * constructor, which passes the instance to the theme helper.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class OfficeContextMenu : StiContextMenu
    {
        #region IStiWpfV3Control

        /// <summary>
        /// Overrides the virtual base ID, so callers holding the menu as a StiContextMenu still get
        /// this menu's own ID.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.OfficeContextMenu;
        }

        #endregion

        #region Properties

        #region ShowBottom

        /// <summary>
        /// Typed as Visibility, so a template can bind it to a Visibility property without a
        /// converter; it defaults to Visible, so the bottom part shows until a caller sets
        /// Collapsed or Hidden.
        /// </summary>
        public static readonly DependencyProperty ShowBottomProperty =
           DependencyProperty.Register("ShowBottom", typeof(Visibility), typeof(OfficeContextMenu), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowBottom
        {
            get
            {
                return (Visibility)GetValue(ShowBottomProperty);
            }
            set
            {
                SetValue(ShowBottomProperty, value);
            }
        }

        #endregion

        #region TopContent

        /// <summary>
        /// Registered without metadata, so it is null until set; any object, element or string may
        /// be assigned.
        /// </summary>
        public static readonly DependencyProperty TopContentProperty =
           DependencyProperty.Register("TopContent", typeof(object), typeof(OfficeContextMenu));

        public object TopContent
        {
            get
            {
                return (object)GetValue(TopContentProperty);
            }
            set
            {
                SetValue(TopContentProperty, value);
            }
        }

        #endregion

        #region IconBackgroundVisibility

        /// <summary>
        /// Defaults to Visible, the same as ShowBottom.
        /// </summary>
        public static readonly DependencyProperty IconBackgroundVisibilityProperty =
           DependencyProperty.Register("IconBackgroundVisibility", typeof(Visibility), typeof(OfficeContextMenu), new PropertyMetadata(Visibility.Visible));

        public Visibility IconBackgroundVisibility
        {
            get
            {
                return (Visibility)GetValue(IconBackgroundVisibilityProperty);
            }
            set
            {
                SetValue(IconBackgroundVisibilityProperty, value);
            }
        }

        #endregion

        #endregion
    }
}
