using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Typesets the LaTeX of a math formula into boxes and draws them through GDI: letters in italic, numbers, operators
    /// with their spacing, Greek letters and symbols, superscripts and subscripts, \frac, \sqrt, big operators with their
    /// limits, \left…\right delimiters, arrays and matrices, accents, \text and the functions (\sin, \log…).
    /// </summary>
    internal class StiMathFormulaLayout
    {
        #region class Box
        private abstract class Box
        {
            public float Width;
            public float Ascent;
            public float Descent;

            public abstract void Draw(Graphics g, Brush brush, float x, float baseline);
        }

        private class TextBox : Box
        {
            public string Text;
            public Font Font;

            public override void Draw(Graphics g, Brush brush, float x, float baseline)
            {
                g.DrawString(Text, Font, brush, x, baseline - Ascent, StringFormat.GenericTypographic);
            }
        }

        private class SpaceBox : Box
        {
            public override void Draw(Graphics g, Brush brush, float x, float baseline)
            {
            }
        }

        private class RowBox : Box
        {
            public List<Box> Items = new List<Box>();

            public void Measure()
            {
                Width = Items.Sum(i => i.Width);
                Ascent = Items.Count > 0 ? Items.Max(i => i.Ascent) : 0;
                Descent = Items.Count > 0 ? Items.Max(i => i.Descent) : 0;
            }

            public override void Draw(Graphics g, Brush brush, float x, float baseline)
            {
                foreach (var item in Items)
                {
                    item.Draw(g, brush, x, baseline);
                    x += item.Width;
                }
            }
        }

        /// <summary>
        /// Draws its parts at their offsets from its own origin (x right, y down from the baseline), and its lines.
        /// </summary>
        private class GroupBox : Box
        {
            public List<Tuple<Box, float, float>> Parts = new List<Tuple<Box, float, float>>();
            public List<PointF[]> Lines = new List<PointF[]>();
            public float LineWidth;

            public override void Draw(Graphics g, Brush brush, float x, float baseline)
            {
                foreach (var part in Parts)
                    part.Item1.Draw(g, brush, x + part.Item2, baseline + part.Item3);

                if (Lines.Count == 0) return;
                using (var pen = new Pen(brush, LineWidth) { LineJoin = LineJoin.Round })
                {
                    foreach (var line in Lines)
                        g.DrawLines(pen, line.Select(p => new PointF(x + p.X, baseline + p.Y)).ToArray());
                }
            }
        }
        #endregion

        #region Fields
        private readonly Graphics graphics;
        private readonly FontFamily family;
        private readonly FontStyle style;
        private readonly float baseSize;
        private readonly List<string> tokens = new List<string>();
        private int position;
        #endregion

        #region Methods
        /// <summary>
        /// Typesets the formula in the font (its size at the zoom) and draws it from the top left of the rectangle.
        /// </summary>
        public static SizeF Draw(Graphics g, string latex, Font font, float zoom, Brush brush, RectangleF rect)
        {
            var layout = new StiMathFormulaLayout(g, font, zoom, latex);
            var box = layout.ParseRow(layout.baseSize);
            box.Draw(g, brush, rect.X + layout.Em(layout.baseSize) * 0.1f, rect.Y + box.Ascent + layout.Em(layout.baseSize) * 0.1f);
            return new SizeF(box.Width, box.Ascent + box.Descent);
        }

        private float Em(float size)
        {
            return size * graphics.DpiY / 72f;
        }

        private float Axis(float size)
        {
            return Em(size) * 0.25f;
        }

        private void Tokenize(string latex)
        {
            for (var index = 0; index < latex.Length; index++)
            {
                var c = latex[index];
                if (c == '\\' && index + 1 < latex.Length)
                {
                    var end = index + 1;
                    if (char.IsLetter(latex[end]))
                    {
                        while (end < latex.Length && char.IsLetter(latex[end])) end++;
                    }
                    else end++;
                    tokens.Add(latex.Substring(index, end - index));
                    index = end - 1;
                }
                else if (c == '%')
                {
                    while (index < latex.Length && latex[index] != '\n') index++;
                }
                else
                    tokens.Add(c.ToString());
            }
        }

        private string Peek => position < tokens.Count ? tokens[position] : null;

        private string Next() => position < tokens.Count ? tokens[position++] : null;

        /// <summary>
        /// Reads the elements up to the end of the group (}, &amp;, \\, \right, \end) into a row.
        /// </summary>
        private RowBox ParseRow(float size)
        {
            var row = new RowBox();
            while (Peek != null && Peek != "}" && Peek != "&" && Peek != "\\\\" && Peek != "\\right" && Peek != "\\end")
            {
                var atom = ParseAtom(size, out var limits);
                if (atom == null) continue;

                // Scripts: beside the atom, or above and below a big operator that takes limits.
                Box sup = null, sub = null;
                while (Peek == "^" || Peek == "_" || Peek == "'")
                {
                    var token = Next();
                    if (token == "'")
                        sup = Text("′", size, FontStyle.Regular);
                    else if (token == "^")
                        sup = ParseArgument(size * 0.7f);
                    else
                        sub = ParseArgument(size * 0.7f);
                }
                row.Items.Add(sup == null && sub == null ? atom : limits ? Limits(atom, sup, sub, size) : Scripts(atom, sup, sub, size));
            }
            row.Measure();
            return row;
        }

        /// <summary>
        /// Reads a group in braces, or one element.
        /// </summary>
        private Box ParseArgument(float size)
        {
            if (Peek == "{")
            {
                Next();
                var row = ParseRow(size);
                if (Peek == "}") Next();
                return row;
            }
            var atom = ParseAtom(size, out _);
            return atom ?? new SpaceBox();
        }

        private string ReadGroupText()
        {
            var text = string.Empty;
            if (Peek != "{") return Next() ?? string.Empty;
            Next();
            var depth = 0;
            while (Peek != null && (Peek != "}" || depth > 0))
            {
                var token = Next();
                if (token == "{") depth++;
                if (token == "}") depth--;
                text += token.StartsWith("\\") && token.Length > 1 && !char.IsLetter(token[1]) ? token.Substring(1) : token;
            }
            Next();
            return text;
        }

        private Box ParseAtom(float size, out bool limits)
        {
            limits = false;
            var token = Next();
            if (token == null) return null;
            if (token == " " || token == "\t" || token == "\r" || token == "\n") return null;
            if (token == "{")
            {
                var row = ParseRow(size);
                if (Peek == "}") Next();
                return row;
            }
            if (token.Length == 1 && !token.StartsWith("\\"))
                return Character(token[0], size);

            var name = token.Substring(1);
            switch (name)
            {
                case "frac":
                case "dfrac":
                case "tfrac":
                    return Fraction(ParseArgument(size * 0.85f), ParseArgument(size * 0.85f), size);

                case "sqrt":
                    Box index = null;
                    if (Peek == "[")
                    {
                        Next();
                        var indexRow = new RowBox();
                        while (Peek != null && Peek != "]")
                        {
                            var item = ParseAtom(size * 0.55f, out _);
                            if (item != null) indexRow.Items.Add(item);
                        }
                        Next();
                        indexRow.Measure();
                        index = indexRow;
                    }
                    return Root(ParseArgument(size), index, size);

                case "left":
                    var left = Next();
                    var body = ParseRow(size);
                    var right = ".";
                    if (Peek == "\\right")
                    {
                        Next();
                        right = Next() ?? ".";
                    }
                    return Delimited(left, body, right, size);

                case "begin":
                    return Array(ReadGroupText(), size);

                case "text":
                case "mbox":
                case "textrm":
                    return Text(ReadGroupText(), size, FontStyle.Regular);

                case "mathrm":
                case "operatorname":
                case "mathbf":
                case "textbf":
                case "mathit":
                case "textit":
                    return Text(ReadGroupText(), size, name.EndsWith("bf") ? FontStyle.Bold : name.EndsWith("it") ? FontStyle.Italic : FontStyle.Regular);

                case "overline":
                case "bar":
                case "hat":
                case "widehat":
                case "vec":
                case "dot":
                case "tilde":
                case "underline":
                    return Accent(name, ParseArgument(size), size);

                case ",": return Space(size, 3f / 18);
                case ":":
                case ">": return Space(size, 4f / 18);
                case ";": return Space(size, 5f / 18);
                case " ": return Space(size, 6f / 18);
                case "!": return Space(size, -3f / 18);
                case "quad": return Space(size, 1);
                case "qquad": return Space(size, 2);

                case "displaystyle":
                case "textstyle":
                case "limits":
                case "nolimits":
                    return null;
            }

            if (BigOperators.TryGetValue(name, out var op))
            {
                limits = !name.Contains("int") || Peek == "\\limits";
                if (Peek == "\\limits" || Peek == "\\nolimits")
                    limits = Next() == "\\limits";
                return Text(op, size * 1.4f, FontStyle.Regular, -Axis(size * 1.4f) + Axis(size));
            }
            if (Functions.Contains(name))
            {
                var row = new RowBox();
                row.Items.Add(Text(name, size, FontStyle.Regular));
                row.Items.Add(Space(size, 2f / 18));
                row.Measure();
                limits = name == "lim" || name == "max" || name == "min" || name == "sup" || name == "inf";
                return row;
            }
            if (Symbols.TryGetValue(name, out var symbol))
                return Character(symbol[0], size, symbol.Length > 1 ? symbol.Substring(1) : null);

            // An escaped character (\{, \%, \#…), else the name of an unknown command as upright text.
            return Text(name, size, FontStyle.Regular);
        }

        /// <summary>
        /// A character: letters in italic, relations and binary operators with their spaces around.
        /// </summary>
        private Box Character(char c, float size, string kind = null)
        {
            if (c == '-') c = '−';
            if (kind == null)
                kind = "=<>≤≥≠≈≡→←⇒⇔∈⊂⊃".IndexOf(c) >= 0 ? "r" : "+−±×÷⋅∗∓∪∩".IndexOf(c) >= 0 ? "b" : null;

            var box = Text(c.ToString(), size, char.IsLetter(c) && c < 128 || c >= 'α' && c <= 'ω' ? FontStyle.Italic : FontStyle.Regular);
            if (kind == null || size < baseSize * 0.9f) return box;

            var row = new RowBox();
            row.Items.Add(Space(size, kind == "r" ? 5f / 18 : 4f / 18));
            row.Items.Add(box);
            row.Items.Add(Space(size, kind == "r" ? 5f / 18 : 4f / 18));
            row.Measure();
            return row;
        }

        private Box Text(string text, float size, FontStyle fontStyle, float shift = 0)
        {
            var font = new Font(family, Math.Max(1f, size), fontStyle | (style & FontStyle.Bold), GraphicsUnit.Point);
            var em = Em(size);
            var width = text.Length == 0 ? 0 : graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
            var ascent = em * family.GetCellAscent(font.Style) / family.GetEmHeight(font.Style);
            var descent = em * family.GetCellDescent(font.Style) / family.GetEmHeight(font.Style);

            // An italic letter leans over its box: a little room after it.
            if (fontStyle == FontStyle.Italic) width += em * 0.05f;
            if (shift == 0)
                return new TextBox { Text = text, Font = font, Width = width, Ascent = ascent, Descent = descent };

            var group = new GroupBox { Width = width, Ascent = ascent - shift, Descent = descent + shift };
            group.Parts.Add(Tuple.Create((Box)new TextBox { Text = text, Font = font, Width = width, Ascent = ascent, Descent = descent }, 0f, shift));
            return group;
        }

        private Box Space(float size, float ems)
        {
            return new SpaceBox { Width = Em(size) * ems };
        }

        private Box Scripts(Box atom, Box sup, Box sub, float size)
        {
            var em = Em(size);
            var group = new GroupBox();
            group.Parts.Add(Tuple.Create(atom, 0f, 0f));
            var supShift = sup == null ? 0 : Math.Max(em * 0.35f, atom.Ascent - sup.Ascent * 0.6f);
            var subShift = sub == null ? 0 : Math.Max(em * 0.2f, atom.Descent + sub.Ascent * 0.3f - em * 0.15f);
            if (sup != null) group.Parts.Add(Tuple.Create(sup, atom.Width, -supShift));
            if (sub != null) group.Parts.Add(Tuple.Create(sub, atom.Width, subShift));
            group.Width = atom.Width + Math.Max(sup?.Width ?? 0, sub?.Width ?? 0) + em * 0.05f;
            group.Ascent = Math.Max(atom.Ascent, sup == null ? 0 : supShift + sup.Ascent);
            group.Descent = Math.Max(atom.Descent, sub == null ? 0 : subShift + sub.Descent);
            return group;
        }

        private Box Limits(Box op, Box over, Box under, float size)
        {
            var gap = Em(size) * 0.1f;
            var width = Math.Max(op.Width, Math.Max(over?.Width ?? 0, under?.Width ?? 0));
            var group = new GroupBox { Width = width + gap * 2 };
            group.Parts.Add(Tuple.Create(op, gap + (width - op.Width) / 2, 0f));
            group.Ascent = op.Ascent;
            group.Descent = op.Descent;
            if (over != null)
            {
                group.Parts.Add(Tuple.Create(over, gap + (width - over.Width) / 2, -op.Ascent - gap - over.Descent));
                group.Ascent += gap + over.Ascent + over.Descent;
            }
            if (under != null)
            {
                group.Parts.Add(Tuple.Create(under, gap + (width - under.Width) / 2, op.Descent + gap + under.Ascent));
                group.Descent += gap + under.Ascent + under.Descent;
            }
            return group;
        }

        private Box Fraction(Box numerator, Box denominator, float size)
        {
            var em = Em(size);
            var gap = em * 0.15f;
            var axis = Axis(size);
            var width = Math.Max(numerator.Width, denominator.Width) + em * 0.2f;
            var group = new GroupBox { Width = width + em * 0.1f, LineWidth = Math.Max(1f, em * 0.05f) };
            group.Parts.Add(Tuple.Create(numerator, em * 0.05f + (width - numerator.Width) / 2, -axis - gap - numerator.Descent));
            group.Parts.Add(Tuple.Create(denominator, em * 0.05f + (width - denominator.Width) / 2, -axis + gap + denominator.Ascent));
            group.Lines.Add(new[] { new PointF(em * 0.05f, -axis), new PointF(em * 0.05f + width, -axis) });
            group.Ascent = axis + gap + numerator.Descent + numerator.Ascent;
            group.Descent = Math.Max(0, -axis + gap + denominator.Ascent + denominator.Descent);
            return group;
        }

        private Box Root(Box body, Box index, float size)
        {
            var em = Em(size);
            var gap = em * 0.12f;
            var top = -(body.Ascent + gap);
            var bottom = body.Descent;
            var sign = em * 0.55f;
            var indent = index != null ? Math.Max(0, index.Width - sign * 0.5f) : 0;
            var group = new GroupBox { Width = indent + sign + body.Width + em * 0.1f, Ascent = body.Ascent + gap * 2, Descent = bottom, LineWidth = Math.Max(1f, em * 0.05f) };
            group.Parts.Add(Tuple.Create(body, indent + sign, 0f));
            group.Lines.Add(new[]
            {
                new PointF(indent, (top + bottom) / 2 + em * 0.05f), new PointF(indent + sign * 0.25f, (top + bottom) / 2),
                new PointF(indent + sign * 0.55f, bottom), new PointF(indent + sign, top), new PointF(group.Width, top)
            });
            if (index != null)
            {
                group.Parts.Add(Tuple.Create(index, 0f, (top + bottom) / 2 - index.Descent - em * 0.05f));
                group.Ascent = Math.Max(group.Ascent, -((top + bottom) / 2 - index.Descent - em * 0.05f) + index.Ascent);
            }
            return group;
        }

        /// <summary>
        /// A body between delimiters as tall as it is (\left( … \right), \left. … \right|).
        /// </summary>
        private Box Delimited(string left, Box body, string right, float size)
        {
            var em = Em(size);
            var axis = Axis(size);
            var half = Math.Max(body.Ascent - axis, body.Descent + axis) + em * 0.1f;
            var group = new GroupBox { LineWidth = Math.Max(1f, em * 0.06f) };
            var x = 0f;
            x += Delimiter(group, left, x, -axis - half, -axis + half, em, true);
            group.Parts.Add(Tuple.Create(body, x, 0f));
            x += body.Width;
            x += Delimiter(group, right, x, -axis - half, -axis + half, em, false);
            group.Width = x;
            group.Ascent = Math.Max(body.Ascent, axis + half);
            group.Descent = Math.Max(body.Descent, half - axis);
            return group;
        }

        /// <summary>
        /// Draws a delimiter of the height from top to bottom as lines and curves; returns its width.
        /// </summary>
        private static float Delimiter(GroupBox group, string delimiter, float x, float top, float bottom, float em, bool left)
        {
            var width = em * 0.35f;
            var middle = (top + bottom) / 2;
            float near = left ? x + width * 0.8f : x + width * 0.2f, far = left ? x + width * 0.25f : x + width * 0.75f;
            switch (delimiter?.TrimStart('\\'))
            {
                case "(":
                case ")":
                    var points = new List<PointF>();
                    for (var step = 0; step <= 16; step++)
                    {
                        var t = step / 16f * 2 - 1;
                        points.Add(new PointF(near + (far - near) * (1 - t * t), middle + t * (bottom - top) / 2));
                    }
                    group.Lines.Add(points.ToArray());
                    return width;

                case "[":
                case "]":
                    group.Lines.Add(new[] { new PointF(near, top), new PointF(far, top), new PointF(far, bottom), new PointF(near, bottom) });
                    return width;

                case "{":
                case "}":
                case "lbrace":
                case "rbrace":
                    var tip = left ? far - width * 0.2f : far + width * 0.2f;
                    group.Lines.Add(new[]
                    {
                        new PointF(near, top), new PointF((near + far) / 2, top + em * 0.1f), new PointF((near + far) / 2, middle - em * 0.1f),
                        new PointF(tip, middle), new PointF((near + far) / 2, middle + em * 0.1f), new PointF((near + far) / 2, bottom - em * 0.1f),
                        new PointF(near, bottom)
                    });
                    return width;

                case "|":
                case "vert":
                    group.Lines.Add(new[] { new PointF(x + width / 2, top), new PointF(x + width / 2, bottom) });
                    return width;

                case "langle":
                case "rangle":
                case "<":
                case ">":
                    group.Lines.Add(new[] { new PointF(near, top), new PointF(far, middle), new PointF(near, bottom) });
                    return width;

                default:
                    return em * 0.05f;
            }
        }

        /// <summary>
        /// An array or a matrix (\begin{array}{lcr}, matrix, pmatrix, bmatrix, vmatrix, Bmatrix, cases): the cells in rows
        /// and columns, centered on the axis, between the delimiters of the kind.
        /// </summary>
        private Box Array(string kind, float size)
        {
            var alignment = kind == "array" ? ReadGroupText().Replace("|", "") : kind == "cases" ? "ll" : string.Empty;
            var rows = new List<List<Box>>();
            var cells = new List<Box>();
            while (Peek != null)
            {
                cells.Add(ParseRow(size));
                var token = Next();
                if (token == "&") continue;
                rows.Add(cells);
                cells = new List<Box>();
                if (token == "\\end" || token == null)
                {
                    ReadGroupText();
                    break;
                }
            }

            var em = Em(size);
            var columns = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            var widths = Enumerable.Range(0, columns).Select(c => rows.Where(r => c < r.Count).Max(r => r[c].Width)).ToList();
            var group = new GroupBox();
            var heights = rows.Select(r => Tuple.Create(r.Max(c => c.Ascent), r.Max(c => c.Descent))).ToList();
            var total = heights.Sum(h => h.Item1 + h.Item2) + em * 0.25f * Math.Max(0, rows.Count - 1);
            var y = -Axis(size) - total / 2;
            for (var r = 0; r < rows.Count; r++)
            {
                y += heights[r].Item1;
                var x = em * 0.2f;
                for (var c = 0; c < rows[r].Count; c++)
                {
                    var align = c < alignment.Length ? alignment[c] : 'c';
                    var offset = align == 'l' ? 0 : align == 'r' ? widths[c] - rows[r][c].Width : (widths[c] - rows[r][c].Width) / 2;
                    group.Parts.Add(Tuple.Create(rows[r][c], x + offset, y));
                    x += widths[c] + em * 0.8f;
                }
                y += heights[r].Item2 + em * 0.25f;
            }
            group.Width = widths.Sum() + em * 0.8f * Math.Max(0, columns - 1) + em * 0.4f;
            group.Ascent = Axis(size) + total / 2;
            group.Descent = total / 2 - Axis(size);

            switch (kind)
            {
                case "pmatrix": return Delimited("(", group, ")", size);
                case "bmatrix": return Delimited("[", group, "]", size);
                case "vmatrix": return Delimited("|", group, "|", size);
                case "Bmatrix": return Delimited("{", group, "}", size);
                case "cases": return Delimited("{", group, ".", size);
                default: return group;
            }
        }

        private Box Accent(string name, Box body, float size)
        {
            var em = Em(size);
            var gap = em * 0.1f;
            var group = new GroupBox { Width = body.Width, Ascent = body.Ascent + gap * 2.5f, Descent = body.Descent, LineWidth = Math.Max(1f, em * 0.05f) };
            group.Parts.Add(Tuple.Create(body, 0f, 0f));
            float top = -body.Ascent - gap, left = body.Width * 0.1f, right = body.Width * 0.9f, middle = body.Width / 2;
            switch (name)
            {
                case "underline":
                    group.Lines.Add(new[] { new PointF(0, body.Descent + gap), new PointF(body.Width, body.Descent + gap) });
                    group.Ascent = body.Ascent;
                    group.Descent = body.Descent + gap * 2;
                    break;

                case "hat":
                case "widehat":
                    group.Lines.Add(new[] { new PointF(left, top), new PointF(middle, top - gap * 1.5f), new PointF(right, top) });
                    break;

                case "vec":
                    group.Lines.Add(new[] { new PointF(left, top), new PointF(right, top) });
                    group.Lines.Add(new[] { new PointF(right - gap, top - gap * 0.7f), new PointF(right, top), new PointF(right - gap, top + gap * 0.7f) });
                    break;

                case "dot":
                    group.Lines.Add(new[] { new PointF(middle - gap * 0.3f, top - gap * 0.5f), new PointF(middle + gap * 0.3f, top - gap * 0.5f) });
                    break;

                case "tilde":
                    group.Lines.Add(new[] { new PointF(left, top), new PointF(left + (right - left) / 3, top - gap), new PointF(left + (right - left) * 2 / 3, top), new PointF(right, top - gap) });
                    break;

                default:
                    group.Lines.Add(new[] { new PointF(0, top), new PointF(body.Width, top) });
                    break;
            }
            return group;
        }
        #endregion

        #region Tables
        private static readonly Dictionary<string, string> BigOperators = new Dictionary<string, string>
        {
            ["sum"] = "∑", ["prod"] = "∏", ["coprod"] = "∐", ["int"] = "∫", ["iint"] = "∬", ["iiint"] = "∭", ["oint"] = "∮",
            ["bigcup"] = "⋃", ["bigcap"] = "⋂", ["bigvee"] = "⋁", ["bigwedge"] = "⋀", ["bigoplus"] = "⊕", ["bigotimes"] = "⊗"
        };

        private static readonly HashSet<string> Functions = new HashSet<string>
        {
            "sin", "cos", "tan", "cot", "sec", "csc", "arcsin", "arccos", "arctan", "sinh", "cosh", "tanh", "coth", "log", "ln", "lg",
            "exp", "lim", "max", "min", "sup", "inf", "det", "dim", "ker", "arg", "deg", "gcd", "hom", "Pr", "mod"
        };

        /// <summary>
        /// The symbols of the commands; a second character "r" marks a relation, "b" a binary operator.
        /// </summary>
        private static readonly Dictionary<string, string> Symbols = new Dictionary<string, string>
        {
            ["alpha"] = "α", ["beta"] = "β", ["gamma"] = "γ", ["delta"] = "δ", ["epsilon"] = "ϵ", ["varepsilon"] = "ε", ["zeta"] = "ζ",
            ["eta"] = "η", ["theta"] = "θ", ["vartheta"] = "ϑ", ["iota"] = "ι", ["kappa"] = "κ", ["lambda"] = "λ", ["mu"] = "μ",
            ["nu"] = "ν", ["xi"] = "ξ", ["pi"] = "π", ["varpi"] = "ϖ", ["rho"] = "ρ", ["varrho"] = "ϱ", ["sigma"] = "σ",
            ["varsigma"] = "ς", ["tau"] = "τ", ["upsilon"] = "υ", ["phi"] = "ϕ", ["varphi"] = "φ", ["chi"] = "χ", ["psi"] = "ψ",
            ["omega"] = "ω", ["Gamma"] = "Γ", ["Delta"] = "Δ", ["Theta"] = "Θ", ["Lambda"] = "Λ", ["Xi"] = "Ξ", ["Pi"] = "Π",
            ["Sigma"] = "Σ", ["Upsilon"] = "Υ", ["Phi"] = "Φ", ["Psi"] = "Ψ", ["Omega"] = "Ω",
            ["pm"] = "±b", ["mp"] = "∓b", ["times"] = "×b", ["div"] = "÷b", ["cdot"] = "⋅b", ["ast"] = "∗b", ["star"] = "⋆b",
            ["circ"] = "∘b", ["bullet"] = "•b", ["cup"] = "∪b", ["cap"] = "∩b", ["setminus"] = "∖b", ["wedge"] = "∧b", ["vee"] = "∨b",
            ["oplus"] = "⊕b", ["otimes"] = "⊗b",
            ["leq"] = "≤r", ["le"] = "≤r", ["geq"] = "≥r", ["ge"] = "≥r", ["neq"] = "≠r", ["ne"] = "≠r", ["approx"] = "≈r",
            ["equiv"] = "≡r", ["sim"] = "∼r", ["simeq"] = "≃r", ["cong"] = "≅r", ["propto"] = "∝r", ["ll"] = "≪r", ["gg"] = "≫r",
            ["in"] = "∈r", ["notin"] = "∉r", ["ni"] = "∋r", ["subset"] = "⊂r", ["supset"] = "⊃r", ["subseteq"] = "⊆r",
            ["supseteq"] = "⊇r", ["perp"] = "⊥r", ["parallel"] = "∥r", ["mid"] = "∣r",
            ["to"] = "→r", ["rightarrow"] = "→r", ["leftarrow"] = "←r", ["gets"] = "←r", ["leftrightarrow"] = "↔r",
            ["Rightarrow"] = "⇒r", ["Leftarrow"] = "⇐r", ["Leftrightarrow"] = "⇔r", ["uparrow"] = "↑r", ["downarrow"] = "↓r",
            ["updownarrow"] = "↕r", ["Uparrow"] = "⇑r", ["Downarrow"] = "⇓r", ["mapsto"] = "↦r", ["longrightarrow"] = "⟶r",
            ["longleftarrow"] = "⟵r", ["longleftrightarrow"] = "⟷r", ["Longrightarrow"] = "⟹r", ["Longleftarrow"] = "⟸r",
            ["implies"] = "⟹r", ["iff"] = "⟺r", ["nearrow"] = "↗r", ["searrow"] = "↘r", ["swarrow"] = "↙r", ["nwarrow"] = "↖r",
            ["hookrightarrow"] = "↪r", ["hookleftarrow"] = "↩r", ["rightleftharpoons"] = "⇌r",
            ["neg"] = "¬", ["lnot"] = "¬", ["forall"] = "∀", ["exists"] = "∃", ["nexists"] = "∄", ["emptyset"] = "∅",
            ["varnothing"] = "∅", ["infty"] = "∞", ["partial"] = "∂", ["nabla"] = "∇", ["prime"] = "′", ["angle"] = "∠",
            ["ldots"] = "…", ["dots"] = "…", ["cdots"] = "⋯", ["vdots"] = "⋮", ["ddots"] = "⋱", ["hbar"] = "ℏ", ["ell"] = "ℓ",
            ["Re"] = "ℜ", ["Im"] = "ℑ", ["aleph"] = "ℵ", ["wp"] = "℘", ["degree"] = "°", ["langle"] = "⟨", ["rangle"] = "⟩",
            ["lfloor"] = "⌊", ["rfloor"] = "⌋", ["lceil"] = "⌈", ["rceil"] = "⌉", ["|"] = "‖", ["backslash"] = "\\",
            ["triangle"] = "△", ["square"] = "□", ["clubsuit"] = "♣", ["diamondsuit"] = "♢", ["heartsuit"] = "♡", ["spadesuit"] = "♠"
        };
        #endregion

        private StiMathFormulaLayout(Graphics graphics, Font font, float zoom, string latex)
        {
            this.graphics = graphics;
            this.family = font.FontFamily;
            this.style = font.Style;
            this.baseSize = font.SizeInPoints * zoom;
            Tokenize(latex ?? string.Empty);
        }
    }
}
