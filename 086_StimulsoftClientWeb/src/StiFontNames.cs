/*
 * Lists the system's installed font families as key/value tables, with each family's position in
 * FontFamily.Families as the key and its name as the value.
 */
using System.Collections;
using System.Drawing;

namespace Stimulsoft.Client.Web
{
    internal class StiFontNames
    {
        private static Hashtable Item(string value, string key)
        {
            var item = new Hashtable();
            item["key"] = key;
            item["value"] = value;
            return item;
        }

        public static ArrayList GetItems()
        {
            var result = new ArrayList();

            for (int index = 0; index < FontFamily.Families.Length; index++)
            {
                // GetName(0) asks for the language-neutral family name.
                result.Add(Item(FontFamily.Families[index].GetName(0), index.ToString()));
            }
            return result;
        }
    }
}
