/*
 * Plain List of strings under its own type name, adding no members or behaviour.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.Excel;

internal class XlsbSST : List<string>
{
    #region Constructor
    public XlsbSST()
    {
    }
    #endregion
}
