/*
 * Preview modes: standard, dot-matrix, or both; Standard is 0.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiPreviewMode
    {
        Standard,

        StandardAndDotMatrix,

        DotMatrix
    }
}
