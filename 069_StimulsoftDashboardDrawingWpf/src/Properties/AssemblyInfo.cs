using System.Runtime.CompilerServices;

// The WPF dashboard viewer's element controls paint their frames through the internal element control painter.
[assembly: InternalsVisibleTo("Stimulsoft.Dashboard.Viewer.Wpf")]
