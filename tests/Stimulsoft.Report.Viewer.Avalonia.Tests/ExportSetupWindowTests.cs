using System.IO;
using System.Text;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export;
using Xunit;

namespace Stimulsoft.Report.Viewer.Avalonia.Tests
{
    /// <summary>
    /// The export setup windows that the viewer's export commands open before they export.
    /// </summary>
    public class ExportSetupWindowTests
    {
        [AvaloniaFact]
        public void TheTextExportWindowHandsTheChosenBordersAndEncodingToTheExport()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 1));
            title.Components.Add(new StiText(new RectangleD(0, 0, 4, 1)) { Name = "Text1", Text = "Hello", Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Black, 1, StiPenStyle.Solid) });
            report.Pages[0].Components.Add(title);
            report.Render(false);

            var window = new StiTxtExportSetupWindow();
            window.Show();
            var control = window.txtExportSetupControl;
            control.DrawBorder = true;
            control.BorderType = StiTxtBorderType.Simple;
            control.Encoding = Encoding.Unicode;
            window.buttonOk.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.False(window.IsVisible);

            var settings = window.GetExportSettings();
            Assert.Equal(StiTxtBorderType.Simple, settings.BorderType);
            Assert.Equal(1200, settings.Encoding.CodePage);

            using var stream = new MemoryStream();
            new StiTxtExportService().ExportTxt(report, stream, settings);
            var text = Encoding.Unicode.GetString(stream.ToArray());
            Assert.Contains("Hello", text);
            // Simple borders are drawn with ASCII characters, not the Unicode box lines.
            Assert.Contains("+", text);
            Assert.DoesNotContain("─", text);
        }

        [AvaloniaFact]
        public void TheImageExportWindowOffersTheRasterTypesWithTheirColorFormat()
        {
            var window = new StiImageExportSetupWindow();
            window.Show();
            var control = window.imageGroupExportSetupControl;
            control.comboBoxType.SelectedItem = "PNG";
            Assert.True(control.comboBoxImageType.IsEnabled);
            control.ImageFormat = StiImageFormat.Grayscale;

            var settings = window.GetExportSettings();
            Assert.Equal(StiImageType.Png, settings.ImageType);
            Assert.Equal(StiImageFormat.Grayscale, settings.ImageFormat);
            window.Close();
        }
    }
}
