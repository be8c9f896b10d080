/*
 * Extends WixSharp's GenericSetup for the installer window, adding a bindable finished flag, a
 * display version and an install that passes CUSTOM_UI=true.
 */
namespace Stimulsoft.App.Setup
{
    internal class ProductSetup : WixSharp.UI.GenericSetup
    {
        public bool IsFinished
        {
            get => this.isFinished;
            set
            {
                this.isFinished = value;
                this.OnPropertyChanged(nameof(this.IsFinished));
                // Also notifies IsNotFinished so bindings on that name refresh.
                this.OnPropertyChanged("IsNotFinished");
            }
        }

        private bool isFinished;

        public string StimulsoftAppVersion
        {
            get => "20" + this.ProductVersion;
            set { }
        }

        public void StartInstall()
        {
            base.StartInstall("CUSTOM_UI=true");
        }

        public ProductSetup(string msiFile, bool enableLoging = true)
         : base(msiFile, enableLoging)
        {
        }
    }
}
