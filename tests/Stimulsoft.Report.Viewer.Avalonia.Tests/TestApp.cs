using Avalonia;
using Avalonia.Headless;
using Stimulsoft.Report.Viewer.Avalonia.Tests;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

namespace Stimulsoft.Report.Viewer.Avalonia.Tests
{
    /// <summary>
    /// The application of the tests: Avalonia on its headless platform.
    /// </summary>
    public class TestApp : Application
    {
        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
