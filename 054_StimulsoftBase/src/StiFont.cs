using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base;

/// <summary>
/// A font used by a component: the family name, size and style of a GDI+ font.
/// </summary>
public class StiFont
{
    #region Properties
    public string Name { get; set; }

    public float Size { get; set; }

    public FontStyle Style { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// Returns the fonts as a list; null fonts are skipped.
    /// </summary>
    public static List<StiFont> Get(params Font[] fonts)
    {
        var list = new List<StiFont>();

        if (fonts == null)
            return list;

        foreach (var font in fonts)
        {
            if (font != null)
                list.Add(new StiFont(font));
        }

        return list;
    }

    /// <summary>
    /// Returns a GDI+ font with the name, size and style.
    /// </summary>
    public Font ToFont()
    {
        return new Font(Name, Size, Style);
    }

    public override bool Equals(object obj)
    {
        return obj is StiFont font && font.Name == Name && font.Size == Size && font.Style == Style;
    }

    public override int GetHashCode()
    {
        return (Name?.GetHashCode() ?? 0) ^ Size.GetHashCode() ^ Style.GetHashCode();
    }

    public override string ToString()
    {
        return $"{Name}, {Size}, {Style}";
    }
    #endregion

    #region Constructors
    public StiFont(Font font)
    {
        this.Name = font.Name;
        this.Size = font.Size;
        this.Style = font.Style;
    }

    public StiFont(string name, float size, FontStyle style)
    {
        this.Name = name;
        this.Size = size;
        this.Style = style;
    }
    #endregion
}
