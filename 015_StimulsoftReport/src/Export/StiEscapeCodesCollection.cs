using System;
using System.Collections;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A named collection of the escape codes of a printer: each key stands in a text as the marker
    /// "&lt;#key&gt;", which the text export (with its UseEscapeCodes) replaces by the code, the value.
    /// The collections are the list of StiOptions.Export.Text.EscapeCodesCollectionList.
    /// </summary>
    public class StiEscapeCodesCollection : Hashtable
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the collection.
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the collection of the name in the options' list; an empty collection when none has it.
        /// </summary>
        public static StiEscapeCodesCollection GetEscapeCodesCollection(string name)
        {
            foreach (var collection in StiOptions.Export.Text.EscapeCodesCollectionList)
            {
                if (collection.Name == name)
                    return collection;
            }
            return new StiEscapeCodesCollection();
        }

        /// <summary>
        /// Replaces each marker "&lt;#key&gt;" of the text by the code of its key.
        /// </summary>
        public string Apply(string text)
        {
            foreach (DictionaryEntry entry in this)
                text = text.Replace($"<#{entry.Key}>", entry.Value as string);

            return text;
        }
        #endregion

        public StiEscapeCodesCollection()
        {
        }

        public StiEscapeCodesCollection(string name)
        {
            this.Name = name;
        }
    }
}
