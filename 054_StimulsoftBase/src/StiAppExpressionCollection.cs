/*
 * Keeps an ordered list of StiAppExpression entries that can be reached by index or by property
 * name, with JSON save and load and copying. Lookup by name walks the list from the start and uses
 * the first entry whose Name is equal. Duplicates can exist, but later ones are reached only by
 * index. Assigning through the string indexer updates the first match in place or appends, so it
 * works as an add-or-replace.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using System.ComponentModel.Design;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    public class StiAppExpressionCollection : CollectionBase, IStiJsonReportObject, ICloneable
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // With no items, the result is null instead of an empty JSON object.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();

            int index = 0;
            foreach (StiAppExpression appExp in this.List)
            {
                // Each entry is stored under its index as text, for example "0" and "1" for two
                // entries, which keeps their order.
                jObject.AddPropertyJObject(index.ToString(), appExp.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }

        /// <summary>
        /// Property keys are ignored: every JSON property becomes a new entry appended after
        /// whatever the collection already holds.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (JProperty jProperty in jObject.Properties())
            {
                var appExp = new StiAppExpression(null, null);
                appExp.LoadFromJsonObject((JObject)jProperty.Value);
                this.List.Add(appExp);
            }
        }
        #endregion

        #region Methods
        public void Add(string name, string expression)
        {
            this.List.Add(new StiAppExpression(name, expression));
        }

        public void Add(StiAppExpression prop)
        {
            this.List.Add(prop);
        }

        public void AddRange(StiAppExpression[] props)
        {
            foreach (StiAppExpression prop in props)
            {
                this.Add(prop);
            }
        }

        public void AddRange(StiAppExpressionCollection props)
        {
            // The entries are shared with the source collection rather than copied.
            foreach (StiAppExpression prop in props)
            {
                this.Add(prop);
            }
        }

        public bool Contains(StiAppExpression prop)
        {
            return this.List.Contains(prop);
        }

        public bool Contains(string name)
        {
            // Relies on the string indexer, so it reports whether at least one entry has this
            // exact name.
            return this[name] != null;
        }

        public int IndexOf(StiAppExpression prop)
        {
            return this.List.IndexOf(prop);
        }

        public void Insert(int index, StiAppExpression prop)
        {
            this.List.Insert(index, prop);
        }

        public void Remove(StiAppExpression prop)
        {
            this.List.Remove(prop);
        }

        public void Remove(string name)
        {
            // Removes at most one entry, the first with this name; an unknown name does nothing.
            var prop = this[name];
            if (prop != null)
            {
                this.Remove(prop);
            }
        }
        #endregion

        #region Properties
        public StiAppExpression this[int index]
        {
            get
            {
                return (StiAppExpression)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        public StiAppExpression this[string name]
        {
            get
            {
                foreach (StiAppExpression prop in this.List)
                {
                    // Equality here is the ordinal, case-sensitive string comparison.
                    if (prop.Name == name) return prop;
                }
                return null;
            }
            set
            {
                // Overwrites the first entry with a matching Name at its current position; with no
                // match, the value goes at the end.
                for (int index = 0; index < this.List.Count; index++)
                {
                    StiAppExpression prop = this.List[index] as StiAppExpression;
                    if (prop.Name == name)
                    {
                        this.List[index] = value;
                        return;
                    }
                }
                this.List.Add(value);
            }
        }

        /// <summary>
        /// Converts the collection into list.
        /// </summary>
        public IEnumerable<StiAppExpression> ToList() => this.List.Cast<StiAppExpression>();
        #endregion

        #region ICloneable
        public object Clone()
        {
            // Each entry's Clone gives a new StiAppExpression with the same Name and Expression,
            // so the copy shares no items with this collection.
            var bindings = new StiAppExpressionCollection();
            foreach (StiAppExpression app in this.List)
            {
                bindings.Add((StiAppExpression)app.Clone());
            }

            return bindings;
        }
        #endregion
    }
}
