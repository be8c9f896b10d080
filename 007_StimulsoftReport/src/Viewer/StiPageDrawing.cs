/*
 * Plain holder for a page's position and size in the viewer, plus an integer Line value; it has no
 * behaviour of its own.
 */
#region Using
using System;
using System.Windows;

using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.Helpers;
#endregion

namespace Stimulsoft.Report.Viewer
{
    internal sealed class StiPageDrawing
    {
        #region Fields
        internal Double Left = 0;
        internal Double Top = 0;
        internal Double Width = 0;
        internal Double Height = 0;
        internal Int32 Line = 0;
        #endregion Fields
    }
}
