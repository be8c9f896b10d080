/*
 * Shows a placeholder panel with an image and a link-styled label; clicking the label asks the
 * owning editor form to add a culture. The constructor stores the editor and builds the controls.
 * Outside design mode it then loads the image, applies theme colors, centers the image and swaps
 * in localized text. Mouse enter and leave swap the label color to imitate a hyperlink hover.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    [ToolboxItem(false)]
    public partial class StiNoCultureControl : UserControl
    {
        #region Fields
        StiGlobalizationEditorForm editor;
        #endregion

        public StiNoCultureControl(StiGlobalizationEditorForm editor)
        {
            this.editor = editor;
            InitializeComponent();

            // In design mode the image, theme colors and localized text are never applied.
            if (this.DesignMode) return;

            DoScaling();
            DoTheming();
            // This runs after DoScaling because AutoSize gives the image its size only once the
            // image is set; with width 200 and a 60-pixel image, Left becomes 70.
            this.imageNoData.Left = (this.Width - this.imageNoData.Width) / 2;
            Localize();
        }

        public void Localize()
        {
            this.hyperlinkClickHere.Text = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = StiLocalization.Get("FormGlobalizationEditor", "CreateNewCulture");
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.Background;
            this.label1.ForeColor = StiUX.Foreground;
            this.hyperlinkClickHere.ForeColor = StiUX.Hyperlink;
        }

        private void DoScaling()
        {
            this.imageNoData.Image = StiReportDesignImages.Guid.NewCulture();
        }

        private void HyperlinkClickHere_Click(object sender, EventArgs e)
        {
            this.editor.ProcessAddCultureClick();
        }

        private void HyperlinkClickHere_MouseLeave(object sender, EventArgs e)
        {
            // The cast assumes this handler is attached only to Label controls.
            var label = (Label)sender;
            label.ForeColor = StiUX.Hyperlink;
            label.Invalidate();
        }

        private void HyperlinkClickHere_MouseEnter(object sender, EventArgs e)
        {
            var label = (Label)sender;
            label.ForeColor = StiUX.HyperlinkMouseOver;
            label.Invalidate();
        }
    }
}
