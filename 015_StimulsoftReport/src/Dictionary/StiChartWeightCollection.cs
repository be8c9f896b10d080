/*
 * Keeps an ordered list of StiChartWeight objects for one StiInfographicsChart, on top of
 * CollectionBase. SaveToJsonObject stores each weight under its index as a string key, while
 * LoadFromJsonObject ignores the keys and appends one new StiChartWeight per property. Clone
 * creates a new list that holds the same weight objects.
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
	#region StiChartWeightCollection
	/// <summary>
	/// Describes the collection for Chart weights.
	/// </summary>
	[Serializable]	
	public class StiChartWeightCollection : CollectionBase, ICloneable, IStiJsonReportObject
	{
        /// <summary>
        /// Kept only so Clone can hand it to the copy; both then refer to the same chart.
        /// </summary>
        private StiInfographicsChart chart;

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // No items means a null result rather than an empty object.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();
            var index = 0;

            foreach (StiChartWeight measure in this)
            {
                jObject.AddPropertyJObject(index.ToString(), measure.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }

        /// <summary>
        /// Appends without clearing, so loading twice doubles the items; a property value that is
        /// not a JSON object throws InvalidCastException at the cast.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var measure = new StiChartWeight();
                measure.LoadFromJsonObject((JObject)property.Value);
                this.List.Add(measure);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new list, so adding or removing in it does not affect this collection.
        /// </summary>
        public List<StiChartWeight> ToList()
        {
            return this.Cast<StiChartWeight>().ToList();
        }

        /// <summary>
        /// Goes through List, so CollectionBase rejects a null weight with ArgumentNullException.
        /// </summary>
        public void Add(StiChartWeight measure) 
		{
			this.List.Add(measure); 
		}

		public void AddRange(StiChartWeight[] measures)
		{
			foreach (StiChartWeight measure in measures)Add(measure);
		}

		public bool Contains(StiChartWeight measure) 
		{
			return this.List.Contains(measure); 
		}

		public int IndexOf(StiChartWeight measure) 
		{
			return this.List.IndexOf(measure);
		}

		/// <summary>
		/// Accepts an index from 0 to Count, where Count appends; other values throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void Insert(int index, StiChartWeight measure)
		{
			this.List.Insert(index, measure);
		}

		/// <summary>
		/// CollectionBase throws ArgumentException when the weight is not in the list.
		/// </summary>
		public void Remove(StiChartWeight measure)
		{
			this.List.Remove(measure); 
		}

        public StiChartWeight this[int index]
		{
			get{return (StiChartWeight)this.List[index];}
			set{this.List[index] = value;}
		}

		/// <summary>
		/// Hides the base member with new but only calls it, so CollectionBase's clear hooks still
		/// run.
		/// </summary>
		public new void Clear()
		{
			base.Clear();
		}

		public StiChartWeight[] Items
		{
			get
			{
				return (StiChartWeight[])this.InnerList.ToArray(typeof(StiChartWeight));
			}
		}
		#endregion

        #region ICloneable
        public object Clone()
        {
            // Copy with its own inner list; the weights themselves are shared.
            var collection = new StiChartWeightCollection(this.chart);
            foreach (StiChartWeight measure in this) collection.Add(measure);
            return collection;
        }
        #endregion

        #region this
        public StiChartWeightCollection(StiInfographicsChart chart)
        {
            this.chart = chart;
        }
        #endregion
    }
	#endregion
}
