using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The code tab of the designer: shows the script of the report, its generated region filled
    /// with the code of the template, and writes the edited script back to the report; Check
    /// compiles it and lists the errors.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDesignerCodeControl : Control
    {
        #region Properties
        internal StiDesignerControl Designer { get; private set; }

        /// <summary>
        /// Gets the editor of the script.
        /// </summary>
        public TextBox Editor { get; }

        /// <summary>
        /// Gets the list of the errors of the last compilation.
        /// </summary>
        public ListBox Errors { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the script of the report with the code of its template.
        /// </summary>
        public void LoadScript()
        {
            var report = Designer?.Report;
            if (report == null) return;

            report.ScriptUpdate();
            Editor.Text = report.Script;
            Editor.Modified = false;
        }

        /// <summary>
        /// Writes the edited script back to the report.
        /// </summary>
        public void SaveScript()
        {
            var report = Designer?.Report;
            if (report == null || !Editor.Modified) return;

            report.Script = Editor.Text;
            report.IsModified = true;
            Editor.Modified = false;
        }

        /// <summary>
        /// Compiles the script and lists its errors; returns whether it compiled.
        /// </summary>
        public bool Check()
        {
            var report = Designer?.Report;
            if (report == null) return false;

            SaveScript();
            report.Compile();
            Errors.Items.Clear();
            if (report.CompilerResults != null)
            {
                foreach (System.CodeDom.Compiler.CompilerError error in report.CompilerResults.Errors)
                    Errors.Items.Add($"({error.Line},{error.Column}) {error.ErrorNumber}: {error.ErrorText}");
            }
            if (Errors.Items.Count == 0)
                Errors.Items.Add(StiLocalization.Get("FormDesigner", "CompilingReport", false) ?? "OK");
            return report.CompiledReport != null;
        }

        public void Cut() => Editor.Cut();

        public void Copy() => Editor.Copy();

        public void Paste() => Editor.Paste();

        public void Delete() => Editor.SelectedText = string.Empty;

        public void SelectAll() => Editor.SelectAll();

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) LoadScript();
            else SaveScript();
        }
        #endregion

        public StiDesignerCodeControl(StiDesignerControl designer)
        {
            this.Designer = designer;

            Errors = new ListBox { Dock = DockStyle.Bottom, Height = 80, IntegralHeight = false };
            Editor = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                AcceptsTab = true,
                AcceptsReturn = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            Editor.Leave += (s, e) => SaveScript();

            Controls.Add(Editor);
            Controls.Add(Errors);
        }
    }
}
