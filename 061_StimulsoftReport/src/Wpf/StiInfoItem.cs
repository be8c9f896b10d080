/*
 * Holds a name and a version as two settable strings, with no logic or checks of its own.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Wpf
{
    #region StiInfoItem

    internal class StiInfoItem
    {
        #region Properties
        public string Name { get; set; }
        public string Version { get; set; }
        #endregion
    }
    #endregion
}
