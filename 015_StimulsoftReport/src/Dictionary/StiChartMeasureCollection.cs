/*
 * Keeps an ordered list of StiChartMeasure objects tied to one StiInfographicsChart, using
 * CollectionBase for storage and validation. Saving writes each measure under its position as the
 * key, and loading appends a fresh measure for each JSON property. Clone gives a new list holding
 * the same measure instances.
 */
using System;
using System.Drawing.Design;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Components;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Dictionary
{
	#region StiChartMeasureCollection
	/// <summary>
	/// Describes the collection for Chart measures.
	/// </summary>
	[Serializable]	
	public class StiChartMeasureCollection : CollectionBase, ICloneable, IStiJsonReportObject
	{
        /// <summary>
        /// Only stored and passed to the copy made by Clone, so both collections point at the same
        /// chart.
        /// </summary>
        private StiInfographicsChart chart;

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Returns null for an empty collection, so callers must cope with a missing object.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();
            var index = 0;

            foreach (StiChartMeasure measure in this)
            {
                jObject.AddPropertyJObject(index.ToString(), measure.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Keys are not read and nothing is cleared first; each value is cast to JObject, so
            // any other token type throws InvalidCastException.
            foreach (var property in jObject.Properties())
            {
                var measure = new StiChartMeasure();
                measure.LoadFromJsonObject((JObject)property.Value);
                this.List.Add(measure);
            }
        }

        #endregion

        #region Methods
        public List<StiChartMeasure> ToList()
        {
            return this.Cast<StiChartMeasure>().ToList();
        }

        /// <summary>
        /// List applies CollectionBase validation, which throws ArgumentNullException for a null
        /// measure.
        /// </summary>
        public void Add(StiChartMeasure measure) 
		{
			this.List.Add(measure); 
		}

		public void AddRange(StiChartMeasure[] measures)
		{
			foreach (StiChartMeasure measure in measures)Add(measure);
		}

		public bool Contains(StiChartMeasure measure) 
		{
			return this.List.Contains(measure); 
		}

		public int IndexOf(StiChartMeasure measure) 
		{
			return this.List.IndexOf(measure);
		}

		/// <summary>
		/// Index may run from 0 to Count; Count appends at the end, and anything outside throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void Insert(int index, StiChartMeasure measure)
		{
			this.List.Insert(index, measure);
		}

		public void Remove(StiChartMeasure measure)
		{
			this.List.Remove(measure); 
		}

        /// <summary>
        /// An index outside 0 to Count minus 1 throws ArgumentOutOfRangeException.
        /// </summary>
        public StiChartMeasure this[int index]
		{
			get{return (StiChartMeasure)this.List[index];}
			set{this.List[index] = value;}
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Builds a new array each time; changing the array does not change the collection, but the
		/// measures in it are the stored ones.
		/// </summary>
		public StiChartMeasure[] Items
		{
			get
			{
				return (StiChartMeasure[])this.InnerList.ToArray(typeof(StiChartMeasure));
			}
		}
		#endregion

        #region ICloneable
        public object Clone()
        {
            // Copy with its own inner list; the measures themselves are shared.
            var collection = new StiChartMeasureCollection(this.chart);
            foreach (StiChartMeasure measure in this) collection.Add(measure);
            return collection;
        }
        #endregion

        #region this
        public StiChartMeasureCollection(StiInfographicsChart chart)
        {
            this.chart = chart;
        }
        #endregion
    }
	#endregion
}
