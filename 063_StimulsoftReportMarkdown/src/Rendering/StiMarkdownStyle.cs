/*
 * Settings for Markdown rendering: font families and sizes, colors, and spacing lengths, all
 * freely settable. Scale makes a new style with the base font size multiplied by one factor and
 * every length by another. Ratios and colors are copied unchanged.
 */
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Presentation options for Markdown rendering.
/// </summary>
public sealed class StiMarkdownStyle
{
    /// <summary>
    /// Uses the same factor for fonts and spacing.
    /// </summary>
    public StiMarkdownStyle Scale(float spacingScale)
    {
        return Scale(spacingScale, spacingScale);
    }

    public StiMarkdownStyle Scale(float fontScale, float spacingScale)
    {
        // Only BaseFontSize uses fontScale. Offsets, paddings, indents and widths use
        // spacingScale. LineSpacing, HeadingScale and SuperSubscriptScale are copied as they are.
        // The HeadingScale array instance is shared, so changing its elements affects both styles.
        // Example: Scale(2, 0.5) gives a base size of 24 and a ListIndent of 10.
        return new StiMarkdownStyle
        {
            FontFamily = FontFamily,
            BaseFontSize = BaseFontSize * fontScale,
            HeadingScale = HeadingScale,
            BoldHeadings = BoldHeadings,
            CodeFontFamily = CodeFontFamily,
            TextColor = TextColor,
            HeadingColor = HeadingColor,
            CodeBackColor = CodeBackColor,
            CodeForeColor = CodeForeColor,
            BlockquoteBarColor = BlockquoteBarColor,
            BlockquoteTextColor = BlockquoteTextColor,
            RuleColor = RuleColor,
            LinkColor = LinkColor,
            ParagraphSpacing = ParagraphSpacing * spacingScale,
            LineSpacing = LineSpacing,
            ListIndent = ListIndent * spacingScale,
            CodePaddingH = CodePaddingH * spacingScale,
            CodePaddingV = CodePaddingV * spacingScale,
            BlockquoteIndent = BlockquoteIndent * spacingScale,
            BlockquoteBarWidth = BlockquoteBarWidth * spacingScale,
            ThematicRuleHeight = ThematicRuleHeight * spacingScale,
            TableCellPaddingH = TableCellPaddingH * spacingScale,
            TableCellPaddingV = TableCellPaddingV * spacingScale,
            CalloutNoteColor = CalloutNoteColor,
            CalloutTipColor = CalloutTipColor,
            CalloutImportantColor = CalloutImportantColor,
            CalloutWarningColor = CalloutWarningColor,
            CalloutCautionColor = CalloutCautionColor,
            CalloutBorderWidth = CalloutBorderWidth * spacingScale,
            CalloutPadding = CalloutPadding * spacingScale,
            HighlightColor = HighlightColor,
            SuperSubscriptScale = SuperSubscriptScale,
            SuperscriptOffset = SuperscriptOffset * spacingScale,
            SubscriptOffset = SubscriptOffset * spacingScale,
            DefinitionIndent = DefinitionIndent * spacingScale,
            DefinitionSpacing = DefinitionSpacing * spacingScale,
        };
    }
    public string FontFamily { get; set; } = "Segoe UI";

    public float BaseFontSize { get; set; } = 12f;

    /// <summary>
    /// Six multipliers, largest first.
    /// </summary>
    public float[] HeadingScale { get; set; } = { 2.0f, 1.6f, 1.3f, 1.1f, 1.0f, 0.9f };

    public bool BoldHeadings { get; set; } = true;

    public string CodeFontFamily { get; set; } = "Courier New";

    /// <summary>
    /// Used for normal runs, checkboxes, and every run kind not given its own color.
    /// </summary>
    public Color TextColor { get; set; } = Color.Black;

    public Color HeadingColor { get; set; } = Color.FromArgb(26, 26, 46);

    /// <summary>
    /// Also fills table header cells and code blocks behind text.
    /// </summary>
    public Color CodeBackColor { get; set; } = Color.FromArgb(246, 248, 250);

    public Color CodeForeColor { get; set; } = Color.FromArgb(36, 41, 46);

    public Color BlockquoteBarColor { get; set; } = Color.FromArgb(204, 204, 204);

    public Color BlockquoteTextColor { get; set; } = Color.FromArgb(106, 115, 125);

    /// <summary>
    /// Used for table cell borders and thematic rules.
    /// </summary>
    public Color RuleColor { get; set; } = Color.FromArgb(225, 228, 232);

    public Color LinkColor { get; set; } = Color.FromArgb(3, 102, 214);

    public float ParagraphSpacing { get; set; } = 6f;

    /// <summary>
    /// Copied unchanged by Scale.
    /// </summary>
    public float LineSpacing { get; set; } = 1.4f;

    public float ListIndent { get; set; } = 20f;

    public float CodePaddingH { get; set; } = 6f;

    public float CodePaddingV { get; set; } = 4f;

    /// <summary>
    /// Also gives the distance from the line start back to each blockquote bar.
    /// </summary>
    public float BlockquoteIndent { get; set; } = 16f;

    public float BlockquoteBarWidth { get; set; } = 4f;

    /// <summary>
    /// Thickness of the thematic rule line.
    /// </summary>
    public float ThematicRuleHeight { get; set; } = 1f;

    public float TableCellPaddingH { get; set; } = 8f;

    public float TableCellPaddingV { get; set; } = 4f;

    public Color CalloutNoteColor { get; set; } = Color.FromArgb(0, 120, 212);

    public Color CalloutTipColor { get; set; } = Color.FromArgb(0, 128, 0);

    public Color CalloutImportantColor { get; set; } = Color.FromArgb(128, 0, 128);

    public Color CalloutWarningColor { get; set; } = Color.FromArgb(200, 150, 0);

    public Color CalloutCautionColor { get; set; } = Color.FromArgb(200, 0, 0);

    public float CalloutBorderWidth { get; set; } = 3f;

    public float CalloutPadding { get; set; } = 8f;

    /// <summary>
    /// Alpha 100 lets text under a highlight stay visible.
    /// </summary>
    public Color HighlightColor { get; set; } = Color.FromArgb(100, 255, 255, 0);

    /// <summary>
    /// Copied unchanged by Scale.
    /// </summary>
    public float SuperSubscriptScale { get; set; } = 0.7f;

    /// <summary>
    /// Added to the text y; the negative value raises superscript runs.
    /// </summary>
    public float SuperscriptOffset { get; set; } = -4f;

    /// <summary>
    /// Positive value lowers subscript runs.
    /// </summary>
    public float SubscriptOffset { get; set; } = 2f;

    public float DefinitionIndent { get; set; } = 20f;

    public float DefinitionSpacing { get; set; } = 8f;

    /// <summary>
    /// One shared instance; changing its properties affects every user of Default.
    /// </summary>
    public static StiMarkdownStyle Default { get; } = new();
}
