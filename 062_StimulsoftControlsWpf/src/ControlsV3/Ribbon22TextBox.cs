/*
 * A themed text box for the ribbon: construction loads its theme and GetV3ID reports its control
 * identifier, while all editing behaviour comes from TextBox.
 */
#region Using
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

// ReSharper disable RedundantNameQualifier
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ribbon Item
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22TextBox : TextBox, IStiWpfV3Control
    {
        #region Constructor
        public Ribbon22TextBox() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22TextBox;
        }
        #endregion
    }
}
