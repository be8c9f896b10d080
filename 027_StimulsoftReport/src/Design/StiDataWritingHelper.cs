/*
 * Asks, in a Yes/No warning box with the given title, for confirmation of a data-writing
 * operation; the question and the responsibility note are separated by a blank line, and only Yes
 * returns true.
 */
using System;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design
{
    public static class StiDataWritingHelper
    {
        public static bool Ask(string title)
        {
            string referenceText = Loc.Get("Questions", "qnDataWriting") + Environment.NewLine + Environment.NewLine + Loc.Get("Questions", "qnDataWritingResponsibility");
            return StiMessageBox.Show(referenceText, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
