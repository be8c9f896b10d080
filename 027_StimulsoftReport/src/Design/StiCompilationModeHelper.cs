/*
 * Decides whether a report set to compile its calculations may be opened, following the designer's
 * compilation access option. Reports in another calculation mode, or containing a form, pass
 * straight through. Otherwise the option allows the report, switches it to interpretation, asks
 * the user in a dialog, or refuses it with a warning. A switch to interpretation changes the
 * report's calculation mode in place before true is returned.
 */
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design;

public static class StiCompilationModeHelper
{
    #region Methods
    public static bool IsAllowToOpen(Form owner, StiReport newReport)
    {
        if (newReport.CalculationMode != StiCalculationMode.Compilation || newReport.ContainsForm)
            return true;

        switch (StiOptions.Designer.CompilationAccess)
        {
            case StiCompilationAccess.Allow:
                return true;

            case StiCompilationAccess.ForceInterpretation:
                newReport.CalculationMode = StiCalculationMode.Interpretation;
                return true;

            case StiCompilationAccess.Ask:
                return ShowAsk(owner, newReport);

            case StiCompilationAccess.Deny:
            // Any access value not listed here is treated as Deny, so the report is refused.
            default:
                return ShowDeny(owner);
        }
    }

    private static bool ShowAsk(Form owner, StiReport newReport)
    {
        using (var form = new StiCompilationAccessForm())
        {
            form.Owner = owner;
            form.ShowDialog();

            // OK keeps compilation and Yes switches to interpretation. Any other result, such as
            // closing the dialog, refuses the report.
            if (form.DialogResult == DialogResult.OK)
                return true;

            else if (form.DialogResult == DialogResult.Yes)
            {
                newReport.CalculationMode = StiCalculationMode.Interpretation;
                return true;
            }

            return false;
        }
    }

    private static bool ShowDeny(Form owner)
    {
        StiMessageBox.Show(
            owner,
            Loc.Get("HelpDesigner", "CompilationAccess3"),
            Loc.GetEnum("StiCalculationModeCompilation"),
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);

        // The warning has only an OK button, so the report is always refused.
        return false;
    }
    #endregion
}
