/*
 * A variant of ErrorMessageControl with an information icon. It overrides the identifier and
 * GetIcon, and its constructor also stores the same image in InfoIconProperty. The base
 * constructor runs before that assignment.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Accounts.Wpf;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ErrorMessageWhiteControl : ErrorMessageControl
    {
        #region Fields

        public static readonly DependencyProperty InfoIconProperty = DependencyProperty.Register("InfoIcon", typeof(BitmapImage), typeof(ErrorMessageWhiteControl));

        #endregion

        #region Methods

        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.ErrorMessageWhiteControl;

        /// <summary>
        /// Returns a new information image on each call.
        /// </summary>
        protected override BitmapImage GetIcon() => StiAccountImages.ToWpfBitmapImage(StiAccountImages.MessageBox.Information());

        #endregion

        public ErrorMessageWhiteControl()
        {
            SetValue(InfoIconProperty, StiAccountImages.ToWpfBitmapImage(StiAccountImages.MessageBox.Information()));
        }
    }
}
