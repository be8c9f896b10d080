/*
 * Turns Markdown text into a Markdig syntax tree in one of two ways. Parse uses a pipeline with no
 * extensions. ParseExtended first rewrites the source text, then parses it with a pipeline that
 * adds tables, task lists, footnotes, definition lists, extra emphasis, autolinks and typographic
 * quotes. The rewrites turn "^(text)" into "^text^" and widen definition markers outside fenced
 * code.
 */
using System.Text.RegularExpressions;

using Markdig;
using Markdig.Extensions.AutoLinks;
using Markdig.Extensions.EmphasisExtras;
using Markdig.Syntax;
using Markdig.Extensions.SmartyPants;

namespace Stimulsoft.Report.Markdown.Parsing;

/// <summary>
/// Parses Markdown source into a Markdig <see cref="MarkdownDocument"/>.
/// </summary>
public static class StiBlockParser
{
    private static readonly MarkdownPipeline specPipeline = new MarkdownPipelineBuilder().Build();

    private static readonly MarkdownPipeline extendedPipeline = new MarkdownPipelineBuilder()
        .UseAutoLinks()
        .UseTaskLists()
        .UsePipeTables()
        .UseEmphasisExtras(
            EmphasisExtraOptions.Strikethrough |
            EmphasisExtraOptions.Superscript |
            EmphasisExtraOptions.Subscript |
            EmphasisExtraOptions.Inserted |
            EmphasisExtraOptions.Marked)
        .UseFootnotes()
        .UseDefinitionLists()
        .UseSmartyPants()
        .Build();

    /// <summary>
    /// Matches "^(" followed by text with no ")" or newline and then ")"; the replacement keeps
    /// only the inner text between carets.
    /// </summary>
    private static readonly Regex parenSuperscript = new(@"\^\(([^)\n]+)\)", RegexOptions.Compiled);

    /// <summary>
    /// A line that has up to three leading spaces, then a colon, then one or two spaces before
    /// non-blank text.
    /// </summary>
    private static readonly Regex definitionMarker = new(@"^( {0,3}): {1,2}(?=\S)", RegexOptions.Compiled);

    private static readonly Regex codeFence = new(@"^ {0,3}(`{3,}|~{3,})(.*)$", RegexOptions.Compiled);

    [System.CLSCompliant(false)]
    public static MarkdownDocument Parse(string? markdown) => Markdig.Markdown.Parse(markdown ?? string.Empty, specPipeline);

    [System.CLSCompliant(false)]
    public static MarkdownDocument ParseExtended(string? markdown)
    {
        markdown ??= string.Empty;
        markdown = parenSuperscript.Replace(markdown, "^$1^");
        markdown = NormalizeDefinitionMarkers(markdown);

        return Markdig.Markdown.Parse(markdown, extendedPipeline);
    }

    /// <summary>
    /// Rewrites ":" markers that directly follow a non-blank line so the colon is followed by three
    /// spaces, keeping the leading indent. Example: "Term\n: Meaning" becomes "Term\n:   Meaning".
    /// </summary>
    private static string NormalizeDefinitionMarkers(string markdown)
    {
        if (markdown.IndexOf(':') < 0)
            return markdown;

        // Splitting on '\n' keeps any '\r' at line ends; the Trim calls below treat it as blank.
        var lines = markdown.Split('\n');
        var fenceChar = '\0';
        var fenceLen = 0;

        for (var i = 0; i < lines.Length; i++)
        {
            var line = lines[i];
            var match = codeFence.Match(line);
            if (match.Success)
            {
                var run = match.Groups[1].Value;
                // An opening fence records its character and length. A closing fence must use the
                // same character, be at least as long, and have nothing after it. Fence lines
                // themselves are never rewritten.
                if (fenceChar == '\0')
                {
                    fenceChar = run[0];
                    fenceLen = run.Length;
                }
                else if (run[0] == fenceChar && run.Length >= fenceLen && match.Groups[2].Value.Trim().Length == 0)
                {
                    fenceChar = '\0';
                }
                continue;
            }

            if (fenceChar == '\0' && i > 0 && lines[i - 1].Trim().Length > 0)
                lines[i] = definitionMarker.Replace(line, "$1:   ");
        }

        return string.Join("\n", lines);
    }
}
