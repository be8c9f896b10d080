#pragma warning disable 1591

namespace Stimulsoft.Report.Export.SL.Net {
    
    
    public partial class StiExcelSetupForm : Stimulsoft.Controls.SL.StiWindow {
        
        internal Stimulsoft.Report.SL.Helpers.StiToolTipService tooltipService;

        internal StiPagesRangeControl pagesRange;

        internal Stimulsoft.Controls.SL.Expander expanderExportSettings;

        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelType;

        internal Stimulsoft.Controls.SL.StiComboBox comboBoxType;

        internal System.Windows.Controls.StackPanel panelExcelSettings;

        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelImageResolution;

        internal Stimulsoft.Controls.SL.StiComboBox comboBoxImageResolution;

        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelImageQuality;

        internal Stimulsoft.Controls.SL.StiComboBox comboBoxImageQuality;

        internal Stimulsoft.Controls.SL.StiCheckBoxInfo checkBoxExportDataOnly;

        internal Stimulsoft.Controls.SL.StiCheckBoxInfo checkBoxExportObjectFormatting;

        internal Stimulsoft.Controls.SL.StiCheckBoxInfo checkBoxUseOnePageHeaderAndFooter;

        internal Stimulsoft.Controls.SL.StiCheckBoxInfo checkBoxExportEachPageToSheet;

        internal Stimulsoft.Controls.SL.StiCheckBoxInfo checkBoxExportPageBreaks;

        internal Stimulsoft.Controls.SL.StiButton buttonOk;

        internal Stimulsoft.Controls.SL.StiButton buttonCancel;

        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.Viewer.SL;component/Export/Net/Categories/StiExcelSetupF" +
                        "orm.xaml", System.UriKind.Relative));
            this.pagesRange = ((StiPagesRangeControl)(this.FindName("pagesRange")));
            this.expanderExportSettings = ((Stimulsoft.Controls.SL.Expander)(this.FindName("expanderExportSettings")));
            this.labelType = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelType")));
            this.comboBoxType = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxType")));
            this.panelExcelSettings = ((System.Windows.Controls.StackPanel)(this.FindName("panelExcelSettings")));
            this.labelImageResolution = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelImageResolution")));
            this.comboBoxImageResolution = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxImageResolution")));
            this.labelImageQuality = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelImageQuality")));
            this.comboBoxImageQuality = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxImageQuality")));
            this.checkBoxExportDataOnly = ((Stimulsoft.Controls.SL.StiCheckBoxInfo)(this.FindName("checkBoxExportDataOnly")));
            this.checkBoxExportObjectFormatting = ((Stimulsoft.Controls.SL.StiCheckBoxInfo)(this.FindName("checkBoxExportObjectFormatting")));
            this.checkBoxUseOnePageHeaderAndFooter = ((Stimulsoft.Controls.SL.StiCheckBoxInfo)(this.FindName("checkBoxUseOnePageHeaderAndFooter")));
            this.checkBoxExportEachPageToSheet = ((Stimulsoft.Controls.SL.StiCheckBoxInfo)(this.FindName("checkBoxExportEachPageToSheet")));
            this.checkBoxExportPageBreaks = ((Stimulsoft.Controls.SL.StiCheckBoxInfo)(this.FindName("checkBoxExportPageBreaks")));
            this.buttonOk = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonOk")));
            this.buttonCancel = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonCancel")));
        }
    }
}
