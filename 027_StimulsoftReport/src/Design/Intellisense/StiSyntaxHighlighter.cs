/*
 * Wraps a language-specific StiLexer, sets its theme-dependent colors per token kind, and turns
 * lines into colored tokens. The constructor and SetLanguage each create a fresh lexer and reapply
 * the theme. Expression languages go through StiExpressionScanner, which splits a line into code
 * and non-code segments, and only the code segments reach the lexer. The static color helpers let
 * other code color type names to match the lexer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    public sealed class StiSyntaxHighlighter
    {
        public StiCodeLanguage Language { get; private set; }
        private StiLexer lexer;

        public Color KeywordColor  => this.lexer.KeywordColor;
        public Color TypeColor     => this.lexer.TypeColor;
        public Color StringColor   => this.lexer.StringColor;
        public Color CommentColor  => this.lexer.CommentColor;
        public Color NumberColor   => this.lexer.NumberColor;
        public Color MethodColor   => this.lexer.MethodColor;
        public Color DefaultColor  => this.lexer.DefaultColor;
        public Color PropertyColor => this.lexer.PropertyColor;

        /// <summary>
        /// Ordinal comparison is case-sensitive, so "Int" or "String" are not treated as built-in
        /// and get the type color.
        /// </summary>
        private static readonly HashSet<string> builtInTypeNames = new HashSet<string>(StringComparer.Ordinal)
        {
            "bool", "byte", "sbyte", "char", "decimal", "double", "float", "int", "uint",
            "long", "ulong", "short", "ushort", "object", "string", "void",
        };

        public static Color GetTypeColor()
        {
            return StiUX.IsDark
                ? Color.FromArgb(78, 201, 176)
                : Color.FromArgb(43, 145, 175);
        }

        public static Color GetKeywordColor()
        {
            return StiUX.IsDark
                ? Color.FromArgb(86, 156, 214)
                : Color.Blue;
        }

        /// <summary>
        /// Strips trailing "?" and "[]" repeatedly before the lookup, e.g. "int?[]" becomes "int?"
        /// and then "int", which gets the keyword color. "List&lt;int&gt;" keeps the type color,
        /// and so do null and empty input.
        /// </summary>
        public static Color GetTypeOrKeywordColor(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return GetTypeColor();

            string core = typeName;
            while (true)
            {
                if (core.EndsWith("?", StringComparison.Ordinal))
                {
                    core = core.Substring(0, core.Length - 1);
                }
                else if (core.EndsWith("[]", StringComparison.Ordinal))
                {
                    core = core.Substring(0, core.Length - 2);
                }
                else break;
            }

            return builtInTypeNames.Contains(core) ? GetKeywordColor() : GetTypeColor();
        }

        /// <summary>
        /// Reads StiUX.IsDark at call time, so a later theme switch is not picked up until this
        /// runs again. It overwrites any colors set directly on the lexer.
        /// </summary>
        public void ApplyTheme()
        {
            if (StiUX.IsDark)
            {
                // Keyword and type colors come from the static helpers so that
                // GetTypeOrKeywordColor matches what the lexer draws.
                this.lexer.KeywordColor  = GetKeywordColor();
                this.lexer.TypeColor     = GetTypeColor();
                this.lexer.StringColor   = Color.FromArgb(214, 157, 133);
                this.lexer.CommentColor  = Color.FromArgb(87, 166, 74);
                this.lexer.NumberColor   = Color.FromArgb(181, 206, 168);
                this.lexer.MethodColor   = Color.FromArgb(220, 220, 170);
                this.lexer.DefaultColor  = Color.FromArgb(212, 212, 212);
                this.lexer.PropertyColor = Color.FromArgb(212, 212, 212);
            }
            else
            {
                this.lexer.KeywordColor  = GetKeywordColor();
                this.lexer.TypeColor     = GetTypeColor();
                this.lexer.StringColor   = Color.FromArgb(163, 21, 21);
                this.lexer.CommentColor  = Color.Green;
                this.lexer.NumberColor   = Color.DarkCyan;
                this.lexer.MethodColor   = Color.FromArgb(116, 83, 31);
                this.lexer.DefaultColor  = Color.Black;
                this.lexer.PropertyColor = Color.Black;
            }
        }

        public List<StiSyntaxToken> TokenizeLine(string line, bool inBlockComment)
        {
            return this.lexer.TokenizeLine(line, inBlockComment);
        }

        /// <summary>
        /// inCode is passed by ref so the caller can carry the scanner's state into the next line.
        /// </summary>
        public List<StiSyntaxToken> TokenizeExpressionLine(string line, ref bool inCode)
        {
            var tokens = new List<StiSyntaxToken>();
            var segs = StiExpressionScanner.SplitLine(line, ref inCode);
            foreach (var seg in segs)
            {
                // Empty segments are skipped.
                if (seg.Length <= 0) continue;
                string text = line.Substring(seg.Start, seg.Length);
                if (seg.IsCode)
                {
                    // Each code segment is lexed with inBlockComment false, so a block comment
                    // never carries over into another segment or line here.
                    tokens.AddRange(this.lexer.TokenizeLine(text, false));
                }
                else
                {
                    // Non-code text becomes a single Identifier token in the default color,
                    // whatever it contains.
                    tokens.Add(new StiSyntaxToken(text, this.lexer.DefaultColor, StiTokenType.Identifier));
                }
            }
            return tokens;
        }

        public static bool IsExpression(StiCodeLanguage lang) =>
            lang == StiCodeLanguage.CSharpExpression ||
            lang == StiCodeLanguage.VBExpression ||
            lang == StiCodeLanguage.JavaScriptExpression;

        public static bool IsHighlightOnly(StiCodeLanguage lang) =>
            lang == StiCodeLanguage.ConnectionString;

        /// <summary>
        /// Returns the block-comment state after the line; callers pass it as inBlockComment when
        /// tokenizing the next line.
        /// </summary>
        public bool UpdateBlockCommentState(string line, bool currentState) =>
            this.lexer.UpdateBlockCommentState(line, currentState);

        public void SetLanguage(StiCodeLanguage lang)
        {
            this.Language = lang;
            this.lexer = StiLexer.Create(lang);
            this.ApplyTheme();
        }

        /// <summary>
        /// Returns the live lexer, so color changes made through it show in the color properties
        /// until the next ApplyTheme or SetLanguage.
        /// </summary>
        public StiLexer GetLexer() => this.lexer;

        public StiSyntaxHighlighter(StiCodeLanguage language = StiCodeLanguage.CSharp)
        {
            this.Language = language;
            this.lexer = StiLexer.Create(language);
            this.ApplyTheme();
        }
    }

    /// <summary>
    /// Holds one immutable run of text with its color and token kind, as produced by the tokenize
    /// methods.
    /// </summary>
    public struct StiSyntaxToken
    {
        public string Text { get; }
        public Color Color { get; }
        public StiTokenType TokenType { get; }

        public StiSyntaxToken(string text, Color color, StiTokenType tokenType)
        {
            this.Text = text;
            this.Color = color;
            this.TokenType = tokenType;
        }
    }
}
