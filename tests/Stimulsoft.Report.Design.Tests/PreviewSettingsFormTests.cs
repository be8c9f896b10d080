using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Render.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PreviewSettingsFormTests
    {
        private static CheckBox Box(StiPreviewSettingsEditorForm form, string name)
        {
            return (CheckBox)typeof(StiPreviewSettingsEditorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void TheClearedBoxesLeaveTheReportsPreviewSettingsAndTheOthersStay()
        {
            var report = new StiReport();
            report.PreviewSettings &= ~(int)StiPreviewSettings.Zoom;

            using (var form = new StiPreviewSettingsEditorForm(report))
            {
                form.Show();
                Assert.False(Box(form, "cbZoom").Checked);
                Assert.True(Box(form, "cbPrint").Checked);

                Box(form, "cbPrint").Checked = false;
                Box(form, "cbExport").Checked = false;
                Box(form, "cbZoom").Checked = true;
                ((Button)form.AcceptButton).PerformClick();
            }

            var settings = (StiPreviewSettings)report.PreviewSettings;
            Assert.Equal((StiPreviewSettings)0, settings & (StiPreviewSettings.Print | StiPreviewSettings.Export));
            Assert.Equal(StiPreviewSettings.Zoom | StiPreviewSettings.Save | StiPreviewSettings.OnlyExportSettings | StiPreviewSettings.Close,
                settings & (StiPreviewSettings.Zoom | StiPreviewSettings.Save | StiPreviewSettings.OnlyExportSettings | StiPreviewSettings.Close));
        }
    }
}
