using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Editor.Wpf.Highlighting
{
    /// <summary>
    /// The languages an editor knows, found by name or by a file's extension. The editor on a text box keeps the
    /// language it is given (TextEditor.SyntaxHighlighting) and shows the text in one colour.
    /// </summary>
    public sealed class HighlightingManager
    {
        #region Fields
        private readonly List<IHighlightingDefinition> definitions = new List<IHighlightingDefinition>();
        private readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region Properties
        public static HighlightingManager Instance { get; } = new HighlightingManager();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the language of the name, or null where none has it.
        /// </summary>
        public IHighlightingDefinition GetDefinition(string name)
        {
            return definitions.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the language of the file extension (".cs", ".vb"…), or null where none has it.
        /// </summary>
        public IHighlightingDefinition GetDefinitionByExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return null;

            IHighlightingDefinition definition;
            return byExtension.TryGetValue(extension, out definition) ? definition : null;
        }

        private void Register(string name, params string[] extensions)
        {
            var definition = new HighlightingDefinition(name, extensions);
            definitions.Add(definition);
            foreach (string extension in extensions)
                byExtension[extension] = definition;
        }
        #endregion

        private HighlightingManager()
        {
            Register("C#", ".cs");
            Register("VB", ".vb");
            Register("JavaScript", ".js");
            Register("MarkDown", ".md");
        }
    }
}
