using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.List;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;
using Stimulsoft.Report.Viewer.Avalonia.Visuals;
using Xunit;

namespace Stimulsoft.Report.Viewer.Avalonia.Tests
{
    /// <summary>
    /// The viewer control with a report that it renders, paged through with its buttons.
    /// </summary>
    public class ViewerControlTests
    {
        [AvaloniaFact]
        public void TheViewerRendersTheReportAndPagesThroughItWithItsButtons()
        {
            var report = new StiReport();
            for (var index = 0; index < 3; index++)
            {
                var page = index == 0 ? report.Pages[0] : new StiPage(report);
                if (index > 0)
                    report.Pages.Add(page);
                var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 1)) { Name = $"Title{index}" };
                title.Components.Add(new StiText(new RectangleD(0, 0, 4, 1)) { Name = $"Text{index}", Text = $"Page {index + 1}" });
                page.Components.Add(title);
            }

            var viewer = new StiViewerControl();
            var window = new Window { Width = 1000, Height = 800, Content = viewer };
            viewer.Report = report;
            window.Show();
            Dispatcher.UIThread.RunJobs();

            Assert.True(report.IsRendered);
            Assert.Equal(3, viewer.TotalPageCount);
            Assert.Equal(0, viewer.CurrentPrintPage);
            Assert.False(viewer.buttonPagePrevious.IsEnabled);
            // The pages stand in the view, the first one drawn with its components.
            var firstPage = Assert.IsType<StiPageVisual>(viewer.View.Children[0]);
            Assert.True(firstPage.IsPageContentRendered);

            viewer.buttonPageNext.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.Equal(1, viewer.CurrentPrintPage);
            Assert.Equal(2, viewer.CurrentPage);

            viewer.buttonPageLast.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.Equal(2, viewer.CurrentPrintPage);
            Assert.False(viewer.buttonPageNext.IsEnabled);

            viewer.buttonPagePrevious.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.Equal(1, viewer.CurrentPrintPage);

            viewer.buttonPageFirst.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.Equal(0, viewer.CurrentPrintPage);

            // The zoom slider scales the pages.
            viewer.sliderZoom.Value = 50;
            Assert.Equal(0.5, report.Info.Zoom, 3);
            window.Close();
        }

        [AvaloniaFact]
        public void ARowAddedToACharListParameterAndLeftEmptyGivesTheEmptyChar()
        {
            var report = new StiReport();
            var variable = new StiVariable("", "Chars", "Chars", typeof(CharList), "", false);
            report.Dictionary.Variables.Add(variable);
            var control = new StiListButtonXControl(StiListType.CharList, variable, report);

            // The user opens the list, adds a row, types nothing and closes it.
            var buttonAdd = ((Grid)((Flyout)control.mainButton.Flyout).Content).Children.OfType<MenuItem>().First();
            buttonAdd.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));

            var list = Assert.IsType<CharList>(control.GetResult());
            Assert.Equal(new[] { '\0' }, list);
        }

        [AvaloniaFact]
        public void ADrillDownReportHandedOverByTheComponentsHandlerOpensInANewTab()
        {
            var report = new StiReport();
            var text = new StiText(new RectangleD(0, 0, 4, 1)) { Name = "Text1", Text = "Main" };
            report.Pages[0].Components.Add(text);
            var detail = new StiReport { ReportAlias = "Detail" };
            detail.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 4, 1)) { Name = "Text2", Text = "Detail" });
            text.GetDrillDownReport += (sender, e) => e.Report = detail;

            var viewer = new StiViewerControl();
            var window = new Window { Width = 800, Height = 600, Content = viewer };
            viewer.Report = report;
            window.Show();
            Dispatcher.UIThread.RunJobs();

            viewer.ProcessDrillDown(text, null, null);
            Dispatcher.UIThread.RunJobs();

            Assert.True(detail.IsRendered);
            Assert.Equal(2, viewer.tabStripReports.Items.Count);
            Assert.Same(detail, viewer.Report);
            window.Close();
        }
    }
}
