using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Win.Parameters;
using Xunit;

namespace Stimulsoft.Report.Win.Tests
{
    public class ParametersTests
    {
        [Fact]
        public void RequestFromUserRangeIsShownAndSubmitRendersWithTheEnteredValue()
        {
            var report = new StiReport();
            var years = new StiVariable("", "Years", "Years", "", typeof(LongRange), "", false, StiVariableInitBy.Value, true);
            years.ValueObject = new LongRange(2000, 2010);
            report.Dictionary.Variables.Add(years);
            report.Dictionary.Variables.Add(new StiVariable("", "Rate", "Rate", "", typeof(double), "1.5", false, StiVariableInitBy.Value, true));
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "From {Years.From} to {Years.To} at {Rate}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("From 2000 to 2010 at 1.5", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                Assert.True(ViewerTests.Field<ButtonItem>(viewer, "tbParameters").Checked);
                Assert.True(ViewerTests.Field<Panel>(viewer, "panelDialogs").Visible);

                var inputs = viewer.Parameters.Controls.ToList();
                Assert.Equal(2, inputs.Count);
                var from = inputs[0].Controls.Find("textBoxFrom", true).Single();
                var to = inputs[0].Controls.Find("textBoxTo", true).Single();
                var rate = ModalHelper.Find<TextBox>(inputs[1]);
                Assert.Equal("1.5", rate.Text);
                rate.Text = "2.5";
                Assert.Equal("2000", from.Text);
                from.Text = "1990";
                to.Text = "1995";

                viewer.Parameters.Submit();

                Assert.Equal("From 1990 to 1995 at 2.5", RenderedText(viewer.Report));
                Assert.Same(inputs[0], viewer.Parameters.Controls.First());
            }
        }

        [Fact]
        public void RequestFromUserListShowsItsItemsAndSubmitRendersWithTheCheckedOnes()
        {
            var report = new StiReport();
            var names = new StiVariable("", "Names", "Names", "", typeof(StringList), "", false, StiVariableInitBy.Value, true);
            names.DialogInfo.AllowUserValues = false;
            names.DialogInfo.Keys = new[] { "A", "B", "C" };
            names.DialogInfo.Values = new[] { "Item A", "Item B", "Item C" };
            names.DialogInfo.CheckedStates = new[] { true, true, false };
            names.ValueObject = new StringList { "A", "B" };
            report.Dictionary.Variables.Add(names);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Names.Count}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("2", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var input = viewer.Parameters.Controls.Single();
                var boxes = ViewerTests.Field<Control>(input, "listAllowUserValues").Controls.OfType<Stimulsoft.Controls.StiCheckBox>().ToList();
                Assert.Equal(3, boxes.Count);
                Assert.Equal(new[] { true, true, false }, boxes.Select(b => b.Checked));

                boxes[0].Checked = false;
                viewer.Parameters.Submit();

                Assert.Equal("1", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserCharListWithARowAddedAndLeftEmptyRendersWithThatRow()
        {
            var report = new StiReport();
            var chars = new StiVariable("", "Chars", "Chars", "", typeof(CharList), "", false, StiVariableInitBy.Value, true);
            chars.ValueObject = new CharList();
            report.Dictionary.Variables.Add(chars);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Chars.Count}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("0", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var input = viewer.Parameters.Controls.Single();
                ViewerTests.Field<ButtonItem>(input, "buttonAdd").RaiseClick();

                viewer.Parameters.Submit();

                Assert.Equal("1", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserDateRangeRendersWithTheEnteredDates()
        {
            var report = new StiReport();
            var period = new StiVariable("", "Period", "Period", "", typeof(DateTimeRange), "", false, StiVariableInitBy.Value, true);
            period.DialogInfo.DateTimeType = StiDateTimeType.Date;
            period.ValueObject = new DateTimeRange(new System.DateTime(2020, 1, 1), new System.DateTime(2020, 12, 31));
            report.Dictionary.Variables.Add(period);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Period.From.Year}/{Period.From.Month} to {Period.To.Year}/{Period.To.Day}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("2020/1 to 2020/31", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var input = viewer.Parameters.Controls.Single();
                var from = (Stimulsoft.Controls.StiDateTimePicker)input.Controls.Find("dateTimeFrom", true).Single();
                var to = (Stimulsoft.Controls.StiDateTimePicker)input.Controls.Find("dateTimeTo", true).Single();
                Assert.Equal(new System.DateTime(2020, 1, 1), from.Value.Date);
                from.Value = new System.DateTime(2015, 3, 1);
                to.Value = new System.DateTime(2016, 4, 30);

                viewer.Parameters.Submit();

                // The upper date of a date-only range takes its whole day.
                Assert.Equal("2015/3 to 2016/30", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserDateRangeWithAnOpenEndRendersWithTheDatePickedForIt()
        {
            var report = new StiReport();
            var period = new StiVariable("", "Period", "Period", "", typeof(DateTimeRange), "", false, StiVariableInitBy.Value, true);
            period.DialogInfo.DateTimeType = StiDateTimeType.Date;
            period.ValueObject = new DateTimeRange(null, new System.DateTime(2020, 12, 31));
            report.Dictionary.Variables.Add(period);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Period.FromDate.Year}/{Period.FromDate.Month}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var input = viewer.Parameters.Controls.Single();
                var from = (Stimulsoft.Controls.StiDateTimePicker)input.Controls.Find("dateTimeFrom", true).Single();
                from.Value = new System.DateTime(2015, 3, 1);
                Assert.False(from.IsNullState);

                viewer.Parameters.Submit();

                Assert.Equal("2015/3", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserDateListRendersWithItsDates()
        {
            var report = new StiReport();
            var dates = new StiVariable("", "Dates", "Dates", "", typeof(DateTimeList), "", false, StiVariableInitBy.Value, true);
            dates.DialogInfo.Keys = new[] { "2015-03-01 14:30:00" };
            dates.ValueObject = new DateTimeList { new System.DateTime(2015, 3, 1, 14, 30, 0) };
            report.Dictionary.Variables.Add(dates);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Dates.Count}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                viewer.Parameters.Submit();

                Assert.Equal("1", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserDateIsShownAndRendersWithTheEnteredDay()
        {
            var report = new StiReport();
            var day = new StiVariable("", "Day", "Day", "", typeof(System.DateTime), "", false, StiVariableInitBy.Value, true);
            day.DialogInfo.DateTimeType = StiDateTimeType.Date;
            day.ValueObject = new System.DateTime(2021, 5, 17);
            report.Dictionary.Variables.Add(day);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Day.Year}/{Day.Month}/{Day.Day} {Day.Hour}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var picker = ModalHelper.Find<Stimulsoft.Controls.StiDateTimePicker>(viewer.Parameters.Controls.Single());
                Assert.Equal(new System.DateTime(2021, 5, 17), picker.Value.Date);
                picker.Value = new System.DateTime(2015, 3, 1, 10, 0, 0);

                viewer.Parameters.Submit();

                // A date-only variable takes midnight of the day picked.
                Assert.Equal("2015/3/1 0", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserDateWithNoValueOpensThePanelAndRendersWithThePickedDay()
        {
            var report = new StiReport();
            // An empty value is DateTime's 0001-01-01, before the picker's first date.
            report.Dictionary.Variables.Add(new StiVariable("", "Day", "Day", "", typeof(System.DateTime), "", false, StiVariableInitBy.Value, true));
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Day.Year}/{Day.Month}/{Day.Day}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var picker = ModalHelper.Find<Stimulsoft.Controls.StiDateTimePicker>(viewer.Parameters.Controls.Single());
                picker.Value = new System.DateTime(2015, 3, 1);

                viewer.Parameters.Submit();

                Assert.Equal("2015/3/1", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserTimeIsShownAndRendersWithTheEnteredTime()
        {
            var report = new StiReport();
            var time = new StiVariable("", "Time", "Time", "", typeof(System.TimeSpan), "", false, StiVariableInitBy.Value, true);
            time.ValueObject = new System.TimeSpan(1, 30, 0);
            report.Dictionary.Variables.Add(time);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Time.Hours}:{Time.Minutes}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var picker = ModalHelper.Find<Stimulsoft.Controls.StiTimeSpanPicker>(viewer.Parameters.Controls.Single());
                Assert.Equal(new System.TimeSpan(1, 30, 0), picker.Value);
                picker.Value = new System.TimeSpan(2, 45, 0);

                viewer.Parameters.Submit();

                Assert.Equal("2:45", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserNumberGivenByAnExpressionRendersWithItsValue()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Rate", "Rate", "", typeof(double), "1.5", false, StiVariableInitBy.Expression, true));
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "at {Rate}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var rate = ModalHelper.Find<TextBox>(viewer.Parameters.Controls.Single());
                Assert.Equal("1.5", rate.Text);
                rate.Text = "2.5";

                viewer.Parameters.Submit();

                Assert.Equal("at 2.5", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserStringRendersWithTheEnteredText()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Name", "Name", "", typeof(string), "World", false, StiVariableInitBy.Value, true));
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "Hello {Name}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("Hello World", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var text = ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(viewer.Parameters.Controls.Single());
                Assert.Equal("World", text.Text);
                text.Text = "Viewer";

                viewer.Parameters.Submit();

                Assert.Equal("Hello Viewer", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserStringItemChosenFromTheListRendersWithItsKey()
        {
            var report = new StiReport();
            var name = new StiVariable("", "Name", "Name", "", typeof(string), "A", false, StiVariableInitBy.Value, true);
            name.DialogInfo.AllowUserValues = false;
            name.DialogInfo.Keys = new[] { "A", "B" };
            name.DialogInfo.Values = new[] { "Alpha", "Beta" };
            report.Dictionary.Variables.Add(name);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "Key {Name}") { Name = "Text1" });
            report.Render(false);

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var input = viewer.Parameters.Controls.Single();
                var text = ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(input);
                Assert.Equal("Alpha", text.Text);

                var button = ViewerTests.Field<Control>(input, "dropDownButton");
                button.GetType().GetMethod("ShowList").Invoke(button, null);
                var list = (ListBox)button.GetType().GetProperty("ListBox").GetValue(button);
                Assert.Equal(2, list.Items.Count);
                list.SelectedIndex = 1;
                button.GetType().GetMethod("ChooseItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, null);

                Assert.Equal("Beta", text.Text);
                viewer.Parameters.Submit();

                Assert.Equal("Key B", RenderedText(viewer.Report));
            }
        }

        [Fact]
        public void RequestFromUserImageRendersWithTheImageGiven()
        {
            var report = new StiReport();
            var logo = new StiVariable("", "Logo", "Logo", "", typeof(System.Drawing.Image), "", false, StiVariableInitBy.Value, true);
            logo.ValueObject = new System.Drawing.Bitmap(4, 2);
            report.Dictionary.Variables.Add(logo);
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 10, 2), "{Logo.Width}x{Logo.Height}") { Name = "Text1" });
            report.Render(false);
            Assert.Equal("4x2", RenderedText(report));

            using (var form = ViewerTests.ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var picture = ModalHelper.Find<PictureBox>(viewer.Parameters.Controls.Single());
                picture.Image = new System.Drawing.Bitmap(16, 8);

                viewer.Parameters.Submit();

                Assert.Equal("16x8", RenderedText(viewer.Report));
            }
        }

        private static string RenderedText(StiReport report)
        {
            return report.RenderedPages[0].GetComponents().OfType<StiText>().Single(t => t.Name == "Text1").TextValue;
        }
    }
}
