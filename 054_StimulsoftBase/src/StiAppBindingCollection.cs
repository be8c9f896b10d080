/*
 * Holds an ordered list of StiAppBinding entries that can be found, replaced or removed by name as
 * well as by position, and converts the list to and from JSON and copies it. Name lookups scan the
 * list from the start and act on the first entry whose Name matches exactly. Duplicate names are
 * therefore allowed, but only the first one is reachable by name. The string indexer setter works
 * as an add-or-replace, which is how a binding is written for a property.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    public class StiAppBindingCollection : CollectionBase, IStiJsonReportObject, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Builds a new collection and adds each item's own Clone result in the same order, so the
        /// copy does not share its list with this one.
        /// </summary>
        public object Clone()
        {
            var bindings = new StiAppBindingCollection();
            foreach (StiAppBinding app in this.List)
            {
                bindings.Add((StiAppBinding)app.Clone());
            }

            return bindings;
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // An empty collection saves as null rather than as an empty object.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();

            int index = 0;
            foreach (StiAppBinding appBinding in this.List)
            {
                // Items are keyed by their position, so three bindings become properties "0", "1"
                // and "2".
                jObject.AddPropertyJObject(index.ToString(), appBinding.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }

        /// <summary>
        /// Appends one binding per JSON property in document order. The property keys are not read,
        /// and existing items are kept rather than cleared.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (JProperty jProperty in jObject.Properties())
            {
                var appBinding = new StiAppBinding(null, null);
                appBinding.LoadFromJsonObject((JObject)jProperty.Value);
                this.List.Add(appBinding);
            }
        }
        #endregion

        #region Methods
        public void Add(string name, string expression)
        {
            this.List.Add(new StiAppBinding(name, expression));
        }

        public void Add(StiAppBinding prop)
        {
            this.List.Add(prop);
        }

        public void AddRange(StiAppBinding[] props)
        {
            foreach (StiAppBinding prop in props)
            {
                this.Add(prop);
            }
        }

        public void AddRange(StiAppBindingCollection props)
        {
            // Adds the same instances held by the other collection, not copies.
            foreach (StiAppBinding prop in props)
            {
                this.Add(prop);
            }
        }

        public bool Contains(StiAppBinding prop)
        {
            return this.List.Contains(prop);
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public int IndexOf(StiAppBinding prop)
        {
            return this.List.IndexOf(prop);
        }

        public void Insert(int index, StiAppBinding prop)
        {
            this.List.Insert(index, prop);
        }

        public void Remove(StiAppBinding prop)
        {
            this.List.Remove(prop);
        }

        public void Remove(string name)
        {
            // Only the first entry with this name is removed; a missing name leaves the collection
            // unchanged.
            var prop = this[name];
            if (prop != null)
            {
                this.Remove(prop);
            }
        }
        #endregion

        #region Properties
        public StiAppBinding this[int index]
        {
            get
            {
                return (StiAppBinding)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        public StiAppBinding this[string name]
        {
            get
            {
                foreach (StiAppBinding prop in this.List)
                {
                    // Names are compared with ordinal, case-sensitive string equality, and a null
                    // name matches an entry whose Name is null.
                    if (prop.Name == name) return prop;
                }
                return null;
            }
            set
            {
                // Replaces the first entry whose Name equals the given name, keeping its position;
                // if no entry matches, the value is appended to the end.
                for (int index = 0; index < this.List.Count; index++)
                {
                    StiAppBinding prop = this.List[index] as StiAppBinding;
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
        public IEnumerable<StiAppBinding> ToList() => this.List.Cast<StiAppBinding>();
        #endregion
    }
}
