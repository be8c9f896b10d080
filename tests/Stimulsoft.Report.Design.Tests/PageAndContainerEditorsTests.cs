using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PageAndContainerEditorsTests
    {
        private class Context : ITypeDescriptorContext
        {
            public Context(object instance) { Instance = instance; }
            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void TheSubReportPageEditorSetsThePageChosenFromTheOtherPages()
        {
            var report = new StiReport();
            var detailPage = new StiPage(report) { Name = "Details" };
            report.Pages.Add(detailPage);
            var subReport = new StiSubReport();
            report.Pages[0].Components.Add(subReport);

            string[] listed = null;
            var editor = new StiSubReportEditor();
            var value = ModalDialog.Run(() => editor.EditValue(new Context(subReport), null, null), (StiSubReportPageSelectForm form) =>
            {
                var list = form.Controls.OfType<ListBox>().Single();
                listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                list.SelectedIndex = 1;
                ((Button)form.AcceptButton).PerformClick();
            });

            // The page that holds the sub-report is not offered; the first entry clears the page.
            Assert.Equal(2, listed.Length);
            Assert.Equal("Details", listed[1]);
            Assert.Same(detailPage, subReport.SubReportPage);
            Assert.Same(detailPage, value);
        }
    
        [Fact]
        public void TheCloneEditorSetsTheContainerChosenButNotOneThatHoldsTheClone()
        {
            var report = new StiReport();
            var outer = new StiPanel { Name = "Outer" };
            var source = new StiPanel { Name = "Source" };
            var clone = new StiClone { Name = "Clone1" };
            report.Pages[0].Components.Add(outer);
            report.Pages[0].Components.Add(source);
            outer.Components.Add(clone);

            string[] listed = null;
            var value = ModalDialog.Run(() => new StiCloneEditor().EditValue(new Context(clone), null, null), (StiContainerSelectForm form) =>
            {
                var list = form.Controls.OfType<ListBox>().Single();
                listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                list.SelectedIndex = 1;
                ((Button)form.AcceptButton).PerformClick();
            });

            Assert.Equal(new[] { "Source" }, listed.Skip(1));
            Assert.Same(source, clone.Container);
            Assert.Same(source, value);
        }
    }
}
