#region Using directives
using System.Collections.Generic;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Services
        {
            /// <summary>
            /// Gets the components that the designer offers: its toolbox lists those enabled, and its settings keep
            /// whether each stands on the toolbox.
            /// </summary>
            public static List<StiComponent> Components { get; } = new List<StiComponent>
            {
                new StiReportTitleBand(), new StiReportSummaryBand(), new StiPageHeaderBand(), new StiPageFooterBand(),
                new StiGroupHeaderBand(), new StiGroupFooterBand(), new StiHeaderBand(), new StiFooterBand(),
                new StiColumnHeaderBand(), new StiColumnFooterBand(), new StiDataBand(), new StiHierarchicalBand(),
                new StiChildBand(), new StiEmptyBand(), new StiOverlayBand(), new StiTable(),
                new StiTableOfContents(),

                new StiCrossGroupHeaderBand(), new StiCrossGroupFooterBand(), new StiCrossHeaderBand(),
                new StiCrossFooterBand(), new StiCrossDataBand(),

                new StiText(), new StiTextInCells(), new StiRichText(), new StiImage(), new StiBarCode(), new StiShape(),
                new StiHorizontalLinePrimitive(), new StiVerticalLinePrimitive(), new StiRectanglePrimitive(),
                new StiRoundedRectanglePrimitive(), new StiPanel(), new StiClone(), new StiCheckBox(), new StiSubReport(),
                new StiZipCode(), new StiChart(), new StiGauge(), new StiMap(), new StiSparkline(), new StiMathFormula(),
                new StiElectronicSignature(), new StiPdfDigitalSignature(), new StiPdfDigitalSignatureElement(), new StiMarkdown(), new StiCrossTab(), new StiWinControl(),
                new StiInfographicsTable(),

                new StiButtonControl(), new StiCheckBoxControl(), new StiCheckedListBoxControl(), new StiComboBoxControl(), new StiDateTimePickerControl(),
                new StiLabelControl(), new StiListBoxControl(), new StiNumericUpDownControl(), new StiPictureBoxControl(), new StiTextBoxControl(),

                new StiPage()
            };
        }
    }
}
