using Newtonsoft.Json;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации об xls/xlsx таблице.
    /// </summary>
    public class StiExcelTableItem : StiDataTableItem
    {
        #region StiItem
        /// <summary>
        /// Spreadsheet tables have their own ident though they derive from the table item.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.ExcelTable;
        #endregion

        #region Properties
        /// <summary>
        /// Получает или задает настройки файла таблицы.
        /// </summary>
        public StiExcelMappingSettings Settings { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Always reports xlsx, whether the source file was xls or xlsx.
        /// </summary>
        public override string GetFileExtension()
        {
            return "xlsx";
        }
        #endregion
    }
}
