/*
 * Selects between two main menu kinds, Standard and Enhanced, with explicit values so stored
 * settings keep their meaning.
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Design
{
    public enum StiMainMenuType
    {
        /// <summary>
        /// Standard is 0, so an uninitialized field of this type reads as Standard.
        /// </summary>
        Standard = 0,
        Enhanced = 1
    }
}
