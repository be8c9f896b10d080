/*
 * Creates border objects from an ident, given directly or parsed case-insensitively from a name.
 */
namespace Stimulsoft.Base.Drawing;

using System;

internal static class StiBorderCreator
{
    #region Methods
    public static StiBorder New(string identName)
    {
        // Null or empty names, and names that don't parse as an ident, return null instead of
        // throwing.
        if (string.IsNullOrEmpty(identName))
            return null;

        if (!Enum.TryParse<StiBorderIdent>(identName, true, out var ident))
            return null;

        return New(ident);
    }

    public static StiBorder New(StiBorderIdent ident)
    {
        switch (ident)
        {
            case StiBorderIdent.Border:
                return new StiBorder();

            case StiBorderIdent.AdvancedBorder:
                return new StiAdvancedBorder();

            default:
                // Any ident without a case here throws.
                throw new NotSupportedException();
        }
    }
    #endregion
}
