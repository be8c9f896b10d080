using System;
using System.IO;

#region Stimulsoft.Base.Excel

namespace Stimulsoft.Base.Excel
{
    #region STGTY

    /// <summary>
    /// PROPERTY: Object type
    /// </summary>
    internal enum STGTY : byte
    {
        /// <summary>
        /// Invalid, or entry will not be used
        /// </summary>
        STGTY_INVALID = 0,

        /// <summary>
        /// Directory: IStorage object
        /// </summary>
        STGTY_STORAGE = 1,

        /// <summary>
        /// Stream: IStream object
        /// </summary>
        STGTY_STREAM = 2,

        /// <summary>
        /// LockBytes
        /// </summary>
        STGTY_LOCKBYTES = 3,

        /// <summary>
        /// Invalid
        /// </summary>
        STGTY_PROPERTY = 4,

        /// <summary>
        /// Root: root entry for the compound file
        /// </summary>
        STGTY_ROOT = 5
    }
    #endregion

    #region FATMARKERS
    /// <summary>
    /// Markers sit at the top of the uint range, above any usable sector index, so a FAT entry is a
    /// sector number unless it equals one of these.
    /// </summary>
    internal enum FATMARKERS : uint
    {
        FAT_EndOfChain = 0xFFFFFFFE,
        FAT_FreeSpace = 0xFFFFFFFF,
        FAT_FatSector = 0xFFFFFFFD,
        FAT_DifSector = 0xFFFFFFFC
    }
    #endregion

    #region DECOLOR
    /// <summary>
    /// Red-black tree colour of a directory entry, stored in one byte.
    /// </summary>
    internal enum DECOLOR : byte
    {
        DE_RED = 0,
        DE_BLACK = 1
    }
    #endregion

    #region ExcelFileType

    /// <summary>
    /// Specifies types of Excel files.
    /// </summary>
    public enum ExcelFileType
    {
        /// <summary>
        /// Newer binary *.xls Excel format. Before Excel 2007.
        /// </summary>
        Binary,

        /// <summary>
        /// A XML-based file format of Office Open XML (OOXML) for Excel spreadsheets. More recent Excel 2007 and 2010 format.
        /// </summary>
        OpenXml
    }
    #endregion
}

#endregion
