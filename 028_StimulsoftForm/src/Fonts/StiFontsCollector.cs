using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Fonts
{
    /// <summary>
    /// Collects the fonts a form uses: static fonts with the characters of the texts drawn in
    /// them, and input fonts, whose characters are not known beforehand (the user types them).
    /// </summary>
    public class StiFontsCollector
    {
        #region Fields
        private readonly Dictionary<Font, HashSet<char>> staticFonts = new Dictionary<Font, HashSet<char>>();
        private readonly List<Font> inputFonts = new List<Font>();
        #endregion

        #region Properties
        public IEnumerable<Font> StaticFonts => staticFonts.Keys;

        public IEnumerable<Font> InputFonts => inputFonts;
        #endregion

        #region Methods
        public void AddStaticFont(Font font, string text)
        {
            if (font == null)
                return;

            if (!staticFonts.TryGetValue(font, out var chars))
            {
                chars = new HashSet<char>();
                staticFonts.Add(font, chars);
            }

            if (text != null)
                chars.UnionWith(text);
        }

        public void AddInputFont(Font font)
        {
            if (font != null && !inputFonts.Contains(font))
                inputFonts.Add(font);
        }

        public IEnumerable<char> GetCharacters(Font font)
        {
            return staticFonts.TryGetValue(font, out var chars) ? chars : new char[0];
        }

        /// <summary>
        /// Collects the fonts of the form's pages and gives each font the characters it must be
        /// able to show: a static font the characters of its texts, an input font the printable
        /// ASCII characters and those of the form's input text (what the user may type).
        /// </summary>
        public Dictionary<Font, StringBuilder> CollectFonts(StiForm form, string inputText)
        {
            foreach (var page in form.Pages)
                page.CollectUsedFonts(this);

            var result = new Dictionary<Font, StringBuilder>();
            foreach (var font in StaticFonts)
                result[font] = new StringBuilder(string.Concat(staticFonts[font]));

            var typable = new StringBuilder();
            for (var ch = ' '; ch < 127; ch++)
                typable.Append(ch);
            typable.Append(inputText);

            foreach (var font in InputFonts)
            {
                if (!result.TryGetValue(font, out var chars))
                    result[font] = chars = new StringBuilder();
                chars.Append(typable);
            }

            return result;
        }
        #endregion
    }
}
