/*
 * Defines two fixed colour palettes for the markdown text box editor: GitHubLight, which has a
 * white background, and TomorrowNight. Each palette sets a background, a foreground and six roles:
 * heading, emphasis, URL, code, comment and HTML. All colours except one come from StiColor.Get
 * strings. Both fields are static readonly, so they cannot be reassigned after the class is
 * initialised.
 */
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Components.Design
{
    internal static class StiMarkdownThemes
    {
        public static readonly StiMarkdownTextBox.EditorPalette GitHubLight = new StiMarkdownTextBox.EditorPalette
        {
            Background = Color.White,
            Foreground = StiColor.Get("24292E"),
            Heading = StiColor.Get("005CC5"),
            Emphasis = StiColor.Get("D73A49"),
            Url = StiColor.Get("0366D6"),
            Code = StiColor.Get("E36209"),
            Comment = StiColor.Get("6A737D"),
            Html = StiColor.Get("6F42C1")
        };

        public static readonly StiMarkdownTextBox.EditorPalette TomorrowNight = new StiMarkdownTextBox.EditorPalette
        {
            Background = StiColor.Get("272B33"),
            Foreground = StiColor.Get("D8DDE3"),
            Heading = StiColor.Get("5BC2A8"),
            Emphasis = StiColor.Get("F99056"),
            Url = StiColor.Get("99C679"),
            Code = StiColor.Get("E5C87E"),
            Comment = StiColor.Get("6E7383"),
            Html = StiColor.Get("C594C5")
        };
    }
}
