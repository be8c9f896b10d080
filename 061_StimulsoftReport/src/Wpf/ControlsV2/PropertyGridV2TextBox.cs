/*
 * A StiTextBox subclass that reports the PropertyGridV2TextBox id and a fixed Win11 theme mode.
 * Its extra IsChanged flag is a plain field rather than a dependency property, so it cannot be
 * bound and raises no notification; it starts false and this class never updates it.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Текстовое поле.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridV2TextBox : StiTextBox
    {
        #region Override

        /// <inheritdoc/>
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2TextBox;
        }

        /// <inheritdoc/>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }
        #endregion

        /// <summary>
        /// true если текст был изменен.
        /// </summary>
        public bool IsChanged = false;
    }
}
