#pragma warning disable 1591

namespace Stimulsoft.Report.Export.SL.Net {
    
    
    public partial class StiDataSetupForm : Stimulsoft.Controls.SL.StiWindow {
        
        internal Stimulsoft.Report.SL.Helpers.StiToolTipService tooltipService;

        internal StiPagesRangeControl pagesRange;

        internal Stimulsoft.Controls.SL.Expander expanderExportSettings;

        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelType;

        internal Stimulsoft.Controls.SL.StiComboBox comboBoxType;

        internal System.Windows.Controls.StackPanel stackPanelExportSettings;

        internal Stimulsoft.Controls.SL.StiButton buttonOk;

        internal Stimulsoft.Controls.SL.StiButton buttonCancel;

        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.Viewer.SL;component/Export/Net/Categories/StiDataSetupF" +
                        "orm.xaml", System.UriKind.Relative));
            this.pagesRange = ((StiPagesRangeControl)(this.FindName("pagesRange")));
            this.expanderExportSettings = ((Stimulsoft.Controls.SL.Expander)(this.FindName("expanderExportSettings")));
            this.labelType = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelType")));
            this.comboBoxType = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxType")));
            this.stackPanelExportSettings = ((System.Windows.Controls.StackPanel)(this.FindName("stackPanelExportSettings")));
            this.buttonOk = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonOk")));
            this.buttonCancel = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonCancel")));
        }
    }
}

#pragma warning restore 1591
