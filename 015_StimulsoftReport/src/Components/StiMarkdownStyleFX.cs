/*
 * Defines named Markdown color presets that can draw a small preview of themselves and copy their
 * colors into a Markdown component. Each preset pairs a name and a dark flag with a
 * StiMarkdownColors instance. Any color a preset does not set keeps that class's default: the
 * light presets keep a Transparent background, and no preset changes the five callout colors.
 * DrawStyle paints bars in the heading, text and code colors beside the preset name.
 * SetStyleToComponent copies the colors, so the component never holds the preset's own instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components;

public sealed class StiMarkdownStyleFX : StiBaseStyle
{
    #region Properties

    public bool IsDark { get; }

    /// <summary>
    /// The constructor stores the given instance as is, so mutating a preset's Colors would affect
    /// every later SetStyleToComponent call.
    /// </summary>
    public StiMarkdownColors Colors { get; }

    #endregion

    #region Methods.Draw

    public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
    {
        // A zero-alpha background, such as the default Transparent, is filled with white instead.
        var background = Colors.Background.A > 0 ? Colors.Background : Color.White;
        using (var bg = new SolidBrush(background))
            g.FillRectangle(bg, rect);

        // Width and height are reduced by one because DrawRectangle with a one-pixel pen reaches
        // one pixel past the given size. The reduction keeps the border inside rect.
        using (var border = new Pen(Colors.Rule))
            g.DrawRectangle(border, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

        // Sizes scale with the rect. For a 200×40 rect: pad is 5, lineHeight is 3, and lineWidth
        // is min(66, 80) − 5 = 61. That gives a 30×6 heading bar, text bars 61 and 42 wide, and a
        // 24×6 code block.
        int pad = Math.Max(2, rect.Height / 8);
        int lineHeight = Math.Max(1, rect.Height / 12);
        int x = rect.X + pad;
        int y = rect.Y + pad;
        int lineWidth = Math.Min(rect.Width / 3, rect.Height * 2) - pad;

        FillLine(g, Colors.Heading, x, y, lineWidth / 2, lineHeight * 2);
        y += lineHeight * 3;
        
        FillLine(g, Colors.Text, x, y, lineWidth, lineHeight);
        y += lineHeight * 2;
        
        FillLine(g, Colors.Text, x, y, lineWidth * 7 / 10, lineHeight);
        y += lineHeight * 2;

        // The code bar is drawn over the code background. It is inset by lineHeight horizontally
        // and half of it vertically, and is narrower by twice lineHeight. With the numbers above,
        // it is 18×3 at offsets 3 and 1.
        FillLine(g, Colors.CodeBackground, x, y, lineWidth * 2 / 5, lineHeight * 2);
        FillLine(g, Colors.Code, x + lineHeight, y + lineHeight / 2, (lineWidth * 2 / 5) - (lineHeight * 2), lineHeight);

        // The name takes the space to the right of the bars. With the numbers above, it starts 71
        // pixels in and is 124 wide.
        var textRect = new Rectangle(x + lineWidth + pad, rect.Y, rect.Width - lineWidth - (pad * 3), rect.Height);

        using (var textBrush = new SolidBrush(Colors.Text))
        using (var font = new Font("Arial", 8f))
        using (var format = new StringFormat())
        {
            // The name stays on one vertically centered line and is cut with an ellipsis when it
            // does not fit.
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags |= StringFormatFlags.NoWrap;
            g.DrawString(Name, font, textBrush, textRect, format);
        }
    }

    /// <summary>
    /// Skips zero or negative sizes, which small rects produce. For example, a rect 12 wide and 40
    /// high gives lineWidth min(4, 80) − 5 = −1, so no bars are drawn.
    /// </summary>
    private static void FillLine(Graphics g, Color color, int x, int y, int width, int height)
    {
        if (width <= 0 || height <= 0) return;

        using (var brush = new SolidBrush(color))
            g.FillRectangle(brush, x, y, width, height);
    }

    #endregion

    #region Methods.IStiBaseStyle

    public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
    {
    }

    /// <summary>
    /// Only StiMarkdown components are affected; any other component returns at once. A missing
    /// Colors object is created first and then filled by CopyFrom. This gives the component its own
    /// values rather than a reference to the preset's instance.
    /// </summary>
    public override void SetStyleToComponent(StiComponent component)
    {
        var markdown = component as StiMarkdown;
        if (markdown == null) return;

        if (markdown.Colors == null)
            markdown.Colors = new StiMarkdownColors();

        markdown.Colors.CopyFrom(this.Colors);
    }

    #endregion

    #region Methods.Presets

    public StiMarkdownStyleFX(string name, bool isDark, StiMarkdownColors colors) : base(name)
    {
        this.IsDark = isDark;
        this.Colors = colors;
    }

    /// <summary>
    /// Static initializers run in textual order, so these presets exist before the All list further
    /// down collects them.
    /// </summary>
    public static StiMarkdownStyleFX GitHubLight { get; } = new StiMarkdownStyleFX("GitHub Light", false,
        new StiMarkdownColors
        {
            Text = StiColor.Get("24292E"),
            Heading = StiColor.Get("1A1A2E"),
            Link = StiColor.Get("0366D6"),
            Code = StiColor.Get("E36209"),
            CodeBackground = StiColor.Get("F6F8FA"),
            Quote = StiColor.Get("6A737D"),
            QuoteBar = StiColor.Get("DFE2E5"),
            Rule = StiColor.Get("E1E4E8"),
            Highlight = StiColor.Get("78FFF8C5")
        });

    /// <summary>
    /// Dark presets set Background explicitly, whereas light ones leave it Transparent, which
    /// DrawStyle previews as white.
    /// </summary>
    public static StiMarkdownStyleFX GitHubDark { get; } = new StiMarkdownStyleFX("GitHub Dark", true,
        new StiMarkdownColors
        {
            Text = StiColor.Get("C9D1D9"),
            Heading = StiColor.Get("58A6FF"),
            Link = StiColor.Get("58A6FF"),
            Code = StiColor.Get("FFA657"),
            CodeBackground = StiColor.Get("161B22"),
            Background = StiColor.Get("0D1117"),
            Quote = StiColor.Get("8B949E"),
            QuoteBar = StiColor.Get("30363D"),
            Rule = StiColor.Get("30363D"),
            Highlight = StiColor.Get("3CFFA657")
        });

    public static StiMarkdownStyleFX SolarizedLight { get; } = new StiMarkdownStyleFX("Solarized Light", false,
        new StiMarkdownColors
        {
            Text = StiColor.Get("586E75"),
            Heading = StiColor.Get("268BD2"),
            Link = StiColor.Get("268BD2"),
            Code = StiColor.Get("2AA198"),
            CodeBackground = StiColor.Get("EEE8D5"),
            Quote = StiColor.Get("839496"),
            QuoteBar = StiColor.Get("93A1A1"),
            Rule = StiColor.Get("EEE8D5"),
            Highlight = StiColor.Get("78B58900")
        });

    public static StiMarkdownStyleFX SolarizedDark { get; } = new StiMarkdownStyleFX("Solarized Dark", true,
        new StiMarkdownColors
        {
            Text = StiColor.Get("839496"),
            Heading = StiColor.Get("268BD2"),
            Link = StiColor.Get("268BD2"),
            Code = StiColor.Get("2AA198"),
            CodeBackground = StiColor.Get("073642"),
            Background = StiColor.Get("002B36"),
            Quote = StiColor.Get("657B83"),
            QuoteBar = StiColor.Get("586E75"),
            Rule = StiColor.Get("073642"),
            Highlight = StiColor.Get("3CB58900")
        });

    public static StiMarkdownStyleFX TomorrowLight { get; } = new StiMarkdownStyleFX("Tomorrow Light", false,
        new StiMarkdownColors
        {
            Text = StiColor.Get("4D4D4C"),
            Heading = StiColor.Get("4271AE"),
            Link = StiColor.Get("4271AE"),
            Code = StiColor.Get("718C00"),
            CodeBackground = StiColor.Get("EFEFEF"),
            Quote = StiColor.Get("8E908C"),
            QuoteBar = StiColor.Get("D6D6D6"),
            Rule = StiColor.Get("D6D6D6"),
            Highlight = StiColor.Get("78EAB700")
        });

    public static StiMarkdownStyleFX TomorrowNight { get; } = new StiMarkdownStyleFX("Tomorrow Night", true,
        new StiMarkdownColors
        {
            Text = StiColor.Get("D8DDE3"),
            Heading = StiColor.Get("5BC2A8"),
            Link = StiColor.Get("99C679"),
            Code = StiColor.Get("E5C87E"),
            CodeBackground = StiColor.Get("1E2127"),
            Background = StiColor.Get("272B33"),
            Quote = StiColor.Get("A0A4AB"),
            QuoteBar = StiColor.Get("3E4451"),
            Rule = StiColor.Get("3E4451"),
            Highlight = StiColor.Get("3CE5C87E")
        });

    /// <summary>
    /// All available Markdown style presets.
    /// </summary>
    public static IReadOnlyList<StiMarkdownStyleFX> All { get; } = new[]
    {
        GitHubLight, SolarizedLight, TomorrowLight,
        GitHubDark, SolarizedDark, TomorrowNight
    };

    #endregion
}
