/*
 * Builds the barcode toolbox catalogue as five category entries. Each entry wraps a list of newly
 * created barcode type services together with a caption and an icon name. The captions for the
 * two-dimensional, postal and other groups are looked up through localization on every call, while
 * "EAN\UPC" and "GS1" are fixed text. Since nothing is cached, each call returns fresh service
 * instances that callers may change without affecting one another.
 */
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using ObtaFen.Toolbars;
using Stimulsoft.Report.BarCodes;

namespace ObtaFen.Helpers
{
    internal static class StiBarCodeHelper
    {
        /// <summary>
        /// The array order is two-dimensional, EAN/UPC, GS1, postal, then others. Each barcode list
        /// goes in through the three-argument constructor, so it is stored as the entry's Tag and
        /// ItemType keeps its default value. A caller must therefore cast Tag back to
        /// List&lt;StiBarCodeTypeService&gt; to reach the types.
        /// </summary>
        internal static StiCloudToolboxItemInfo[] GetBarCodesList()
        {
            // The string literal "EAN\\UPC" holds a single backslash at run time, so the caption
            // reads EAN\UPC.
            return new[]
            {
                new StiCloudToolboxItemInfo(
                    new List<StiBarCodeTypeService>
                    {
                        new StiQRCodeBarCodeType(),
                        new StiDataMatrixBarCodeType(),
                        new StiMaxicodeBarCodeType(),
                        new StiPdf417BarCodeType(),
                    },
                    StiLocalization.Get("BarCode", "TwoDimensional"), "StiQRCodeBarCodeType"),

                new StiCloudToolboxItemInfo(
                    new List<StiBarCodeTypeService>
                    {
                        new StiEAN128aBarCodeType(),
                        new StiEAN128bBarCodeType(),
                        new StiEAN128cBarCodeType(),
                        new StiEAN128AutoBarCodeType(),
                        new StiEAN13BarCodeType(),
                        new StiEAN8BarCodeType(),
                        new StiUpcABarCodeType(),
                        new StiUpcEBarCodeType(),
                        new StiUpcSup2BarCodeType(),
                        new StiUpcSup5BarCodeType(),
                        new StiJan13BarCodeType(),
                        new StiJan8BarCodeType(),
                    }, "EAN\\UPC", "StiPharmacodeBarCodeType"),

                new StiCloudToolboxItemInfo(
                    new List<StiBarCodeTypeService>
                    {
                        new StiGS1_128BarCodeType(),
                        new StiSSCC18BarCodeType(),
                        new StiITF14BarCodeType()
                    }, "GS1", "StiPharmacodeBarCodeType"),

                new StiCloudToolboxItemInfo(
                new List<StiBarCodeTypeService>
                    {
                        new StiAustraliaPost4StateBarCodeType(),
                        new StiPostnetBarCodeType(),
                        new StiDutchKIXBarCodeType(),
                        new StiRoyalMail4StateBarCodeType(),
                        new StiFIMBarCodeType()
                    }, StiLocalization.Get("BarCode", "Post"), "StiAustraliaPost4StateBarCodeType"),

                new StiCloudToolboxItemInfo(
                    new List<StiBarCodeTypeService>
                    {
                        new StiPharmacodeBarCodeType(),
                        new StiCode11BarCodeType(),
                        new StiCode128aBarCodeType(),
                        new StiCode128bBarCodeType(),
                        new StiCode128cBarCodeType(),
                        new StiCode128AutoBarCodeType(),
                        new StiCode39BarCodeType(),
                        new StiCode39ExtBarCodeType(),
                        new StiCode93BarCodeType(),
                        new StiCode93ExtBarCodeType(),
                        new StiCodabarBarCodeType(),
                        new StiIsbn10BarCodeType(),
                        new StiIsbn13BarCodeType(),
                        new StiMsiBarCodeType(),
                        new StiPlesseyBarCodeType(),
                        new StiInterleaved2of5BarCodeType(),
                        new StiStandard2of5BarCodeType()
                    }, StiLocalization.Get("FormDesigner", "Others"), "StiGS1_128BarCodeType"),
            };
        }
    }
}
