/*
 * One parsed PDF object, with the ID and Type the lookup helpers match, its text lines and a
 * property table.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Form.Export.Import_Pdf
{
    public class StiPdfImportObject
    {
        public int ID { get; set; }

        public string Type { get; set; }

        public List<string> StringLines = new List<string>();

        public Hashtable Properties = new Hashtable();
    }
}
