using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer
{
    /// <summary>
    /// A font of a laid out text; its runs refer to it by their FontIndex.
    /// </summary>
    internal class StiFontState
    {
        internal Font FontBase;

        internal string FontName;

        internal double Ascend;

        internal double Descend;

        internal int EmValue;

        internal double LineHeight;
    }
}
