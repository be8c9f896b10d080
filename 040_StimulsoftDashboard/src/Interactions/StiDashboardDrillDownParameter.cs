using System;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// A parameter that a drill-down hands to the page it opens: the variable of the page named Name
    /// takes the value of Expression, evaluated for the clicked value.
    /// </summary>
    public class StiDashboardDrillDownParameter : IStiDashboardDrillDownParameter, IStiJsonReportObject, ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Expression), Expression);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        Name = property.DeserializeString();
                        break;

                    case nameof(Expression):
                        Expression = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public string Name { get; set; }

        [StiSerializable]
        public string Expression { get; set; }
        #endregion

        public StiDashboardDrillDownParameter()
        {
        }

        public StiDashboardDrillDownParameter(string name, string expression)
        {
            this.Name = name;
            this.Expression = expression;
        }
    }
}
