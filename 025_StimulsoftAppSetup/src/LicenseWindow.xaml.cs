/*
 * Shows the developer license, stored as an RTF resource, in a rich text box, and closes on Escape
 * or the OK button. InitializeComponent must run first, because textLicense exists only after it.
 */
using Stimulsoft.App.Setup.Controls;
using System.IO;
using System.Text;

namespace Stimulsoft.App.Setup
{
    #region LicenseWindow
    public partial class LicenseWindow : StiWindow
    {
        #region Methods
        public LicenseWindow()
        {
            InitializeComponent();

            var licenseText = Properties.Resources.DeveloperLicense;
            // The resource string is turned back into bytes with Encoding.Default so that the RTF
            // loader can read it as a stream. The stream replaces the current selection of the
            // empty box.
            var memsRichText = new System.IO.MemoryStream(Encoding.Default.GetBytes(licenseText));
            textLicense.Selection.Load(memsRichText, System.Windows.DataFormats.Rtf);
        }
        #endregion

        #region Events
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // Marking the key as handled stops other handlers from also acting on this Escape
                // press.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        private void This_OkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
    }
    #endregion
}
