/*
 * Fills in the replace zone at run time: it sets localized texts for the from/to labels and check
 * boxes and colours the labels. It also sizes the check-box panel to the combo box height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.DataTransformation.Controls;

[System.ComponentModel.ToolboxItem(false)]
public partial class StiDataTransformReplaceZoneControl :
    Report.Design.Controls.StiZoneControl
{
    public StiDataTransformReplaceZoneControl()
    {
        InitializeComponent();

        Localize();
        DoTheming();

        // This replaces the fixed designer height of 21 with one that follows the combo box
        // height, which can change with scaling.
        panel1.Height = comboBoxFrom.Height + StiScale.I5;
    }

    private void Localize()
    {
        // Colons are stripped from the localized strings, so "Find What:" becomes "Find What".
        labelFrom.Text = Loc.Get("Editor", "FindWhat").Replace(":", "");
        labelTo.Text = Loc.Get("Editor", "ReplaceWith").Replace(":", "");
        checkBoxMatchCase.Text = Loc.Get("Editor", "MatchCase");
        checkBoxMatchWholeWord.Text = Loc.Get("Editor", "MatchWholeWord");
    }

    private void DoTheming()
    {
        labelFrom.ForeColor = StiUX.Foreground;
        labelTo.ForeColor = StiUX.Foreground;
    }

    private void Label_MouseDown(object sender, MouseEventArgs e)
    {
        // A click on either label moves focus to the zone control itself.
        this.Focus();
    }
}
