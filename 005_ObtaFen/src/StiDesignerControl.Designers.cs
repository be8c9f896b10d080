using System;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's component designers: the V2 designers are handed to the engine's lookup
    /// once, each paired with the component type it edits, so that GetComponentDesigner(…, Wpf) asked
    /// with this control makes them (the components' StiWpfDesigner attributes name the V3 designers).
    /// </summary>
    public partial class StiDesignerControl
    {
        static StiDesignerControl()
        {
            StiComponentDesigner.RegisterWpfDesigners(typeof(StiDesignerControl), new Dictionary<Type, Type>
            {
                { typeof(StiText), typeof(StiCloudTextDesigner) },
                { typeof(StiRichText), typeof(StiCloudRichTextDesigner) },
                { typeof(StiImage), typeof(StiCloudImageDesigner) },
                { typeof(Stimulsoft.Report.BarCodes.StiBarCode), typeof(StiCloudBarCodeDesigner) },
                { typeof(Stimulsoft.Report.Chart.StiChart), typeof(StiCloudChartDesigner) },
                { typeof(Stimulsoft.Report.CrossTab.StiCrossTab), typeof(StiCloudCrossTabDesigner) },
                { typeof(Stimulsoft.Report.Maps.StiMap), typeof(StiCloudMapDesigner) },
                { typeof(StiMathFormula), typeof(StiCloudMathFormulaDesigner) },
                { typeof(StiShape), typeof(StiCloudShapeDesigner) },
                { typeof(StiSparkline), typeof(StiCloudSparklineDesigner) },
                { typeof(StiSubReport), typeof(StiCloudSubReportDesigner) },
                { typeof(StiTableOfContents), typeof(StiCloudTableOfContentsDesigner) },
                { typeof(StiClone), typeof(StiCloudCloneDesigner) },
                { typeof(StiPage), typeof(StiCloudPageDesigner) },
                { typeof(StiBand), typeof(StiCloudBandDesigner) },
                { typeof(StiDataBand), typeof(StiCloudDataBandDesigner) },
                { typeof(StiGroupHeaderBand), typeof(StiCloudGroupHeaderBandDesigner) },
                { typeof(StiElectronicSignature), typeof(StiCloudElectronicSignatureDesigner) },
                { typeof(StiPdfDigitalSignature), typeof(StiCloudPdfDigitalSignatureDesigner) },
                { typeof(StiPdfDigitalSignatureElement), typeof(StiCloudPdfDigitalSignatureElementDesigner) },
                { typeof(StiHorizontalLinePrimitive), typeof(StiCloudHorizontalLinePrimitiveDesigner) },
                { typeof(StiVerticalLinePrimitive), typeof(StiCloudVerticalLinePrimitiveDesigner) },
                { typeof(StiRectanglePrimitive), typeof(StiCloudRectanglePrimitiveDesigner) },
                { typeof(StiPointPrimitive), typeof(StiCloudPointPrimitiveDesigner) },
            });
        }
    }
}
