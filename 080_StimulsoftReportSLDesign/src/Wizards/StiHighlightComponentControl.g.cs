#pragma warning disable 1591

using Stimulsoft.Report.SL;

namespace Stimulsoft.Report.SLDesign.Wizards {
    
    
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class StiHighlightComponentControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Button btReplaceContent;
        
        internal System.Windows.Controls.Button btAddContentLeft;
        
        internal System.Windows.Controls.Button btAddContentRight;
        
        internal System.Windows.Controls.Button btAddContentNewLine;
        
        internal System.Windows.Controls.Button btCancel;
        
        private bool _contentLoaded;

        public StiHighlightComponentControl() {
            this.InitializeComponent();
            if (Stimulsoft.Report.SL.StiApplicationHelper.IsInDesignMode) {
                return;
            }
            this.Localize();
        }

        public void Localize() {
            ((System.Windows.Controls.ContentControl)(this.btCancel)).Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Close");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Wizards/StiHighlightComponentControl.x" +
                        "aml", System.UriKind.Relative));
            this.btReplaceContent = ((System.Windows.Controls.Button)(this.FindName("btReplaceContent")));
            this.btAddContentLeft = ((System.Windows.Controls.Button)(this.FindName("btAddContentLeft")));
            this.btAddContentRight = ((System.Windows.Controls.Button)(this.FindName("btAddContentRight")));
            this.btAddContentNewLine = ((System.Windows.Controls.Button)(this.FindName("btAddContentNewLine")));
            this.btCancel = ((System.Windows.Controls.Button)(this.FindName("btCancel")));
        }
    }
}

#pragma warning restore 1591
