using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Designer.Tests
{
    /// <summary>
    /// The WPF starts (compiled only here) load these resources by pack URI on their way to their first window (and one it opens): each
    /// must stand in the .g.resources of the assembly that the URI names, as WPF looks it up (lower case, a page as .baml).
    /// </summary>
    public class WpfStartResourcesTests
    {
        [Theory]
        [InlineData("ObtaFen", "app.ico")]                                                  // 012: the launcher window's icon
        [InlineData("Stimulsoft.Report.Wpf", "themes/default.baml")]                         // 012: the designer control's hints
        [InlineData("Stimulsoft.Report.Wpf", "images/about.png")]
        [InlineData("Stimulsoft.Report.Xbap", "themes/office2010whitetheme.baml")]           // 061/014: the viewer control's theme
        [InlineData("Stimulsoft.Report.WpfDesign", "propertygrid/stipropertygridtheme.baml")] // 066: the properties panel's grid
        [InlineData("Stimulsoft.Report.WpfDesign", "styles/stistylescreatewindow.baml")]     // 066: the style designer's new style collection window
        [InlineData("Stimulsoft.Dashboard.Viewer.Wpf", "themes/listboxtheme.xaml")]          // 039: the elements' themes
        [InlineData("Stimulsoft.Dashboard.Viewer.Wpf", "themes/tabletheme.baml")]
        [InlineData("Stimulsoft.Accounts.Wpf", "themes/v2/stipasswordbox.baml")]             // 084: the sign-in window
        [InlineData("Stimulsoft.Accounts.Wpf", "themes/skins/bluewhite.xaml")]
        [InlineData("Stimulsoft.Accounts.Wpf", "images/authorization/login/blue/login.png")]
        [InlineData("Stimulsoft.Wizard.Wpf", "app.stimulsoft.reports.ico")]                  // 049: the wizard windows' icon
        public void StartLoadsResourceOfItsAssembly(string assemblyName, string key)
        {
            var assembly = Assembly.ReflectionOnlyLoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName + ".dll"));
            using (var stream = assembly.GetManifestResourceStream(assemblyName + ".g.resources"))
            using (var reader = new ResourceReader(stream))
            {
                var found = false;
                foreach (DictionaryEntry entry in reader)
                    found |= (string)entry.Key == key;
                Assert.True(found, $"{key} in {assemblyName}");
            }
        }
    }
}
