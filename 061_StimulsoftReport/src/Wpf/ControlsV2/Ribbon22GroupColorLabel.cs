/*
 * A TextBlock whose only additions are Default-mode theming, done outside a designer through
 * StiWpfV2ThemeHelper, and a GetV2ID that returns Ribbon22GroupColorLabel.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Заголовок цветовой группы.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22GroupColorLabel : TextBlock, IStiWpfV2Control
    {
        public Ribbon22GroupColorLabel()
        {
            // Design-time instances return before loading a theme.
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22GroupColorLabel;
        }
        #endregion
    }
}
