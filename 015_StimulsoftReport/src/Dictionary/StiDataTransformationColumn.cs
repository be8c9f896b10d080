using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A column of a data transformation: its expression over the columns of the dictionary's sources
    /// ("Source.Column", or a total such as "Sum(Source.Column)") gives its values. As a meter it takes part in
    /// the data engine's grouping: a column with a total is a measure, any other a dimension.
    /// </summary>
    [TypeConverter(typeof(StiDataTransformationColumnConverter))]
    public class StiDataTransformationColumn : StiDataColumn, IStiMeter
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Expression), Expression);
            jObject.AddPropertyEnum(nameof(Mode), Mode, StiDataTransformationMode.None);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var expression = jObject.Property(nameof(Expression));
            if (expression != null)
                this.Expression = expression.DeserializeString();

            var mode = jObject.Property(nameof(Mode));
            if (mode != null)
                this.Mode = (StiDataTransformationMode)Enum.Parse(typeof(StiDataTransformationMode), mode.Value.ToObject<string>());
        }
        #endregion

        #region IStiMeter
        public int GetUniqueCode()
        {
            unchecked
            {
                return ((Key ?? string.Empty).GetHashCode() * 397) ^ (Expression ?? string.Empty).GetHashCode();
            }
        }

        string IStiMeter.Label
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The column of the dictionary that the expression names ("Orders.Amount" of "Sum(Orders.Amount)"),
        /// or null.
        /// </summary>
        public StiDataColumn GetDictionaryColumn()
        {
            return Dashboard.StiDataExpressionHelper.GetDataColumnFromExpression(DataSource as StiDataTransformation, Expression) as StiDataColumn;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the expression of the column's values.
        /// </summary>
        [StiSerializable]
        public string Expression { get; set; }

        /// <summary>
        /// Gets or sets whether the column groups the rows, totals them or neither.
        /// </summary>
        [StiSerializable]
        public StiDataTransformationMode Mode { get; set; }
        #endregion
    }
}
