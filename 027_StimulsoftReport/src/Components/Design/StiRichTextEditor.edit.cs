/*
 * Declares a three-member enum of start-tab choices, Text, DataColumn and DataUrl, in that order,
 * so Text is the default value 0 and DataUrl is 2.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Images;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components.Design
{
    public enum StiRichTextEditorStartTab
    {
        Text,
        DataColumn,
        DataUrl
    }
}
