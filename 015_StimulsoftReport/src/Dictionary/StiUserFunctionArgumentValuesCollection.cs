/*
 * Holds the arguments of a user function in a CollectionBase list. It offers lookups by position
 * or by name, JSON save and load, cloning and comparison by name. Name lookups return the first
 * argument whose Name matches. Clone copies each argument and keeps the same owning function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Class describes a collection of args to output.
    /// </summary>
    public class StiUserFunctionArgumentValuesCollection : CollectionBase, ICloneable, IComparer, IStiJsonReportObject, IStiCollectionNameExists
    {
        #region Fields
        /// <summary>
        /// Owner given to the constructor; it is only stored and handed on to clones.
        /// </summary>
        private StiUserFunction function;
        #endregion

        #region IStiJsonReportObject.override
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // An empty collection saves as null rather than as an empty object.
            if (this.List.Count == 0)
                return null;

            var jObject = new JObject();

            var index = 0;
            foreach (StiUserFunctionArgumentValue argument in this.List)
            {
                // Each argument is written under its position as the property name: "0", "1" and
                // so on.
                jObject.AddPropertyJObject(index.ToString(), argument.SaveToJsonObject());
                index++;
            }

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Property names are ignored; each value must be a JSON object and becomes a new
            // argument appended after any existing ones.
            foreach (var jProperty in jObject.Properties())
            {
                var argument = new StiUserFunctionArgumentValue();
                argument.LoadFromJsonObject((JObject)jProperty.Value);

                this.List.Add(argument);
            }
        }
        #endregion

        #region IComparer        
        int IComparer.Compare(object x, object y)
        {
            var argument1 = x as StiUserFunctionArgumentValue;
            var argument2 = y as StiUserFunctionArgumentValue;
            // Orders by Name with string.CompareTo; x must be an argument with a non-null Name, or
            // this throws.
            return argument1.Name.CompareTo(argument2.Name);
        }
        #endregion

        #region Methods
        public List<StiUserFunctionArgumentValue> ToList()
        {
            return this.Cast<StiUserFunctionArgumentValue>().ToList();
        }

        public void Add(StiUserFunctionArgumentValue value)
        {
            this.List.Add(value);
        }

        public void AddRange(StiUserFunctionArgumentValue[] values)
        {
            // Writes straight into InnerList, so CollectionBase's OnValidate and OnInsert hooks
            // are skipped, unlike Add.
            this.InnerList.AddRange(values);
        }

        /// <summary>
        /// Adds the items one at a time through Add; the argument objects themselves are shared,
        /// not cloned.
        /// </summary>
        public void AddRange(StiUserFunctionArgumentValuesCollection collection)
        {
            foreach (StiUserFunctionArgumentValue value in collection)
                this.Add(value);
        }

        public bool Contains(StiUserFunctionArgumentValue value)
        {
            return this.List.Contains(value);
        }

        public bool Contains(string name)
        {
            foreach (StiUserFunctionArgumentValue value in this)
            {
                if (value.Name == name) return true;
            }
            return false;
        }

        public int IndexOf(StiUserFunctionArgumentValue value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, StiUserFunctionArgumentValue value)
        {
            this.List.Insert(index, value);
        }

        public void Remove(StiUserFunctionArgumentValue value)
        {
            this.List.Remove(value);
        }

        public StiUserFunctionArgumentValue this[int index]
        {
            get
            {
                return (StiUserFunctionArgumentValue)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        public StiUserFunctionArgumentValue this[string name]
        {
            get
            {
                foreach (StiUserFunctionArgumentValue value in this.List)
                {
                    if (value.Name == name) return value;
                }
                return null;
            }
            // Setting by name replaces the first argument with that Name, or appends the value
            // when no argument matches.
            set
            {
                for (int index = 0; index < this.List.Count; index++)
                {
                    StiUserFunctionArgumentValue argument = this.List[index] as StiUserFunctionArgumentValue;
                    if (argument.Name == name)
                    {
                        this.List[index] = value;
                        return;
                    }
                }
                this.Add(value);
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Each argument is cloned, so edits to the copy's arguments do not reach the original.
        /// </summary>
        public object Clone()
        {
            var collection = new StiUserFunctionArgumentValuesCollection(this.function);
            foreach (StiUserFunctionArgumentValue argument in this.List)
            {
                collection.Add((StiUserFunctionArgumentValue)argument.Clone());
            }
            return collection;
        }
        #endregion

        #region IStiCollectionNameExists
        public bool ExistsName(string name)
        {
            return this[name] != null;
        }
        #endregion

        public StiUserFunctionArgumentValuesCollection(StiUserFunction function)
        {
            this.function = function;
        }
    }
}
