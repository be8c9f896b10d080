using System.Runtime.CompilerServices;
using Avalonia.Metadata;

// The XAML namespace under which the viewer's XAML files name its controls.
[assembly: XmlnsDefinition("http://schemas.stimulsoft.com/reports/2024/wpfviewer", "Stimulsoft.Report.Viewer.Avalonia.Controls")]

// The tests see the visuals of the components (internal).
[assembly: InternalsVisibleTo("Stimulsoft.Report.Viewer.Avalonia.Tests")]
