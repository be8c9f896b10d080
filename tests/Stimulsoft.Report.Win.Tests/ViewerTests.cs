using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;
using Xunit;

namespace Stimulsoft.Report.Win.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// A report of two pages, each with one text.
        /// </summary>
        internal static StiReport TwoPageReport()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "First page") { Name = "Text1" });
            var page2 = new StiPage(report);
            report.Pages.Add(page2);
            page2.Components.Add(new StiText(new RectangleD(1, 5, 10, 2), "Second page")
            {
                Name = "Text2",
                Bookmark = new StiBookmarkExpression("Chapter two")
            });
            report.Render(false);
            return report;
        }

        /// <summary>
        /// The viewer form as report.Show() opens it, laid out on the screen.
        /// </summary>
        internal static StiViewerForm ShowForm(StiReport report)
        {
            var form = new StiViewerForm(report);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Returns a control or item of the viewer by the name of its field.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Returns the bounds of a page on the view of the viewer.
        /// </summary>
        internal static Rectangle PageRect(StiViewerControl viewer, int index)
        {
            return (Rectangle)typeof(StiViewerControl).GetMethod("GetPageRect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(viewer, new object[] { index });
        }

        [Fact]
        public void ShowOpensTheViewerWindowOnTheRenderedPages()
        {
            var report = TwoPageReport();
            report.Show();
            Application.DoEvents();

            var form = Application.OpenForms.OfType<StiViewerForm>().Single(f => f.Report == report);
            try
            {
                Assert.Equal(2, form.ViewerControl.PageCount);
                Assert.Contains("Trial", form.Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void NextPageButtonGoesToTheSecondPage()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                Assert.Equal(0, viewer.CurrentPrintPage);

                Field<ButtonItem>(viewer, "tbNextPage").RaiseClick();
                Assert.Equal(1, viewer.CurrentPrintPage);
                Assert.False(Field<ButtonItem>(viewer, "tbNextPage").Enabled);

                Field<ButtonItem>(viewer, "tbFirstPage").RaiseClick();
                Assert.Equal(0, viewer.CurrentPrintPage);
            }
        }

        [Fact]
        public void ZoomButtonsFitThePagesToTheView()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var view = viewer.View;

                Field<ButtonItem>(viewer, "tbZoomPageWidth").RaiseClick();
                var width = PageRect(viewer, viewer.CurrentPrintPage).Width;
                Assert.InRange(width, view.ClientSize.Width - 40, view.ClientSize.Width);

                Field<ButtonItem>(viewer, "tbZoomOnePage").RaiseClick();
                var rect = PageRect(viewer, viewer.CurrentPrintPage);
                Assert.True(rect.Height <= view.ClientSize.Height && rect.Width <= view.ClientSize.Width);

                Field<ButtonItem>(viewer, "tbZoomTwoPages").RaiseClick();
                Assert.Equal(StiPageViewMode.MultiplePages, viewer.PageViewMode);
                Assert.Equal(PageRect(viewer, 0).Top, PageRect(viewer, 1).Top);
                Assert.True(PageRect(viewer, 0).Right < PageRect(viewer, 1).Left);

                Field<ButtonItem>(viewer, "cm200").RaiseClick();
                Assert.Equal(2, viewer.Zoom);
                Assert.Equal(200, Field<SliderItem>(viewer, "siZoom").Value);
            }
        }

        [Fact]
        public void ViewModesLayThePagesOut()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;

                Field<ButtonItem>(viewer, "tbViewModeSinglePage").RaiseClick();
                Assert.True(PageRect(viewer, 1).IsEmpty);

                Field<ButtonItem>(viewer, "tbViewModeContinuous").RaiseClick();
                Assert.True(PageRect(viewer, 1).Top > PageRect(viewer, 0).Bottom);
                Assert.True(Field<ButtonItem>(viewer, "tbViewModeContinuous").Checked);

                // Scrolling to the second page makes it the current page.
                viewer.VScrollBar.Value = PageRect(viewer, 1).Top + viewer.VScrollBar.Value;
                Assert.Equal(1, viewer.CurrentPrintPage);
            }
        }

        [Fact]
        public void ThumbnailClickShowsItsPage()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var thumbs = Field<StiThumbsControl>(viewer, "lbThumbs");
                Assert.True(thumbs.Visible);

                var rect = (Rectangle)typeof(StiThumbsControl).GetMethod("GetThumbRect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(thumbs, new object[] { 1 });
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(thumbs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, rect.X + 5, rect.Y + 5, 0) });

                Assert.Equal(1, viewer.CurrentPrintPage);
                Assert.Equal(1, thumbs.SelectedIndex);
            }
        }

        [Fact]
        public void BookmarkClickGoesToTheBookmarkedPage()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var tree = Field<StiViewerTreeView>(viewer, "tvBookmarks");
                Assert.True(tree.Visible);

                var node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Chapter two");
                tree.SelectedNode = node;

                Assert.Equal(1, viewer.CurrentPrintPage);
            }
        }

        [Fact]
        public void ASavedDocumentOpenedAgainKeepsItsBookmarks()
        {
            var stream = new System.IO.MemoryStream();
            TwoPageReport().SaveDocument(stream);
            stream.Position = 0;
            var document = new StiReport();
            document.LoadDocument(stream);

            using (var form = ShowForm(document))
            {
                var tree = Field<StiViewerTreeView>(form.ViewerControl, "tvBookmarks");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Chapter two");
                Assert.Equal(1, form.ViewerControl.CurrentPrintPage);
            }
        }

        [Fact]
        public void FullScreenShowsTheCurrentPageInItsOwnWindow()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                viewer.CurrentPrintPage = 1;

                StiFullScreenViewerForm fullScreen = null;
                var page = -1;
                ModalHelper.Run(() => Field<ButtonItem>(viewer, "tbFullScreen").RaiseClick(), modal =>
                {
                    fullScreen = modal as StiFullScreenViewerForm;
                    page = fullScreen?.ViewerControl.CurrentPrintPage ?? -1;
                    modal.Close();
                });

                Assert.NotNull(fullScreen);
                Assert.Equal(FormBorderStyle.None, fullScreen.FormBorderStyle);
                Assert.Equal(1, page);
                Assert.Equal(1, viewer.CurrentPrintPage);
            }
        }

        [Fact]
        public void FindMovesToThePageThatHoldsTheTextOrSaysItIsNotThere()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                Field<ButtonItem>(viewer, "tbFind").RaiseClick();
                Assert.True(Field<Control>(viewer, "tbFindBar").Visible);

                Field<TextBox>(viewer, "tbFindValue").Text = "second";
                Field<ButtonItem>(viewer, "tbFindNext").RaiseClick();
                Assert.Equal(1, viewer.CurrentPrintPage);

                Field<TextBox>(viewer, "tbFindValue").Text = "missing words";
                string message = null;
                ModalHelper.Run(() => Field<ButtonItem>(viewer, "tbFindNext").RaiseClick(), modal =>
                {
                    message = ModalHelper.AllText(modal);
                    modal.Close();
                });
                Assert.Contains("CantFind", message);
            }
        }

        [Fact]
        public void CtrlFOpensTheFindBarWhereverTheFocusIs()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                ModalHelper.PressCtrl(Field<Control>(viewer, "view"), 'F');
                Assert.True(Field<Control>(viewer, "tbFindBar").Visible);
            }
        }

        [Theory]
        [InlineData(".mdc")]
        [InlineData(".mdz")]
        [InlineData(".mdx")]
        public void SavedDocumentOpensAgainWithItsPages(string extension)
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "viewer-test" + extension);
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                viewer.SaveDocument(path, "secret");
                viewer.Report = new StiReport();
                Assert.Equal(0, viewer.PageCount);

                var asked = false;
                ModalHelper.Run(() => new StiOpenDialog(viewer).Run(false, path, true, form), modal =>
                {
                    asked = true;
                    ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(modal).Text = "secret";
                    modal.GetType().GetMethod("This_OkClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(modal, new object[] { null, System.EventArgs.Empty });
                });

                Assert.Equal(extension == ".mdx", asked);
                Assert.Equal(2, viewer.PageCount);
                Assert.Contains(viewer.Report.RenderedPages[1].GetComponents().OfType<StiText>(), t => t.TextValue == "Second page" || t.Text.Value == "Second page");
            }
        }

        [Fact]
        public void PrintButtonOpensThePrintDialogOfThePrintProvider()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var report = viewer.Report;
                string shown = null;
                ModalHelper.Run(() => viewer.InvokeClickPrintButton(), modal =>
                {
                    shown = modal.GetType().Name;
                    modal.Close();
                });

                Assert.NotNull(shown);
                Assert.Equal(DialogResult.Cancel, report.PrinterSettings.PrintDialogResult);
            }
        }

        [Fact]
        public void DotMatrixButtonShowsTheReportAsText()
        {
            var report = TwoPageReport();
            report.PreviewMode = StiPreviewMode.StandardAndDotMatrix;
            using (var form = ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var button = Field<ButtonItem>(viewer, "tbDotMatrix");
                Assert.True(button.Visible);

                string text = null;
                ModalHelper.Run(() => button.RaiseClick(), modal =>
                {
                    text = (modal as StiDotMatrixViewerForm)?.ViewerControl.DotMatrixText;
                    modal.Close();
                });

                Assert.Contains("First page", text);
                Assert.Contains("Second page", text);
            }
        }

        [Fact]
        public void SaveMenuListsTheExportServicesAndExportsWithThem()
        {
            using (var form = ShowForm(TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var save = Field<ButtonItem>(viewer, "tbSave");
                typeof(StiViewerControl).GetMethod("ButtonSave_PopupOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(viewer, new object[] { save, new PopupOpenEventArgs() });

                var item = save.SubItems.Cast<BaseItem>().Single(i => i.Tag is Stimulsoft.Report.Export.StiTxtExportService);
                var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "viewer-test.txt");
                viewer.ExportDocument((Stimulsoft.Report.Export.StiExportService)item.Tag, path);

                var text = System.IO.File.ReadAllText(path);
                Assert.Contains("First page", text);
                Assert.Contains("Second page", text);
            }
        }

        [Fact]
        public void SignatureButtonSignsTheElectronicSignatureOfThePage()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiElectronicSignature { Name = "Signature1", ClientRectangle = new RectangleD(1, 1, 10, 3) });
            report.Render(false);

            using (var form = ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var button = Field<ButtonItem>(viewer, "tbSignature");
                Assert.True(button.Visible);

                ModalHelper.Run(() => button.RaiseClick(), modal =>
                {
                    Field<Control>(modal, "textBoxFullName").Text = "John Smith";
                    Field<Button>(modal, "buttonSign").PerformClick();
                });

                var signature = report.RenderedPages[0].GetComponents().OfType<StiElectronicSignature>().Single();
                Assert.True(signature.AlreadySigned);
                Assert.Equal("John Smith", signature.Type.FullName);
            }
        }
    }
}
