using System;
using System.Collections.Generic;
using System.Drawing;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Splits a line of code into the tokens that the code editor colours: keywords, types,
    /// strings, comments, numbers, methods (a name before an opening parenthesis), names,
    /// whitespace and punctuation. The texts of the tokens of a line make up the whole line.
    /// Each language has its keywords, its line comment and its string quotes; a block comment
    /// (/* */) goes on over the next lines, which the caller tells by the state it passes.
    /// </summary>
    public sealed class StiLexer
    {
        #region Keywords
        private static readonly string[] csharpKeywords =
        {
            "abstract", "as", "base", "bool", "break", "byte", "case", "catch", "char", "checked", "class", "const",
            "continue", "decimal", "default", "delegate", "do", "double", "else", "enum", "event", "explicit", "extern",
            "false", "finally", "fixed", "float", "for", "foreach", "goto", "if", "implicit", "in", "int", "interface",
            "internal", "is", "lock", "long", "namespace", "new", "null", "object", "operator", "out", "override",
            "params", "private", "protected", "public", "readonly", "ref", "return", "sbyte", "sealed", "short",
            "sizeof", "stackalloc", "static", "string", "struct", "switch", "this", "throw", "true", "try", "typeof",
            "uint", "ulong", "unchecked", "unsafe", "ushort", "using", "var", "virtual", "void", "volatile", "while",
            "get", "set", "value", "partial", "async", "await", "region", "endregion", "nameof"
        };

        private static readonly string[] vbKeywords =
        {
            "AddHandler", "AddressOf", "And", "AndAlso", "As", "Boolean", "ByRef", "Byte", "ByVal", "Call", "Case", "Catch",
            "CBool", "CByte", "CChar", "CDate", "CDec", "CDbl", "Char", "CInt", "Class", "CLng", "CObj", "Const", "CShort",
            "CSng", "CStr", "CType", "Date", "Decimal", "Declare", "Default", "Delegate", "Dim", "DirectCast", "Do",
            "Double", "Each", "Else", "ElseIf", "End", "Enum", "Erase", "Error", "Event", "Exit", "False", "Finally", "For",
            "Friend", "Function", "Get", "GetType", "Global", "GoTo", "Handles", "If", "Implements", "Imports", "In",
            "Inherits", "Integer", "Interface", "Is", "IsNot", "Let", "Lib", "Like", "Long", "Loop", "Me", "Mod", "Module",
            "MustInherit", "MustOverride", "MyBase", "MyClass", "Namespace", "New", "Next", "Not", "Nothing", "Object",
            "Of", "On", "Option", "Optional", "Or", "OrElse", "Overloads", "Overridable", "Overrides", "ParamArray",
            "Partial", "Private", "Property", "Protected", "Public", "RaiseEvent", "ReadOnly", "ReDim", "Region",
            "RemoveHandler", "Resume", "Return", "Select", "Set", "Shadows", "Shared", "Short", "Single", "Static", "Step",
            "Stop", "String", "Structure", "Sub", "SyncLock", "Then", "Throw", "To", "True", "Try", "TryCast", "TypeOf",
            "Using", "When", "While", "With", "WithEvents", "WriteOnly", "Xor"
        };

        private static readonly string[] javaScriptKeywords =
        {
            "break", "case", "catch", "class", "const", "continue", "debugger", "default", "delete", "do", "else",
            "export", "extends", "false", "finally", "for", "function", "if", "import", "in", "instanceof", "let", "new",
            "null", "return", "super", "switch", "this", "throw", "true", "try", "typeof", "undefined", "var", "void",
            "while", "with", "yield", "async", "await"
        };

        private static readonly string[] sqlKeywords =
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "AVG", "BETWEEN", "BY", "CASE", "CAST", "COUNT", "CREATE",
            "CROSS", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXEC", "EXISTS", "FROM", "FULL", "GROUP",
            "HAVING", "IN", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "LIMIT", "MAX", "MIN", "NOT", "NULL",
            "OFFSET", "ON", "OR", "ORDER", "OUTER", "PROCEDURE", "RIGHT", "SELECT", "SET", "SUM", "TABLE", "THEN", "TOP",
            "UNION", "UPDATE", "VALUES", "VIEW", "WHEN", "WHERE", "WITH"
        };

        private static readonly string[] typeNames =
        {
            "Boolean", "Byte", "Char", "DateTime", "Decimal", "Double", "Guid", "Int16", "Int32", "Int64", "Math", "Object",
            "Single", "String", "TimeSpan", "Convert", "Color", "Image", "Array", "List", "Dictionary", "Exception",
            "StiReport", "StiText", "StiPage", "StiComponent", "StiDataSource", "StiVariable", "EventArgs"
        };
        #endregion

        #region Fields
        private HashSet<string> keywords;
        private HashSet<string> types;
        private string lineComment;
        private bool blockComments;
        private char[] quotes;
        private bool keyValueMode;
        #endregion

        #region Properties
        public Color KeywordColor { get; set; } = Color.Blue;

        public Color TypeColor { get; set; } = Color.FromArgb(43, 145, 175);

        public Color StringColor { get; set; } = Color.FromArgb(163, 21, 21);

        public Color CommentColor { get; set; } = Color.Green;

        public Color NumberColor { get; set; } = Color.DarkCyan;

        public Color MethodColor { get; set; } = Color.FromArgb(116, 83, 31);

        public Color DefaultColor { get; set; } = Color.Black;

        public Color PropertyColor { get; set; } = Color.Black;
        #endregion

        #region Methods
        public static StiLexer Create(StiCodeLanguage language)
        {
            var lexer = new StiLexer();
            var comparer = StringComparer.Ordinal;
            string[] words;
            switch (language)
            {
                case StiCodeLanguage.VB:
                case StiCodeLanguage.VBExpression:
                    words = vbKeywords;
                    comparer = StringComparer.OrdinalIgnoreCase;
                    lexer.lineComment = "'";
                    lexer.quotes = new[] { '"' };
                    break;

                case StiCodeLanguage.JavaScript:
                case StiCodeLanguage.JavaScriptExpression:
                    words = javaScriptKeywords;
                    lexer.lineComment = "//";
                    lexer.blockComments = true;
                    lexer.quotes = new[] { '"', '\'', '`' };
                    break;

                case StiCodeLanguage.SQL:
                    words = sqlKeywords;
                    comparer = StringComparer.OrdinalIgnoreCase;
                    lexer.lineComment = "--";
                    lexer.blockComments = true;
                    lexer.quotes = new[] { '\'', '"' };
                    break;

                case StiCodeLanguage.ConnectionString:
                    words = new string[0];
                    lexer.keyValueMode = true;
                    lexer.quotes = new[] { '"', '\'' };
                    break;

                default:
                    words = csharpKeywords;
                    lexer.lineComment = "//";
                    lexer.blockComments = true;
                    lexer.quotes = new[] { '"', '\'' };
                    break;
            }
            lexer.keywords = new HashSet<string>(words, comparer);
            lexer.types = new HashSet<string>(typeNames, StringComparer.Ordinal);
            return lexer;
        }

        /// <summary>
        /// Returns the keywords of the language.
        /// </summary>
        public static string[] GetKeywords(StiCodeLanguage language)
        {
            var lexer = Create(language);
            var words = new string[lexer.keywords.Count];
            lexer.keywords.CopyTo(words);
            return words;
        }

        /// <summary>
        /// Returns the tokens of the line; inBlockComment tells that the line starts inside a
        /// block comment.
        /// </summary>
        public List<StiSyntaxToken> TokenizeLine(string line, bool inBlockComment)
        {
            var tokens = new List<StiSyntaxToken>();
            if (string.IsNullOrEmpty(line)) return tokens;

            if (keyValueMode)
                return TokenizeKeyValues(line);

            var pos = 0;
            if (inBlockComment && blockComments)
            {
                var end = line.IndexOf("*/", StringComparison.Ordinal);
                var length = end < 0 ? line.Length : end + 2;
                tokens.Add(new StiSyntaxToken(line.Substring(0, length), CommentColor, StiTokenType.Comment));
                pos = length;
            }

            while (pos < line.Length)
            {
                var c = line[pos];
                var start = pos;

                if (char.IsWhiteSpace(c))
                {
                    while (pos < line.Length && char.IsWhiteSpace(line[pos])) pos++;
                    tokens.Add(new StiSyntaxToken(line.Substring(start, pos - start), DefaultColor, StiTokenType.Whitespace));
                }
                else if (lineComment != null && string.CompareOrdinal(line, pos, lineComment, 0, lineComment.Length) == 0)
                {
                    tokens.Add(new StiSyntaxToken(line.Substring(pos), CommentColor, StiTokenType.Comment));
                    pos = line.Length;
                }
                else if (blockComments && string.CompareOrdinal(line, pos, "/*", 0, 2) == 0)
                {
                    var end = line.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? line.Length : end + 2;
                    tokens.Add(new StiSyntaxToken(line.Substring(start, pos - start), CommentColor, StiTokenType.Comment));
                }
                else if (Array.IndexOf(quotes, c) >= 0)
                {
                    pos = SkipString(line, pos);
                    tokens.Add(new StiSyntaxToken(line.Substring(start, pos - start), StringColor, StiTokenType.String));
                }
                else if (char.IsDigit(c))
                {
                    while (pos < line.Length && (char.IsLetterOrDigit(line[pos]) || line[pos] == '.')) pos++;
                    tokens.Add(new StiSyntaxToken(line.Substring(start, pos - start), NumberColor, StiTokenType.Number));
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    pos++;
                    while (pos < line.Length && (char.IsLetterOrDigit(line[pos]) || line[pos] == '_')) pos++;
                    var word = line.Substring(start, pos - start);
                    tokens.Add(GetWordToken(word, line, pos));
                }
                else
                {
                    pos++;
                    tokens.Add(new StiSyntaxToken(c.ToString(), DefaultColor, StiTokenType.Punctuation));
                }
            }
            return tokens;
        }

        /// <summary>
        /// Returns whether the line after this one starts inside a block comment.
        /// </summary>
        public bool UpdateBlockCommentState(string line, bool currentState)
        {
            if (!blockComments || string.IsNullOrEmpty(line)) return currentState;

            var pos = 0;
            var state = currentState;
            while (pos < line.Length)
            {
                if (state)
                {
                    var end = line.IndexOf("*/", pos, StringComparison.Ordinal);
                    if (end < 0) return true;
                    state = false;
                    pos = end + 2;
                }
                else
                {
                    var c = line[pos];
                    if (lineComment != null && string.CompareOrdinal(line, pos, lineComment, 0, lineComment.Length) == 0)
                        return false;
                    if (string.CompareOrdinal(line, pos, "/*", 0, 2) == 0)
                    {
                        state = true;
                        pos += 2;
                    }
                    else if (Array.IndexOf(quotes, c) >= 0)
                        pos = SkipString(line, pos);
                    else pos++;
                }
            }
            return state;
        }

        private StiSyntaxToken GetWordToken(string word, string line, int end)
        {
            if (keywords.Contains(word.TrimStart('#', '@')))
                return new StiSyntaxToken(word, KeywordColor, StiTokenType.Keyword);

            var next = end;
            while (next < line.Length && line[next] == ' ') next++;
            if (next < line.Length && line[next] == '(')
                return new StiSyntaxToken(word, MethodColor, StiTokenType.Method);

            if (types.Contains(word))
                return new StiSyntaxToken(word, TypeColor, StiTokenType.Type);

            return new StiSyntaxToken(word, DefaultColor, StiTokenType.Identifier);
        }

        private static int SkipString(string line, int pos)
        {
            var quote = line[pos];
            var verbatim = pos > 0 && line[pos - 1] == '@';
            pos++;
            while (pos < line.Length)
            {
                if (!verbatim && line[pos] == '\\') pos += 2;
                else if (line[pos] == quote)
                {
                    if (verbatim && pos + 1 < line.Length && line[pos + 1] == quote) pos += 2;
                    else return pos + 1;
                }
                else pos++;
            }
            return line.Length;
        }

        /// <summary>
        /// A connection string: the keys take the keyword colour, the values the string colour.
        /// </summary>
        private List<StiSyntaxToken> TokenizeKeyValues(string line)
        {
            var tokens = new List<StiSyntaxToken>();
            var pos = 0;
            var inValue = false;
            while (pos < line.Length)
            {
                var start = pos;
                var c = line[pos];
                if (c == '=' || c == ';')
                {
                    inValue = c == '=';
                    pos++;
                    tokens.Add(new StiSyntaxToken(c.ToString(), DefaultColor, StiTokenType.Punctuation));
                }
                else if (inValue && Array.IndexOf(quotes, c) >= 0)
                {
                    pos = SkipString(line, pos);
                    tokens.Add(new StiSyntaxToken(line.Substring(start, pos - start), StringColor, StiTokenType.String));
                }
                else
                {
                    while (pos < line.Length && line[pos] != '=' && line[pos] != ';') pos++;
                    tokens.Add(inValue
                        ? new StiSyntaxToken(line.Substring(start, pos - start), StringColor, StiTokenType.String)
                        : new StiSyntaxToken(line.Substring(start, pos - start), KeywordColor, StiTokenType.Keyword));
                }
            }
            return tokens;
        }
        #endregion
    }
}
