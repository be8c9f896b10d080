/*
 * A WinForms dialog that yields DatabaseName and can close by itself after a successful
 * completion.
 */
using System.Windows.Forms;

namespace Stimulsoft.Base.Wizards;

public interface IStiCreateAppDatabaseAIForm
{
    bool AutomaticallyCloseWindowAfterSuccessfulCompletion { get; set; }
    string DatabaseName { get; }
    DialogResult ShowDialog();
}
