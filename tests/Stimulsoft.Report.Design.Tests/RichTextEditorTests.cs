using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class RichTextEditorTests
    {
        private static string PlainText(string rtf)
        {
            using (var box = new RichTextBox { Rtf = rtf })
                return box.Text;
        }

        [Fact]
        public void TheRichTextEditorKeepsTheComponentsTextAndPaintsIt()
        {
            var report = new StiReport();
            var richText = new StiRichText { RtfText = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Hello rich text\par}" };
            report.Pages[0].Components.Add(richText);

            var result = ModalDialog.Run(() => StiRichTextEditor.EditSystemText(report, richText, StiRichTextEditorStartTab.Text),
                (StiSystemRichTextEditorForm form) => ((Button)form.AcceptButton).PerformClick());

            Assert.Equal(DialogResult.OK, result);
            Assert.True(report.IsModified);
            // Stored in the encoded form of the report's file, read back as the same text.
            Assert.DoesNotContain(@"\rtf1", richText.Text.Value);
            Assert.Equal("Hello rich text", PlainText(richText.RtfText).Trim());
            Assert.Equal(richText.RtfText, richText.GetTextValue());
        }

        [Fact]
        public void TheDataColumnPageMakesTheColumnTheOnlySource()
        {
            var report = new StiReport();
            var richText = new StiRichText { RtfText = @"{\rtf1\ansi Old\par}" };
            report.Pages[0].Components.Add(richText);
            var table = new System.Data.DataTable("Notes");
            table.Columns.Add("Body", typeof(string));
            report.RegData("Notes", table);
            report.Dictionary.Synchronize();

            ModalDialog.Run(() => StiRichTextEditor.EditSystemText(report, richText, StiRichTextEditorStartTab.DataColumn), (StiSystemRichTextEditorForm form) =>
            {
                var tree = form.Controls.OfType<TabControl>().Single().TabPages[1].Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Notes").Nodes[0];
                ((Button)form.AcceptButton).PerformClick();
            });

            Assert.Equal("Notes.Body", richText.DataColumn);
            Assert.Equal(string.Empty, richText.Text.Value);
        }

        [Fact]
        public void TheTextEditorOfAnExpressionGivesBackItsPackedText()
        {
            var text = System.Xml.XmlConvert.EncodeName(StiRichText.PackRtf(@"{\rtf1\ansi Kept\par}"));

            var result = ModalDialog.Run(() => StiRichTextEditor.EditText(new StiReport(), ref text, true),
                (StiRichTextEditorForm form) => ((Button)form.AcceptButton).PerformClick());

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Kept", PlainText(StiRichText.UnpackRtf(System.Xml.XmlConvert.DecodeName(text))).Trim());
        }
    }
}
