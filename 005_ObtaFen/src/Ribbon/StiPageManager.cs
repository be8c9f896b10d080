using System.Drawing.Printing;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Names of the printer's paper kinds for the ribbon's page size menu.
    /// </summary>
    public static class StiPageManager
    {
        /// <summary>
        /// The name of the paper kind with the given raw kind; a kind that the printing
        /// namespace does not know is named by its number.
        /// </summary>
        public static string GetPageSizeName(int rawKind)
        {
            return ((PaperKind)rawKind).ToString();
        }
    }
}
