/*
 * Builds a table from property names to display text by reflecting over the public fields of those
 * nested types of StiLocalization whose names start with "Property". The static constructor
 * creates the table and fills it once, on first use of the class.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Stimulsoft.Base.Localization
{
	public class StiPropertyLocalization
	{
        public static Hashtable DisplayNames
        {
            get
            {
                return displayNames;
            }
        }

        static StiPropertyLocalization()
        {
            displayNames = new Hashtable();
            LocalizeProperties();
        }

        public static void LocalizeProperties()
        {
            Type _StiLocalization = typeof(StiLocalization);
            Type[] types = _StiLocalization.GetNestedTypes();
            FieldInfo[] fields;

            string name, val;

            foreach (Type type in types)
            {
                // The length check keeps Substring from throwing on type names shorter than eight
                // characters.
                if (type.Name.Length >= 8)
                {
                    if (type.Name.Substring(0, 8) == "Property")
                    {
                        fields = type.GetFields();
                        foreach (FieldInfo fieldInfo in fields)
                        {
                            name = fieldInfo.Name;
                            val = fieldInfo.GetValue(typeof(StiLocalization)) as string;
                            // Fields whose name or value is empty or null are skipped; a field
                            // name met again in a later type overwrites the earlier text, and
                            // calling this again overwrites entries but never clears the table.
                            if (name != "" && name != null && val != "" && val != null)
                            {
                                displayNames[name] = val;
                            }
                        }
                    }
                }
            }
        }

		private static Hashtable displayNames;
	}
}
