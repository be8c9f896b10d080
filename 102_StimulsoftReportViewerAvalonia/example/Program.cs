using System.IO;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

// The engine writes its exports in the Windows code pages, which .NET serves through this provider.
System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
AppBuilder.Configure<ExampleApp>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);

/// <summary>
/// The example's application: its window holds the viewer, which shows the template (.mrt, .mrz, rendered by the
/// viewer) or the document (.mdc, .mdz) named by the first argument; without one the viewer starts empty (Open).
/// </summary>
public class ExampleApp : Application
{
    public override void Initialize()
    {
        Styles.Add(new FluentTheme());
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var viewer = new StiViewerControl();
            if (desktop.Args is { Length: > 0 })
            {
                var report = new StiReport();
                var extension = Path.GetExtension(desktop.Args[0]).ToLowerInvariant();
                if (extension == ".mdc" || extension == ".mdz" || extension == ".mdx")
                    report.LoadDocument(desktop.Args[0]);
                else
                    report.Load(desktop.Args[0]);
                viewer.Report = report;
            }
            desktop.MainWindow = new Window { Title = "Viewer", Width = 1100, Height = 800, Content = viewer };
        }
        base.OnFrameworkInitializationCompleted();
    }
}
