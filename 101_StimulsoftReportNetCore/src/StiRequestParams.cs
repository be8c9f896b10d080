/*
 * Parsed request state: typed sub-objects for connection, export, email, designer and interaction
 * values, plus the component, action, resource name and raw payload bytes. The All table holds the
 * raw named values, and the Get helpers read it by name, returning null when a name is absent or
 * its value is null.
 */
using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
    public class StiRequestParams
    {
        public StiConnectionParams Connection { get; set; } = new StiConnectionParams();

        public StiExportParams Export { get; set; } = new StiExportParams();

        public StiEmailParams Email { get; set; } = new StiEmailParams();

        public StiDesignerParams Designer { get; set; } = new StiDesignerParams();

        public StiInteractionParams Interaction { get; set; } = new StiInteractionParams();

        public StiComponentType Component { get; set; }

        public StiAction Action { get; set; }

        public string Resource { get; set; }

        public byte[] Data { get; set; }


        public string GetString(string name)
        {
            if (!this.All.ContainsKey(name) || this.All[name] == null) return null;

            return this.All[name].ToString();
        }

        public bool GetBoolean(string name)
        {
            // An absent name gives false; text other than true or false throws.
            return Convert.ToBoolean(this.GetString(name));
        }

        public int GetInt(string name)
        {
            // An absent name gives 0; non-numeric text throws.
            return Convert.ToInt32(this.GetString(name));
        }

        public Hashtable GetHashtable(string name)
        {
            if (!this.All.ContainsKey(name) || this.All[name] == null) return null;

            // A value of any other type throws on the cast.
            return (Hashtable)this.All[name];
        }

        public ArrayList GetArray(string name)
        {
            if (!this.All.ContainsKey(name) || this.All[name] == null) return null;

            return (ArrayList)this.All[name];
        }

        public object GetEnum(string name, Type type)
		{
			// A missing or unparsable name returns the boxed integer 0 rather than a value of the
			// given enum type.
			if (!this.All.ContainsKey(name) || this.All[name] == null) return 0;

			try
			{
				return Enum.Parse(type, this.GetString(name));
			}
			catch
			{
				return 0;
			}
		}

        internal Hashtable All = new Hashtable();
    }
}
