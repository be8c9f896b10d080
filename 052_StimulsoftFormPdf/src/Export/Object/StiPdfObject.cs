/*
 * Holds a PDF object's number and the byte count that the shown Save methods record after writing
 * the object.
 */
namespace Stimulsoft.Form.Pdf.Export.Object
{
    internal class StiPdfObject
    {
        #region Properties
        internal int ID { get; set; }

        internal int StartByte { get; set; } = 0;
        #endregion
    }
}
