using System.Threading.Tasks;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// Where the designer's form comes from and goes to (a new form, a file, the cloud): it reads the form,
    /// writes it back and names it.
    /// </summary>
    internal interface IStiFormReadWriter
    {
        /// <summary>
        /// The form's name with its extension, shown in the save prompt and the file menu.
        /// </summary>
        string CurrentFormName { get; }

        /// <summary>
        /// Whether exporting the form still suggests saving it into the cloud first.
        /// </summary>
        bool ShouldSuggestSavingIntoCloud { get; }

        void DontFurtherSuggestSavingIntoCloud();

        /// <summary>
        /// The form read, or null when nothing was read (a dialog was cancelled).
        /// </summary>
        Task<StiForm> ReadFormOrDefaultAsync();

        /// <summary>
        /// Writes the form; false when it was not written (no place to write it yet, or refused).
        /// </summary>
        Task<bool> WriteFormAsync(StiForm form);

        /// <summary>
        /// The command line that opens the report read here in the report designer (for a report that holds
        /// no form), or null.
        /// </summary>
        string GetReportCommandLineParameterOrDefault();
    }
}
