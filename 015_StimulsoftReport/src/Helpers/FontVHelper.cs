using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The kinds of the report's resources that hold a font.
    /// </summary>
    public static class FontVHelper
    {
        #region Methods
        /// <summary>
        /// Returns true for a resource kind that holds a font (TrueType, OpenType, a TrueType collection, EOT, WOFF, or a font
        /// of no given kind).
        /// </summary>
        public static bool IsFont(StiResourceType type)
        {
            switch (type)
            {
                case StiResourceType.FontTtf:
                case StiResourceType.FontOtf:
                case StiResourceType.FontTtc:
                case StiResourceType.FontEot:
                case StiResourceType.FontWoff:
                case StiResourceType.Font:
                    return true;

                default:
                    return false;
            }
        }
        #endregion
    }
}
