using System.Collections.Generic;
using System.Drawing;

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
            return staticFonts.TryGetValue(font, out var chars) ? chars : (IEnumerable<char>)new char[0];
        }
        #endregion
    }
}
