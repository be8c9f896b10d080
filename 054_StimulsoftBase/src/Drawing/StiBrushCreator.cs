namespace Stimulsoft.Base.Drawing;

using System;

/// <summary>
/// Maps a brush type name or ident to a new brush instance.
/// </summary>
internal static class StiBrushCreator
{
    #region Methods
    public static StiBrush New(string identName)
    {
        // Null, empty or unrecognised names yield null rather than throwing; parsing ignores case.
        if (string.IsNullOrEmpty(identName))
            return null;

        if (!Enum.TryParse<StiBrushIdent>(identName, true, out var ident))
            return null;

        return New(ident);
    }

    public static StiBrush New(StiBrushIdent ident)
    {
        switch (ident)
        {
            case StiBrushIdent.Default:
                return new StiDefaultBrush();

            case StiBrushIdent.Empty:
                return new StiEmptyBrush();

            case StiBrushIdent.Solid:
                return new StiSolidBrush();

            case StiBrushIdent.Gradient:
                return new StiGradientBrush();

            case StiBrushIdent.Glare:
                return new StiGlareBrush();

            case StiBrushIdent.Glass:
                return new StiGlassBrush();

            case StiBrushIdent.Hatch:
                return new StiHatchBrush();

            case StiBrushIdent.Style:
                return new StiStyleBrush();

            // LinearGradient has no brush class of its own here.
            default:
                return null;
        }
    }
    #endregion
}
