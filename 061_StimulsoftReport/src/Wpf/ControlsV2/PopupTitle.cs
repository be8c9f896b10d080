/*
 * A content control with a Text dependency property that loads its theme in default mode when
 * created outside the designer. GetV2ID is virtual so subclasses can report their own ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class PopupTitle : ContentControl, IStiWpfV2Control
    {
        #region DependencyProperty
        /// <summary>
        /// Registered without metadata, so Text starts null; the getter uses "as string" and
        /// returns null for an unset value.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(PopupTitle));
		#endregion

        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PopupTitle;
        }
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return GetValue(TextProperty) as string;
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        #endregion

        public PopupTitle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
