using System.Collections.Generic;

namespace Stimulsoft.Editor.Wpf.Highlighting
{
    /// <summary>
    /// A language by its name and the file extensions of its files.
    /// </summary>
    public sealed class HighlightingDefinition : IHighlightingDefinition
    {
        public string Name { get; }

        public IList<string> Extensions { get; }

        public HighlightingDefinition(string name, params string[] extensions)
        {
            this.Name = name;
            this.Extensions = extensions ?? new string[0];
        }
    }
}
