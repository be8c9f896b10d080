using System;
using System.Linq;
using System.Reflection;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class KeysTagEditorTests
    {
        /// <summary>
        /// The tag editor of an interaction offers the tags by category in its insert menu; a tag chosen goes in at the
        /// caret, parted from the text before it by a semicolon (an accessibility tag also puts "wcag: " before the text).
        /// </summary>
        [Fact]
        public void ATagChosenFromTheMenuGoesInAtTheCaretAfterASemicolon()
        {
            using (var form = new StiKeysTagEditorForm("a=1"))
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var editor = (StiRichTextBox)typeof(StiKeysTagEditorForm).GetField("editor", flags).GetValue(form);
                var menu = (StiToolButtonX)typeof(StiKeysTagEditorForm).GetField("buttonInsertTag", flags).GetValue(form);

                var item = menu.SubItems.Cast<BaseItem>().SelectMany(group => group.SubItems.Cast<BaseItem>()).OfType<ButtonItem>().First();
                editor.SelectionStart = editor.Text.Length;
                typeof(StiKeysTagEditorForm).GetMethod("ButtonItem_Click", flags).Invoke(form, new object[] { item, EventArgs.Empty });

                Assert.Contains("a=1;", editor.Text);
                Assert.True(editor.Text.Length > "a=1;".Length);
            }
        }
    }
}
