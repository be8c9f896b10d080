using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Stimulsoft.Base.Json2
{
    /// <summary>
    /// A small JSON reader that builds a plain object tree: an object becomes
    /// Dictionary&lt;string, object&gt;, an array List&lt;object&gt;, a number decimal (double when it
    /// does not fit), and true, false, null and strings their .NET values.
    /// </summary>
    internal static class JsonSerializer
    {
        #region class Reader
        private sealed class Reader
        {
            private readonly string text;
            private int index;

            public Reader(string text)
            {
                this.text = text;
            }

            private Exception Error(string message)
            {
                return new FormatException($"JSON: {message} at position {index}.");
            }

            private void SkipWhiteSpace()
            {
                while (index < text.Length && (text[index] == ' ' || text[index] == '\t' || text[index] == '\r' || text[index] == '\n' || text[index] == '\uFEFF'))
                {
                    index++;
                }
            }

            public object ReadDocument()
            {
                SkipWhiteSpace();
                if (index >= text.Length)
                    return null;

                var value = ReadValue();

                SkipWhiteSpace();
                if (index < text.Length)
                    throw Error("unexpected text after the value");

                return value;
            }

            private object ReadValue()
            {
                SkipWhiteSpace();
                if (index >= text.Length)
                    throw Error("unexpected end of text");

                var ch = text[index];
                switch (ch)
                {
                    case '{':
                        return ReadObject();

                    case '[':
                        return ReadArray();

                    case '"':
                        return ReadString();

                    case 't':
                        ReadWord("true");
                        return true;

                    case 'f':
                        ReadWord("false");
                        return false;

                    case 'n':
                        ReadWord("null");
                        return null;

                    default:
                        if (ch == '-' || (ch >= '0' && ch <= '9'))
                            return ReadNumber();

                        throw Error($"unexpected character '{ch}'");
                }
            }

            private void ReadWord(string word)
            {
                if (string.CompareOrdinal(text, index, word, 0, word.Length) != 0)
                    throw Error($"'{word}' expected");

                index += word.Length;
            }

            private Dictionary<string, object> ReadObject()
            {
                var dict = new Dictionary<string, object>();
                index++;

                SkipWhiteSpace();
                if (index < text.Length && text[index] == '}')
                {
                    index++;
                    return dict;
                }

                while (true)
                {
                    SkipWhiteSpace();
                    if (index >= text.Length || text[index] != '"')
                        throw Error("property name expected");

                    var name = ReadString();

                    SkipWhiteSpace();
                    if (index >= text.Length || text[index] != ':')
                        throw Error("':' expected");
                    index++;

                    // A repeated name keeps the last value.
                    dict[name] = ReadValue();

                    SkipWhiteSpace();
                    if (index >= text.Length)
                        throw Error("unexpected end of text");

                    if (text[index] == ',')
                    {
                        index++;
                        continue;
                    }

                    if (text[index] == '}')
                    {
                        index++;
                        return dict;
                    }

                    throw Error("',' or '}' expected");
                }
            }

            private List<object> ReadArray()
            {
                var list = new List<object>();
                index++;

                SkipWhiteSpace();
                if (index < text.Length && text[index] == ']')
                {
                    index++;
                    return list;
                }

                while (true)
                {
                    list.Add(ReadValue());

                    SkipWhiteSpace();
                    if (index >= text.Length)
                        throw Error("unexpected end of text");

                    if (text[index] == ',')
                    {
                        index++;
                        continue;
                    }

                    if (text[index] == ']')
                    {
                        index++;
                        return list;
                    }

                    throw Error("',' or ']' expected");
                }
            }

            private string ReadString()
            {
                index++;
                StringBuilder sb = null;
                var start = index;

                while (index < text.Length)
                {
                    var ch = text[index];
                    if (ch == '"')
                    {
                        var result = sb == null
                            ? text.Substring(start, index - start)
                            : sb.Append(text, start, index - start).ToString();

                        index++;
                        return result;
                    }

                    if (ch != '\\')
                    {
                        index++;
                        continue;
                    }

                    sb = sb ?? new StringBuilder();
                    sb.Append(text, start, index - start);

                    index++;
                    if (index >= text.Length)
                        break;

                    var escape = text[index++];
                    switch (escape)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;

                        case 'u':
                            if (index + 4 > text.Length ||
                                !int.TryParse(text.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var code))
                                throw Error("bad \\u escape");

                            sb.Append((char)code);
                            index += 4;
                            break;

                        default:
                            throw Error($"bad escape '\\{escape}'");
                    }

                    start = index;
                }

                throw Error("unterminated string");
            }

            private object ReadNumber()
            {
                var start = index;

                if (text[index] == '-')
                    index++;

                while (index < text.Length)
                {
                    var ch = text[index];
                    if ((ch >= '0' && ch <= '9') || ch == '.' || ch == 'e' || ch == 'E' || ch == '+' || ch == '-')
                        index++;
                    else
                        break;
                }

                var number = text.Substring(start, index - start);

                if (decimal.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var decimalValue))
                    return decimalValue;

                if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleValue))
                    return doubleValue;

                throw Error($"bad number '{number}'");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads a JSON text into an object tree; empty text gives null. Malformed text throws
        /// FormatException.
        /// </summary>
        public static object Deserialize(string text)
        {
            if (text == null)
                return null;

            return new Reader(text).ReadDocument();
        }
        #endregion
    }
}
