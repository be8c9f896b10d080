/*
 * Converts between nested XML elements and nested Hashtables keyed by element local name. Loading
 * walks each level: elements with children become inner Hashtables, which are merged when the same
 * name repeats, and leaf elements store their text, so a later leaf with a repeated name
 * overwrites the earlier one. Writing back wraps the table in a Localization root, emits keys in
 * sorted order and recurses into inner tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Converter from XML to Hashtable and back again. 
    /// </summary>
    public static class StiXmlHashtableConverter
    {
        internal static Hashtable Load(XElement element)
        {
            var hash = new Hashtable();

            Load(element, hash);

            return hash;
        }

        internal static void Load(XElement element, Hashtable hash)
        {
            // skip if not element
            if (element == null) return;

            foreach (var child in element.Elements())
            {
                if (child.HasElements)
                {
                    // group child nodes into a nested table
                    var childElements = hash[child.Name.LocalName] as Hashtable;
                    if (childElements == null)
                    {
                        childElements = new Hashtable();
                        hash[child.Name.LocalName] = childElements;
                    }

                    Load(child, childElements);
                }
                else
                {
                    // add element to hash table
                    hash[child.Name.LocalName] = child.Value;
                }
            }
        }

        internal static XElement Load(Hashtable hash)
        {
            return new XElement("Localization", LoadTypesFromHashtable(hash));
        }

        private static List<XElement> LoadTypesFromHashtable(Hashtable hash)
        {
            var list = new List<XElement>();

            // Copying into string[] requires every key to be a string, and sorting makes the
            // element order independent of hash order.
            var keys = new string[hash.Keys.Count];
            hash.Keys.CopyTo(keys, 0);
            Array.Sort(keys);

            foreach (var key in keys)
            {
                var obj = hash[key];

                if (obj is Hashtable)
                {
                    var ar = LoadTypesFromHashtable(obj as Hashtable);
                    var value = new XElement(XName.Get(key));
                    list.Add(value);
                    ar.ForEach(value.Add);
                }
                else
                {
                    // Leaf values must be non-null, because ToString is called on them.
                    list.Add(new XElement(XName.Get(key), obj.ToString()));
                }
            }

            return list;
        }
    }
}
