/*
 * Builds a Hashtable that maps the name of every StiProductIdent enum member to its numeric value
 * as a long.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using System;
using System.Collections;

namespace Stimulsoft.Report.Web
{
    internal class StiLicenseProductsHelper
    {
        internal static Hashtable GetProductsIdents()
        {
            var result = new Hashtable();
            var values = Enum.GetValues(typeof(StiProductIdent));
            foreach (StiProductIdent value in values)
            {
                // The long cast stores the number rather than the enum; members sharing one value
                // still get separate name keys.
                result[value.ToString()] = (long)value;
            }

            return result;
        }
    }
}
