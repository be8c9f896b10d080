#region Using directives
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The styles of a report. Styles are found by index or by name, and the collection can be
    /// saved to and loaded from a styles file (.sts).
    /// </summary>
    public class StiStylesCollection : CollectionBase, IEnumerable<StiBaseStyle>, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Returns a collection with copies of the styles.
        /// </summary>
        public object Clone()
        {
            var styles = new StiStylesCollection();
            foreach (StiBaseStyle style in List)
                styles.Add((StiBaseStyle)style.Clone());
            return styles;
        }
        #endregion

        #region IEnumerable<StiBaseStyle>
        public new IEnumerator<StiBaseStyle> GetEnumerator()
        {
            foreach (StiBaseStyle style in InnerList)
                yield return style;
        }
        #endregion

        #region Collection
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is StiBaseStyle))
                throw new ArgumentException("Only styles can be added to the collection.");
        }

        public void Add(StiBaseStyle style)
        {
            List.Add(style);
        }

        public void AddRange(IEnumerable<StiBaseStyle> styles)
        {
            // The items are listed first, so a collection can be added to itself.
            foreach (var style in new List<StiBaseStyle>(styles))
                Add(style);
        }

        public bool Contains(StiBaseStyle style)
        {
            return List.Contains(style);
        }

        public int IndexOf(StiBaseStyle style)
        {
            return List.IndexOf(style);
        }

        public void Insert(int index, StiBaseStyle style)
        {
            List.Insert(index, style);
        }

        public void Remove(StiBaseStyle style)
        {
            List.Remove(style);
        }

        public StiBaseStyle this[int index]
        {
            get
            {
                return (StiBaseStyle)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Gets the first style with the name (the case is ignored), or null when there is none.
        /// </summary>
        public StiBaseStyle this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;

                foreach (StiBaseStyle style in InnerList)
                {
                    if (string.Equals(style.Name, name, StringComparison.InvariantCultureIgnoreCase))
                        return style;
                }
                return null;
            }
        }
        #endregion

        #region Methods.Json
        /// <summary>
        /// Makes the style that a JSON object describes: its class is named by "Ident", the rest is read by the style.
        /// </summary>
        public static StiBaseStyle LoadStyleFromJObject(JObject jObject)
        {
            var ident = jObject["Ident"]?.ToString();
            var type = StiReport.FindJsonType(ident, typeof(StiBaseStyle));
            if (type == null)
                throw new TypeLoadException($"The class '{ident}' of a JSON style is not found.");

            var style = (StiBaseStyle)Activator.CreateInstance(type);
            style.LoadFromJsonObject(jObject);
            return style;
        }

        /// <summary>
        /// Replaces the styles with the styles of a styles file in JSON.
        /// </summary>
        public void LoadFromJsonFile(string path)
        {
            new StiStylesSheet(this).LoadFromJsonFile(path);
        }
        #endregion

        #region Methods.SaveLoad
        /// <summary>
        /// Saves the styles to a styles file.
        /// </summary>
        public void Save(string path)
        {
            new StiStylesSheet(this).Save(path);
        }

        /// <summary>
        /// Saves the styles to the stream in the form of a styles file.
        /// </summary>
        public void Save(Stream stream)
        {
            new StiStylesSheet(this).Save(stream);
        }

        /// <summary>
        /// Replaces the styles with the styles of a styles file.
        /// </summary>
        public void Load(string path)
        {
            new StiStylesSheet(this).Load(path);
        }

        /// <summary>
        /// Replaces the styles with the styles read from the stream.
        /// </summary>
        public void Load(Stream stream)
        {
            new StiStylesSheet(this).Load(stream);
        }
        #endregion
    }
}
