/*
 * Holds one imported object: an integer ID, a type string, a Hashtable of named properties, and
 * its string lines, which start empty.
 */
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import
{
	internal class StiPdfImportObject
	{
		#region Properties
		internal int ID
		{
			get;
			set;
		}

		internal string Type
		{
			get;
			set;
		}

		internal Hashtable Properties = new Hashtable();

		internal List<string> StringLines = new List<string>();
		#endregion

		internal StiPdfImportObject()
		{
		}
	}
}
