using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads a JSON file into tables (one for each array, relations between nested arrays).
    /// </summary>
    public class StiJsonConnector : StiFileDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.JsonDataSource;

        public override string Name => "JSON";

        public override StiFileType FileType => StiFileType.Json;
        #endregion

        #region Methods
        public override DataSet GetDataSet(StiFileDataOptions options)
        {
            return StiJsonToDataSetConverterV3.GetDataSet(options.Content);
        }
        #endregion
    }
}
