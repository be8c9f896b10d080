/*
 * Rich text box that loads the default theme outside the designer and, on Windows 11, sets its
 * border width from StiScale.ScaleThickness.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiRichTextBox : RichTextBox, IStiWpfV2Control
    {
        public StiRichTextBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
            }
        }

        #region IStiWpfV2Control
        /// <summary>
        /// Virtual so a subclass can report a different control identifier.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRichTextBox;
        }
        #endregion
    }
}
