using System.IO;
using Stimulsoft.Editor.Wpf.Highlighting;
using Stimulsoft.Report.Publish.Builders;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    /// <summary>
    /// The highlighting of a code builder's code in the publish window's editor, by the extension of its code file
    /// (the engine's builders know no WPF editor).
    /// </summary>
    public static class StiCodeBuilderHighlighting
    {
        extension(StiCodeBuilder builder)
        {
            public IHighlightingDefinition SyntaxHighlighting =>
                HighlightingManager.Instance.GetDefinitionByExtension(Path.GetExtension(builder.CodeFileName));
        }
    }
}
