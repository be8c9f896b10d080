using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A form in a local file (.mrt). Given a file chosen to open, it reads and writes that file; given a folder,
    /// reading asks for the file to open there and writing asks for the file to save as (Save As), which then
    /// stays the form's file.
    /// </summary>
    internal sealed class StiLocalFormReadWriter : StiFormReadWriterBase
    {
        private const string FormFilesFilter = "Form files (*.mrt)|*.mrt|All files (*.*)|*.*";

        private readonly string directoryToBrowse;

        /// <summary>
        /// The form's file; null until a file is chosen.
        /// </summary>
        internal string FilePath { get; private set; }

        public override string CurrentFormName
        {
            get => FilePath != null ? Path.GetFileName(FilePath) : base.CurrentFormName;
            protected set => base.CurrentFormName = value;
        }

        public override Task<StiForm> ReadFormOrDefaultAsync()
        {
            if (FilePath == null)
            {
                var dialog = new OpenFileDialog { Filter = FormFilesFilter, InitialDirectory = directoryToBrowse };
                if (dialog.ShowDialog() != true)
                    return Task.FromResult<StiForm>(null);

                FilePath = dialog.FileName;
            }

            var form = new StiForm();
            form.LoadFromString(File.ReadAllText(FilePath));
            return Task.FromResult(form);
        }

        public override Task<bool> WriteFormAsync(StiForm form)
        {
            if (FilePath == null)
            {
                var dialog = new SaveFileDialog
                {
                    Filter = FormFilesFilter,
                    InitialDirectory = directoryToBrowse,
                    FileName = base.CurrentFormName
                };
                if (dialog.ShowDialog() != true)
                    return Task.FromResult(false);

                FilePath = dialog.FileName;
            }

            File.WriteAllBytes(FilePath, form.SaveToByteArray());
            return Task.FromResult(true);
        }

        /// <summary>
        /// A report file without a form opens in the report designer.
        /// </summary>
        public override string GetReportCommandLineParameterOrDefault()
        {
            return FilePath != null ? $"\"{FilePath}\"" : null;
        }

        internal StiLocalFormReadWriter(string directoryToBrowse, bool isFileSelectedToOpen, string formName = null)
        {
            if (isFileSelectedToOpen)
                FilePath = directoryToBrowse;
            else
                this.directoryToBrowse = directoryToBrowse;

            if (!string.IsNullOrEmpty(formName))
                CurrentFormName = formName;
        }
    }
}
