/*
 * Wraps a WixSharp GenericSetup session for an MSI file so a custom UI can start the install and
 * track whether it has finished through property-change notifications.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using WixSharp.UI;

namespace Stimulsoft.App.Setup
{
    /// <summary>
    /// Setup session of the product, run with the custom UI.
    /// </summary>
    /// <seealso cref="WixSharp.UI.GenericSetup" />
    internal class ProductSetup : GenericSetup
    {
        #region Properties

        private bool isFinished;
        /// <summary>
        /// Setting it raises change notifications for both IsFinished and IsNotFinished, so
        /// anything bound to either one refreshes.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return this.isFinished;
            }
            set
            {
                this.isFinished = value;
                OnPropertyChanged("IsFinished");
                OnPropertyChanged("IsNotFinished");
            }
        }

        /// <summary>
        /// Derived from ProductVersion with "20" in front, e.g. "24.1" becomes "2024.1"; assigned
        /// values are discarded.
        /// </summary>
        public string StimulsoftAppVersion
        {
            get
            {
                return "20" + ProductVersion;
            }
            set
            {
                // nothing to do
            }
        }
        #endregion Properties

        /// <summary>
        /// Start installation
        /// </summary>
        public void StartInstall()
        {
            this.StartInstall("CUSTOM_UI=true");
        }

        public ProductSetup(string msiFile, bool enableLoging = true)
            : base(msiFile, enableLoging)
        {

        }
    }
}
