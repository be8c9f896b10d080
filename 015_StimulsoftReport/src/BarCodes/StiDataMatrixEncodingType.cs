/*
 * Data Matrix encoding modes, implicitly numbered from 0 (Ascii) to 5 (Binary).
 */
#region using

using System.Text;

#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiDataMatrixEncodingType
    {
        Ascii,

        C40,

        Text,

        X12,

        Edifact,

        Binary
    }
}
