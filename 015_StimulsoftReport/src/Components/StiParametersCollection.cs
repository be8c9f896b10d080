using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The parameters of a sub-report.
    /// </summary>
    public class StiParametersCollection : CollectionBase, IEnumerable<StiParameter>, ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with copies of the parameters.
        /// </summary>
        public object Clone()
        {
            var parameters = new StiParametersCollection();
            foreach (StiParameter parameter in List)
                parameters.Add((StiParameter)parameter.Clone());
            return parameters;
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Writes the parameters under the keys "0", "1"…; an empty collection gives null.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiJsonReportObjectHelper.Serialize.JObjectCollection(this, mode);
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            Clear();
            foreach (var parameter in StiReport.CreateJsonItems<StiParameter>(jObject))
                Add(parameter);
        }
        #endregion

        #region IEnumerable<StiParameter>
        public new IEnumerator<StiParameter> GetEnumerator()
        {
            foreach (StiParameter parameter in InnerList)
                yield return parameter;
        }
        #endregion

        #region Collection
        public void Add(StiParameter parameter)
        {
            List.Add(parameter);
        }

        public void Insert(int index, StiParameter parameter)
        {
            List.Insert(index, parameter);
        }

        public void Remove(StiParameter parameter)
        {
            List.Remove(parameter);
        }

        public StiParameter this[int index]
        {
            get
            {
                return (StiParameter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// The parameter with the given name, or null.
        /// </summary>
        public StiParameter this[string name]
        {
            get
            {
                foreach (StiParameter parameter in List)
                {
                    if (parameter.Name == name)
                        return parameter;
                }
                return null;
            }
        }
        #endregion
    }
}
