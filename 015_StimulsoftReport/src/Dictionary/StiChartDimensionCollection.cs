/*
 * Keeps an ordered list of StiChartDimension objects for one StiInfographicsChart, built on
 * CollectionBase so the typed methods go through its List and its validation. SaveToJsonObject
 * writes the items under the keys "0", "1" and so on, and LoadFromJsonObject appends one new
 * dimension per JSON property in the order read. Clone copies the list but shares the items.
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
	#region StiChartDimensionCollection
	/// <summary>
	/// Describes the collection for Chart dimensions.
	/// </summary>
	[Serializable]	
	public class StiChartDimensionCollection : CollectionBase, ICloneable, IStiJsonReportObject
	{
        /// <summary>
        /// Set only by the constructor and handed on by Clone, so a copy refers to the same chart.
        /// </summary>
        private StiInfographicsChart chart;

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // An empty collection yields null, not an empty object, so callers must handle a null
            // result.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();
            var index = 0;

            foreach (StiChartDimension dimension in this)
            {
                jObject.AddPropertyJObject(index.ToString(), dimension.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Key names are ignored and existing items are kept, so loading into a filled
            // collection appends; a value that is not a JSON object makes the cast throw
            // InvalidCastException.
            foreach (var property in jObject.Properties())
            {
                var dimension = new StiChartDimension();
                dimension.LoadFromJsonObject((JObject)property.Value);
                this.List.Add(dimension);
            }
        }
        #endregion

        #region Methods
        public List<StiChartDimension> ToList()
        {
            return this.Cast<StiChartDimension>().ToList();
        }

        /// <summary>
        /// Going through List means CollectionBase validation rejects null with
        /// ArgumentNullException.
        /// </summary>
        public void Add(StiChartDimension dimension) 
		{
			this.List.Add(dimension); 
		}

		public void AddRange(StiChartDimension[] dimensions)
		{
			foreach (StiChartDimension dimension in dimensions)Add(dimension);
		}

		public bool Contains(StiChartDimension dimension) 
		{
			return this.List.Contains(dimension); 
		}

		public int IndexOf(StiChartDimension dimension) 
		{
			return this.List.IndexOf(dimension);
		}

		public void Insert(int index, StiChartDimension dimension)
		{
			this.List.Insert(index, dimension);
		}

		/// <summary>
		/// StiChartDimension does not override Equals, so only the same instance matches; an item
		/// not in the list makes CollectionBase throw ArgumentException.
		/// </summary>
		public void Remove(StiChartDimension dimension)
		{
			this.List.Remove(dimension); 
		}

        public StiChartDimension this[int index]
		{
			get{return (StiChartDimension)this.List[index];}
			set{this.List[index] = value;}
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// A new array on each read: reordering it leaves the collection unchanged, though its
		/// elements are the stored instances.
		/// </summary>
		public StiChartDimension[] Items
		{
			get
			{
				return (StiChartDimension[])this.InnerList.ToArray(typeof(StiChartDimension));
			}
		}
		#endregion

        #region ICloneable
        public object Clone()
        {
            // Copy with its own inner list; the dimensions themselves are shared.
            var collection = new StiChartDimensionCollection(this.chart);
            foreach (StiChartDimension dimension in this) collection.Add(dimension);
            return collection;
        }
        #endregion

        #region this
        public StiChartDimensionCollection(StiInfographicsChart chart)
        {
            this.chart = chart;
        }
        #endregion
    }
	#endregion
}
