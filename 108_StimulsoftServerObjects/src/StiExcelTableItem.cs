/*
 * Describes a data table item backed by an Excel file. It keeps the inherited folder, state and
 * refresh behaviour, adds Excel mapping settings that stay null until assigned, and always reports
 * xlsx as its file extension, whatever the settings hold.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Server.Objects
{
    public class StiExcelTableItem : StiDataTableItem
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.ExcelTableItem;
        #endregion IStiIdent

        #region Properties
        [DefaultValue(default(StiExcelMappingSettings))]
        public StiExcelMappingSettings Settings { get; set; }
        #endregion Properties

        #region Methods
        public override string GetFileExtension()
        {
            return "xlsx";
        }
        #endregion Methods
    }
}
