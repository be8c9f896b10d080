namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        /// <summary>
        /// The topics of the export setup forms of the viewer, named as the topic of the PowerPoint
        /// export is.
        /// </summary>
        public static partial class Viewer
        {
            public static string ExportsDataSylk => "user-manual/viewer_exports_data_sylk.htm";

            public static string ExportsDataXml => "user-manual/viewer_exports_data_xml.htm";

            public static string ExportsImagesBmp => "user-manual/viewer_exports_images_bmp.htm";

            public static string ExportsImagesCompressedSvg => "user-manual/viewer_exports_images_compressed_svg.htm";

            public static string ExportsImagesEmf => "user-manual/viewer_exports_images_emf.htm";

            public static string ExportsImagesGif => "user-manual/viewer_exports_images_gif.htm";

            public static string ExportsImagesJpeg => "user-manual/viewer_exports_images_jpeg.htm";

            public static string ExportsImagesPcx => "user-manual/viewer_exports_images_pcx.htm";

            public static string ExportsImagesPng => "user-manual/viewer_exports_images_png.htm";

            public static string ExportsImagesSvg => "user-manual/viewer_exports_images_svg.htm";

            public static string ExportsImagesTiff => "user-manual/viewer_exports_images_tiff.htm";

            public static string ExportsOds => "user-manual/viewer_exports_ods.htm";

            public static string ExportsOdt => "user-manual/viewer_exports_odt.htm";

            public static string ExportsPdf => "user-manual/viewer_exports_pdf.htm";

            public static string ExportsRtf => "user-manual/viewer_exports_rtf.htm";

            public static string ExportsSpreadSheetsExcel => "user-manual/viewer_exports_spreadsheets_excel.htm";

            public static string ExportsSpreadSheetsExcel20072010 => "user-manual/viewer_exports_spreadsheets_excel_2007_2010.htm";

            public static string ExportsSpreadSheetsExcelXml => "user-manual/viewer_exports_spreadsheets_excel_xml.htm";

            public static string ExportsText => "user-manual/viewer_exports_text.htm";

            public static string ExportsWord => "user-manual/viewer_exports_word.htm";

            public static string ExportsXps => "user-manual/viewer_exports_xps.htm";
        }
    }
}
