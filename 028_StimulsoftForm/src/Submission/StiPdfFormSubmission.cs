/*
 * Turns a submitted PDF form, sent either as XFDF (XML) or as raw FDF bytes, into a Hashtable of
 * field values, then reads those values back as typed results. Parsing fills the shared `data`
 * table through AddValue: the first value for a name is stored as a string, and repeats turn into
 * a List<string>. Every typed getter goes through GetData, which tries the exact key and then a
 * dotted neighbour key, and GetValueAsString or GetValueAsList, which smooth over the
 * single-versus-list difference. ConvertData walks a StiForm's elements and picks a getter for
 * each one by element type. ParseXFDF, or the constructor that takes a table, must run before any
 * getter, because each parse clears the previous data.
 */
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Stimulsoft.Form.Submission
{
    public class StiPdfFormSubmission
    {
        #region Fields
        /// <summary>
        /// Single-byte delimiters used by the FDF scanner: square brackets enclose a value array,
        /// and ")" ends a PDF literal string.
        /// </summary>
        private readonly byte OpenSBracketTag = Encoding.ASCII.GetBytes("[")[0];
        private readonly byte CloseSBracketTag = Encoding.ASCII.GetBytes("]")[0];

        private readonly byte CloseBracketTag = Encoding.ASCII.GetBytes(")")[0];

        /// <summary>
        /// Start and end markers of the FDF field array; ParseFDF ignores every byte before
        /// "/Fields[" and stops once "]&gt;&gt;&gt;&gt;" follows a field entry.
        /// </summary>
        private readonly byte[] FieldsTag = Encoding.ASCII.GetBytes("/Fields[");
        private readonly byte[] CloseFieldsTag = Encoding.ASCII.GetBytes("]>>>>");

        /// <summary>
        /// "&lt;&lt;/T(" opens one field dictionary and its name string, and ")/V" joins the end of
        /// that name to the field's value.
        /// </summary>
        private readonly byte[] BeginFieldTag = Encoding.ASCII.GetBytes("<</T(");
        private readonly byte[] BeginValueTag = Encoding.ASCII.GetBytes(")/V");

        /// <summary>
        /// Escaped parentheses inside a PDF literal string; ParseValue drops the backslash and
        /// keeps the bracket as content.
        /// </summary>
        private readonly byte[] CloseBracketSlTag = Encoding.ASCII.GetBytes("\\)");
        private readonly byte[] OpenBracketSlTag = Encoding.ASCII.GetBytes("\\(");


        /// <summary>
        /// Keys are field names, with sub-fields joined by dots such as "Parent.Child". Each value
        /// is a string, or a List&lt;string&gt; once the same name has been added more than once.
        /// </summary>
        private Hashtable data = new Hashtable();
        #endregion

        #region Methods

        /// <summary>
        /// Decodes the bytes as UTF-8 only to look at the header: XML goes on as text, while FDF
        /// goes on as the original bytes, because FDF strings may be UTF-16BE. Input with any other
        /// header leaves the table empty.
        /// </summary>
        public void ParseXFDF(byte[] xfdf)
        {
            data.Clear();

            var xfdfData = Encoding.UTF8.GetString(xfdf);
            if (!string.IsNullOrEmpty(xfdfData))
            {
                // Trimming lets leading whitespace or newlines before the header still be
                // recognised.
                xfdfData = xfdfData.Trim();

                if (xfdfData.StartsWith("<?xml"))//xml
                    ParseXML(xfdfData);
                else if (xfdfData.StartsWith("%FDF"))//fdf
                    ParseFDF(xfdf);
            }
        }

        /// <summary>
        /// Returns the live table rather than a copy, so changes a caller makes affect later
        /// lookups.
        /// </summary>
        public Hashtable GetData()
        {
            return data;
        }

        /// <summary>
        /// Uses an exact key lookup with no dotted fallback, and returns the raw stored object
        /// (string or list), or null when the key is absent.
        /// </summary>
        public object GetValue(string fieldName)
        {
            return data[fieldName];
        }

        /// <summary>
        /// Turns commas into dots before parsing with the invariant culture, so "12,5" gives 12.5;
        /// text that still fails to parse gives null instead of throwing.
        /// </summary>
        public decimal? GetDecimalValue(string fieldName)
        {
            decimal? value = null;
            string valueString = GetValueAsString(fieldName);
            if (valueString != null)
            {
                decimal result;
                bool isOk = decimal.TryParse(valueString.Replace(",", "."), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result);
                if (isOk)
                {
                    value = result;
                }
            }

            return value;
        }

        public List<string> GetListBoxValue(string fieldName)
        {
            return GetValueAsList(fieldName);
        }

        public string GetComboBoxValue(string fieldName)
        {
            return GetValueAsString(fieldName);
        }

        /// <summary>
        /// Reads fixed character positions. A PDF date such as the one below gives 2015-12-28
        /// 18:45:05, and the time zone suffix is ignored. Any other text is read as day, month and
        /// year at positions 0, 3 and 6, with time at 11, 14 and 17, so "28.12.2015 18:45:05" gives
        /// the same result. The separator characters are never checked. Text that is too short or
        /// not numeric throws, and ConvertData catches that.
        /// </summary>
        public DateTime? GetDateTimeBoxValue(string fieldName)
        {
            string valueString = GetValueAsString(fieldName);
            if (valueString == null)
                return null;

            //D:20151228184505+02'00'
            if (valueString.StartsWith("D:"))
            {
                int year = int.Parse(valueString.Substring(2, 4));
                int month = int.Parse(valueString.Substring(6, 2));
                int day = int.Parse(valueString.Substring(8, 2));

                // Each time part is read only if the string reaches it, so "D:20151228" gives
                // midnight.
                int hour = valueString.Length > 10 ? int.Parse(valueString.Substring(10, 2)) : 0;
                int minute = valueString.Length > 12 ? int.Parse(valueString.Substring(12, 2)) : 0;
                int second = valueString.Length > 14 ? int.Parse(valueString.Substring(14, 2)) : 0;

                return new DateTime(year, month, day, hour, minute, second);
            }
            else
            {
                int year = int.Parse(valueString.Substring(6, 4));
                int month = int.Parse(valueString.Substring(3, 2));
                int day = int.Parse(valueString.Substring(0, 2));
                int hour = valueString.Length > 12 ? int.Parse(valueString.Substring(11, 2)) : 0;
                int minute = valueString.Length > 15 ? int.Parse(valueString.Substring(14, 2)) : 0;
                int second = valueString.Length > 18 ? int.Parse(valueString.Substring(17, 2)) : 0;

                return new DateTime(year, month, day, hour, minute, second);
            }
        }

        /// <summary>
        /// Takes the last eight characters as HH?mm?ss, so "2015-12-28 09:05:30" gives 09:05:30. A
        /// value shorter than eight characters throws.
        /// </summary>
        public TimeSpan? GetTimeBoxValue(string fieldName)
        {
            string valueString = GetValueAsString(fieldName);
            if (valueString == null)
                return null;

            int hour = int.Parse(valueString.Substring(valueString.Length - 8, 2));
            int minutes = int.Parse(valueString.Substring(valueString.Length - 5, 2));
            int seconds = int.Parse(valueString.Substring(valueString.Length - 2, 2));
            return new TimeSpan(hour, minutes, seconds);
        }

        public bool? GetCheckBoxValue(string fieldName)
        {
            // The comparison ignores case. Any value other than "off" or "false", for example
            // "Yes" or an export name, counts as checked.
            string valueString = GetValueAsString(fieldName)?.ToLowerInvariant();
            if (valueString == null)
                return null;

            bool value = !valueString.Equals("off") && !valueString.Equals("false");
            return value;
        }

        /// <summary>
        /// When sub-keys "fieldName.X" exist, each one stands for one option, and its value is kept
        /// unless it is "Off". Keys containing "Custom" are skipped in that pass. The custom option
        /// instead adds the text stored under ".CheckBoxCustom.Text", and only when the custom box
        /// is not "Off" and that text is non-empty.
        /// </summary>
        public List<string> GetMultipleSelectionValue(string fieldName)
        {
            List<string> value = new List<string>();

            // The trailing dot stops "Colors" from matching keys of a different field such as
            // "ColorsExtra.Red".
            List<string> keysStartWith = data.Keys.Cast<string>().ToList().FindAll(k => k.StartsWith(fieldName + "."));
            if (keysStartWith.Count() == 0)
            {
                // With no sub-keys, the field's own value or values are copied into a new list, so
                // the stored list is not handed out.
                if (data[fieldName] != null)
                    value.AddRange(GetValueAsList(fieldName));
                return value;
            }

            foreach (string keyStart in keysStartWith)
            {
                string val = GetValueAsString(keyStart);
                if (!keyStart.Contains("Custom") && val != null && val != "Off")
                    value.Add(val);
            }

            string valueCustom = GetValueAsString(fieldName + ".CheckBoxCustom");
            string validValue = GetValueAsString(fieldName + ".CheckBoxCustom.Text");
            if (valueCustom != null && valueCustom != "Off" && !string.IsNullOrEmpty(validValue))
                value.Add(validValue);

            return value;
        }

        /// <summary>
        /// Missing, empty or "Off" gives an empty string rather than null. The "RadioButtonCustom"
        /// choice is replaced by the free text stored under "fieldName.Text", if that key exists.
        /// </summary>
        public string GetSingleSelectionValue(string fieldName)
        {
            string value = GetValueAsString(fieldName);
            if (string.IsNullOrEmpty(value) || value == "Off")
                return "";
            if (value == "RadioButtonCustom" && data.ContainsKey(fieldName + ".Text"))
                return GetValueAsString(fieldName + ".Text");
            return value;
        }

        public string GetTableFieldValue(string tableName, int columnIndex, int rowIndex)
        {
            List<string> dataKeys = data.Keys.Cast<string>().ToList().FindAll(k => k.StartsWith(tableName + "."));
            if (dataKeys == null || dataKeys.Count == 0)
                return null;

            // The trailing dash keeps column 1 row 2 ("Orders.Cell-1-2-") from matching row 20
            // ("Orders.Cell-1-20-..."). The rest of the key names the cell's control type.
            var cellName = $"{tableName}.Cell-{columnIndex}-{rowIndex}-";
            int dataKeysCount = dataKeys.Count(k => k.ToString().StartsWith(cellName));
            if (dataKeysCount == 0)
                return null;

            // If more than one key shares the prefix, which one comes first depends on Hashtable
            // enumeration order.
            return GetValueAsString(dataKeys.FirstOrDefault(k => k.ToString().StartsWith(cellName)));
        }

        public string GetTableTotalFieldValue(string tableName, int totalIndex)
        {
            List<string> dataKeys = data.Keys.Cast<string>().ToList().FindAll(k => k.StartsWith(tableName + "."));
            if (dataKeys == null || dataKeys.Count == 0)
                return null;

            var cellName = $"{tableName}.TotalsField{totalIndex}";
            int dataKeysCount = dataKeys.Count(k => k.ToString().StartsWith(cellName));

            if (dataKeysCount == 0)
                return null;

            return GetValueAsString(dataKeys.FirstOrDefault(k => k.ToString().StartsWith(cellName)));
        }

        /// <summary>
        /// Finds the table's total field definition in the form to learn its prefix, suffix and
        /// thousand separator. It strips those from the submitted text and then parses it with the
        /// invariant culture. For example, prefix "$", suffix " USD" and Dot turn "$1,234.50 USD"
        /// into "1,234.50", then "1234.50", then 1234.50. It returns null when the table, the key
        /// or a parseable number is missing.
        /// </summary>
        public decimal? GetTableTotalFieldDecimalValue(string tableName, int totalIndex, StiForm form)
        {
            List<string> dataKeys = data.Keys.Cast<string>().ToList().FindAll(k => k.StartsWith(tableName + "."));
            if (dataKeys == null || dataKeys.Count == 0)
                return default(decimal?);

            var cellName = $"{tableName}.TotalsField{totalIndex}";
            int dataKeysCount = dataKeys.Count(k => k.ToString().StartsWith(cellName));

            string suffix = "";
            string prefix = "";
            StiThousandSeparator thousandSeparator = StiThousandSeparator.None;
            if (dataKeysCount == 0)
            {
                return default(decimal?);
            }

            foreach (StiFormPage page in form.Pages)
            {
                foreach (StiFormElement elements in page.Elements)
                {
                    StiTableElement tableElement = elements as StiTableElement;
                    if (tableElement != null)
                    {
                        if (tableElement.Name == tableName)
                        {
                            // Fields is indexed directly, so a totalIndex outside the totals row
                            // throws. If no table has this name, prefix and suffix stay empty and
                            // nothing is stripped.
                            suffix = tableElement.TotalsRow.Fields[totalIndex].Suffix;
                            prefix = tableElement.TotalsRow.Fields[totalIndex].Prefix;
                            thousandSeparator = tableElement.TotalsRow.Fields[totalIndex].ThousandSeparator;
                        }
                    }
                }
            }

            string value = GetValueAsString(dataKeys.FirstOrDefault(k => k.ToString().StartsWith(cellName)));
            decimal? result = default(decimal?);

            if (value != null)
            {
                decimal resultDecimal;
                string result2 = value;
                string result1 = value;
                if (!string.IsNullOrEmpty(suffix))
                {
                    result2 = value.Remove(value.Length - suffix.Length, suffix.Length);
                }
                if (!string.IsNullOrEmpty(prefix))
                {
                    result2 = value.Remove(0, prefix.Length);
                }
                // When both prefix and suffix are set, this block overwrites the two one-sided
                // results above and removes both ends from the original value.
                if (!string.IsNullOrEmpty(suffix) && !string.IsNullOrEmpty(prefix))
                {
                    result2 = value.Remove(value.Length - suffix.Length, suffix.Length).Remove(0, prefix.Length);
                }
                // The separator setting decides which character is treated as a grouping mark and
                // removed: commas for Dot, dots for NoneComma, backticks for Apostrophe.
                if (thousandSeparator == StiThousandSeparator.Dot)
                {
                    result1 = result2.Replace(",", "");
                }
                else if (thousandSeparator == StiThousandSeparator.NoneComma)
                {
                    result1 = result2.Replace(".", "");
                }
                else if (thousandSeparator == StiThousandSeparator.Apostrophe)
                {
                    result1 = result2.Replace("`", "");
                }
                else
                {
                    result1 = result2;
                }

                // NumberStyles.Number also accepts invariant "," group separators, so "1,234.50"
                // still parses when no separator setting applied.
                bool isOk = decimal.TryParse(result1, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out resultDecimal);
                if (isOk)
                {
                    result = resultDecimal;
                }
            }
            return result;
        }

        /// <summary>
        /// When the cell has no key of its own, a column-wide "Cell-{col}-SingleSelection" key may
        /// hold the index of the selected row. A stored "2" makes only rowIndex 2 true, and a
        /// non-numeric stored value throws. Otherwise a cell is true when it has a value other than
        /// "Off".
        /// </summary>
        public bool GetTableFieldBoolValue(string tableName, int columnIndex, int rowIndex)
        {
            string value = GetTableFieldValue(tableName, columnIndex, rowIndex);

            if (value == null)
            {
                var rowName = $"{tableName}.Cell-{columnIndex}-SingleSelection";
                if (data[rowName] != null)
                {
                    value = GetValueAsString(rowName);
                    return int.Parse(value) == rowIndex;
                }
            }

            return value != null && value != "Off";
        }

        /// <summary>
        /// Works the same way as the totals variant, but reads the formatting from the column, and
        /// only when that column is a label column. Other column types leave the value unstripped.
        /// A columnIndex beyond Columns throws.
        /// </summary>
        public decimal? GetTableFieldDecimalValue(string tableName, int columnIndex, int rowIndex, StiForm form)
        {
            string value = GetTableFieldValue(tableName, columnIndex, rowIndex);
            decimal? result = default(decimal?);

            string suffix = "";
            string prefix = "";
            StiThousandSeparator thousandSeparator = StiThousandSeparator.None;
            foreach (StiFormPage page in form.Pages)
            {
                foreach (StiFormElement elements in page.Elements)
                {
                    StiTableElement tableElement = elements as StiTableElement;
                    if (tableElement != null)
                    {
                        if (tableElement.Name == tableName)
                        {
                            StiLabelColumnItem labelColumn = tableElement.Columns[columnIndex] as StiLabelColumnItem;
                            if (labelColumn != null)
                            {
                                suffix = labelColumn.Suffix;
                                prefix = labelColumn.Prefix;
                                thousandSeparator = labelColumn.ThousandSeparator;
                            }
                        }
                    }
                }
            }

            if (value != null)
            {
                decimal resultDecimal;
                string result2 = value;
                string result1 = value;
                if (!string.IsNullOrEmpty(suffix))
                {
                    result2 = value.Remove(value.Length - suffix.Length, suffix.Length);
                }
                if (!string.IsNullOrEmpty(prefix))
                {
                    result2 = value.Remove(0, prefix.Length);
                }
                if (!string.IsNullOrEmpty(suffix) && !string.IsNullOrEmpty(prefix))
                {
                    result2 = value.Remove(value.Length - suffix.Length, suffix.Length).Remove(0, prefix.Length);
                }
                if (thousandSeparator == StiThousandSeparator.Dot)
                {
                    result1 = result2.Replace(",", "");
                }
                else if (thousandSeparator == StiThousandSeparator.NoneComma)
                {
                    result1 = result2.Replace(".", "");
                }
                else if (thousandSeparator == StiThousandSeparator.Apostrophe)
                {
                    result1 = result2.Replace("`", "");
                }
                else
                {
                    result1 = result2;
                }

                bool isOk = decimal.TryParse(result1, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out resultDecimal);
                if (isOk)
                {
                    result = resultDecimal;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits each cell key on '-', so "Orders.Cell-3-5-TextBox" gives column 3 and a count of
        /// at least 4. It returns -1 when the table has no cell keys. A non-numeric second part
        /// throws from int.Parse.
        /// </summary>
        public int GetTableColumnsCount(string tableName)
        {
            int result = -1;

            foreach (string dataKey in data.Keys)
            {
                if (dataKey.StartsWith(tableName + ".Cell"))
                {
                    string[] splitedKey = dataKey.Split('-');
                    int columnIndex = int.Parse(splitedKey[1]);
                    result = Math.Max(result, columnIndex + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the third dash part as the row index. TryParse skips keys such as
        /// "Orders.Cell-3-SingleSelection", whose third part is not a number. It returns -1 when
        /// nothing matches.
        /// </summary>
        public int GetTableRowsCount(string tableName)
        {
            int result = -1;

            foreach (string dataKey in data.Keys)
            {
                if (dataKey.StartsWith(tableName + ".Cell"))
                {
                    string[] splitedKey = dataKey.Split('-');
                    if (int.TryParse(splitedKey[2], out int rowIndex))
                        result = Math.Max(result, rowIndex + 1);
                }
            }
            return result;
        }

        private string FixFdfValue(string value)
        {
            var win1252 = Encoding.GetEncoding(1252);
            var utf8 = Encoding.UTF8;
            Encoding.Convert(win1252, utf8, utf8.GetBytes(value));
            return value.Substring(1, value.Length - (value.EndsWith("\\)") ? 1 : 2)).Replace("\\(", "(").Replace("\\)", ")");
        }

        /// <summary>
        /// Scans for "/Fields[" and then for each "&lt;&lt;/T(" entry. It reads the name string
        /// and, if ")/V" follows, either an array of strings "[(a)(b)]" or one string "(v)". Every
        /// value is added under the decoded name, so array entries become a list.
        /// </summary>
        private void ParseFDF(byte[] xfdf)
        {
            for (int i = 0; i < xfdf.Length; i++)
            {
                if (BytesEquals(FieldsTag, xfdf, i))
                {
                    i += FieldsTag.Length;
                    for (; i < xfdf.Length; i++)
                    {
                        if (BytesEquals(BeginFieldTag, xfdf, i))
                        {
                            List<byte> fieldName = new List<byte>();
                            List<List<byte>> valuesName = new List<List<byte>>();

                            // Leaves i on the "(" of the name, because ParseValue steps past the
                            // opening delimiter before it reads.
                            i += BeginFieldTag.Length - 1;

                            // ParseValue returns the index of the closing ")", which is where the
                            // ")/V" check has to begin.
                            i = ParseValue(fieldName, xfdf, i);

                            if (BytesEquals(BeginValueTag, xfdf, i))
                            {
                                // Steps over ")/V" onto the value's first byte, which is "[" for
                                // an array or "(" for a string.
                                i += 3;
                                if (i < xfdf.Length && xfdf[i] == OpenSBracketTag)
                                {
                                    // Each pass moves to the byte after the previous ")" (the next
                                    // "(") and reads one string, so "[(A)(B)]" gives "A" and "B".
                                    // Strings are expected to sit right next to each other.
                                    while (i + 1 < xfdf.Length && xfdf[i + 1] != CloseSBracketTag)
                                    {
                                        i += 1;
                                        List<byte> elemValue = new List<byte>();
                                        i = ParseValue(elemValue, xfdf, i);
                                        valuesName.Add(elemValue);
                                    }
                                }
                                else
                                {
                                    List<byte> value = new List<byte>();
                                    // The +1 moves past the closing ")". In
                                    // "<</T(Name)/V(Bob)>>]>>>>", i then sits on the first ">",
                                    // and the end check at i+2 finds "]>>>>".
                                    i = ParseValue(value, xfdf, i) + 1;
                                    valuesName.Add(value);
                                }

                                string fieldNameString = EncodeFDFValue(fieldName);

                                foreach (var valueName in valuesName)
                                {
                                    AddValue(fieldNameString, EncodeFDFValue(valueName));
                                }
                            }

                            if (BytesEquals(CloseFieldsTag, xfdf, i + 2))
                                return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A leading FE FF byte-order mark selects UTF-16BE, and a decoded U+FEFF is dropped, so
        /// bytes FE FF 00 41 give "A". All other strings are read as UTF-8.
        /// </summary>
        private string EncodeFDFValue(List<byte> bytesList)
        {
            byte[] bytes = bytesList.ToArray();
            if (bytes.Length > 1 && bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                string s = System.Text.Encoding.BigEndianUnicode.GetString(bytes);
                if (s.Length > 0 && s[0] == 0xFEFF)
                    return s.Substring(1);
                return s;
            }
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Starts one byte after pos and collects bytes up to an unescaped ")". It returns that
        /// bracket's index, or the array length if none is found.
        /// </summary>
        private int ParseValue(List<byte> value, byte[] xfdf, int pos)
        {
            byte[] tagToRemove = Encoding.ASCII.GetBytes("\\\\");
            pos += 1;

            while (pos < xfdf.Length && (CloseBracketTag != xfdf[pos] || BytesEquals(CloseBracketSlTag, xfdf, pos - 1)))
            {
                // For "\)", "\(" and "\\", the backslash is skipped and the following byte is
                // stored, so "(a\)b)" yields "a)b".
                if (BytesEquals(CloseBracketSlTag, xfdf, pos) || BytesEquals(OpenBracketSlTag, xfdf, pos) || BytesEquals(tagToRemove, xfdf, pos))
                {
                    pos += 1;
                }
                value.Add(xfdf[pos++]);
            }

            return pos;
        }

        private bool BytesEquals(byte[] subBytes, byte[] bytes, int pos)
        {
            // A pattern that would start before the array or run past its end counts as no match
            // rather than throwing, which makes look-ahead and look-behind checks near the edges
            // safe.
            if (pos < 0 || pos > bytes.Length - subBytes.Length)
                return false;

            for (int i = 0; i < subBytes.Length; i++)
            {
                if (subBytes[i] != bytes[pos + i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the XFDF "fields" element using the XFDF namespace. Each top-level field's "value"
        /// children are stored under its name, and child fields are stored as "parent.child". A
        /// grandchild field whose first child is a "value" is stored as "parent.child.Text". Deeper
        /// levels are not read.
        /// </summary>
        private void ParseXML(string xml)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);
            ns.AddNamespace("a", "http://ns.adobe.com/xfdf/");
            XmlElement xfdf = xmlDoc.DocumentElement;
            XmlNode fields = xfdf?.SelectSingleNode("a:fields", ns);
            XmlNodeList fieldNodes = fields?.SelectNodes("a:field", ns);
            foreach (XmlNode fieldNode in fieldNodes)
            {
                string name = fieldNode.Attributes.GetNamedItem("name").Value;

                XmlNodeList valueNodes = fieldNode.SelectNodes("a:value", ns);
                foreach (XmlNode valueNode in valueNodes)
                {
                    AddValue(name, valueNode.InnerText);
                }

                XmlNodeList subFieldNodes = fieldNode.SelectNodes("a:field", ns);
                foreach (XmlNode subNode in subFieldNodes)
                {
                    string subName = subNode.Attributes["name"].Value;

                    foreach (XmlNode subNode2 in subNode.ChildNodes)
                    {
                        if (subNode2.Name == "value")
                        {
                            AddValue(name + "." + subName, subNode2.InnerText);
                        }
                        else if (subNode2.Name == "field" && subNode2.ChildNodes.Count > 0 && subNode2.ChildNodes[0].Name == "value")
                        {
                            // InnerText joins the text of every node under that grandchild field.
                            AddValue(name + "." + subName + ".Text", subNode2.InnerText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first value for a name is stored as a plain string. The second one wraps both into a
        /// list, with the earlier value first, and later values are appended. So "A", "B", "C" give
        /// ["A","B","C"].
        /// </summary>
        private void AddValue(string name, string value)
        {
            if (!data.ContainsKey(name))
            {
                data[name] = value;
                return;
            }

            // The pattern variable reuses the existing list; otherwise a new list is seeded with
            // the string already stored.
            if (!(data[name] is List<string> values))
            {
                values = new List<string>();
                values.Add(data[name] as string);
                data[name] = values;
            }

            values.Add(value);
        }

        /// <summary>
        /// Tries the exact key first. Otherwise it takes the first key that starts with "name." or
        /// ends with ".name", so "Address" can resolve to "Address.City" and "City" can resolve to
        /// "Address.City". Which match wins among several depends on Hashtable order.
        /// </summary>
        private object GetData(string name)
        {
            if (data.ContainsKey(name))
            {
                return data[name];
            }
            else
            {
                string keyFind = data.Keys.Cast<string>().ToList().Find(k => k.StartsWith(name + ".") || k.EndsWith("." + name));
                if (keyFind == null)
                    return null;

                return data[keyFind];
            }
        }

        /// <summary>
        /// A list gives its first element, and an empty list gives null; other objects give their
        /// ToString text.
        /// </summary>
        private string GetValueAsString(string name)
        {
            object value = GetData(name);

            if (value is List<string>)
            {
                if ((value as List<string>).Count <= 0)
                    return null;

                return (value as List<string>)[0];
            }
            else if (value is string)
            {
                return value as string;
            }

            return value?.ToString();
        }

        /// <summary>
        /// A stored List&lt;string&gt; is returned as the same instance, so changing the result
        /// changes the table. A JArray is converted to strings, a scalar is wrapped in a one-item
        /// list, and a missing value gives null.
        /// </summary>
        private List<string> GetValueAsList(string name)
        {
            object value = GetData(name);

            if (value is List<string>)
            {
                return (value as List<string>);
            }
            else if (value is JArray)
            {
                return (value as JArray).ToList().ConvertAll(t => t.ToString());
            }
            else if (value != null)
            {
                return new List<string> { value.ToString() };
            }
            return null;
        }

        /// <summary>
        /// Builds a result only for elements that have an exact or dotted matching key. Address and
        /// table elements add one entry per sub-key, keyed by the full dotted key, instead of one
        /// entry under the element name.
        /// </summary>
        public Hashtable ConvertData(StiForm form)
        {
            Hashtable values = new Hashtable();
            foreach (StiFormPage page in form.Pages)
            {
                page.AllElements.ForEach(element =>
                {

                    if (data.ContainsKey(element.Name) || data.Keys.Cast<string>().ToList().FindIndex(k => k.StartsWith(element.Name + ".") || k.EndsWith("." + element.Name)) >= 0)
                    {
                        // Every failure inside is swallowed, including Hashtable.Add throwing on a
                        // repeated key, so that element keeps whatever was already added and
                        // processing moves on.
                        try
                        {
                            // The first matching type check decides which getter is used.
                            if (element is StiTextBoxElement)
                                values.Add(element.Name, GetValueAsString(element.Name));
                            else if (element is StiNumberBoxElement)
                                values.Add(element.Name, GetDecimalValue(element.Name) ?? 0);
                            else if (element is StiMultipleSelectionElement)
                                values.Add(element.Name, GetMultipleSelectionValue(element.Name));
                            else if (element is StiComboBoxElement)
                                values.Add(element.Name, GetComboBoxValue(element.Name));
                            else if (element is StiListBoxElement)
                                values.Add(element.Name, GetListBoxValue(element.Name));
                            else if (element is StiSingleSelectionElement)
                                values.Add(element.Name, GetSingleSelectionValue(element.Name));
                            else if (element is StiMultipleSelectionElement)
                                values.Add(element.Name, GetMultipleSelectionValue(element.Name));
                            else if (element is StiCheckBoxElement)
                                values.Add(element.Name, GetCheckBoxValue(element.Name));
                            else if (element is StiDateTimeBoxElement)
                            {
                                // If the stored text fits neither date layout, the raw string is
                                // stored instead of a DateTime.
                                try
                                {
                                    values.Add(element.Name, GetDateTimeBoxValue(element.Name));
                                }
                                catch
                                {
                                    values.Add(element.Name, GetValueAsString(element.Name));
                                }
                            }
                            else if (element is StiAddressElement)
                            {
                                var Keys = data.Keys.Cast<string>().Where(k => k.StartsWith(element.Name + "."));
                                Keys.ToList().ForEach(k => values.Add(k, GetValueAsString(k)));
                            }
                            else if (element is StiTableElement)
                                {
                                var Keys = data.Keys.Cast<string>().Where(k => k.StartsWith(element.Name + "."));
                                Keys.ToList().ForEach(key =>
                                {
                                    // Table sub-keys are classified by the control type at the end
                                    // of the key, and keys that match none of the endings are left
                                    // out.
                                    if (key.EndsWith("CheckBox"))
                                        values.Add(key, GetCheckBoxValue(key));
                                    else if (key.EndsWith("ComboBox"))
                                        values.Add(key, GetComboBoxValue(key));
                                    else if (key.EndsWith("SingleSelection"))
                                        values.Add(key, GetValueAsString(key));
                                    else if (key.EndsWith("TextBox"))
                                        values.Add(key, GetValueAsString(key));
                                    else if (key.EndsWith("Label") || key.IndexOf("TotalsField") > 0)
                                    {
                                        // Label and total values become a decimal when they parse
                                        // after the comma replacement; otherwise, for example with
                                        // a currency prefix, the raw text is kept.
                                        var val = GetDecimalValue(key);
                                        values.Add(key, val != null ? (object)val : GetValueAsString(key));
                                    }
                                    else if (key.EndsWith("NumberBox"))
                                        values.Add(key, GetDecimalValue(key) ?? 0);
                                });
                            }
                        }
                        catch
                        {

                        }
                    }
                });
            }
            return values;
        }
        #endregion

        public StiPdfFormSubmission()
        {
        }

        /// <summary>
        /// Uses the given table directly in place of parsing. A null argument keeps the empty
        /// table, and a later ParseXFDF call clears whichever table is in use.
        /// </summary>
        public StiPdfFormSubmission(Hashtable data)
        {
            if (data != null)
                this.data = data;
        }
    }
}
