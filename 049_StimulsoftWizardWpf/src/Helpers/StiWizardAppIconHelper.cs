/*
 * Builds a new BitmapImage on each call from an icon embedded in the Stimulsoft.Wizard.Wpf
 * assembly, addressed by a pack URI.
 */
using System;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    public static class StiWizardAppIconHelper
    {
        public static BitmapImage Get()    
        {
            return new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/app.stimulsoft.reports.ico", UriKind.RelativeOrAbsolute));
        }
    }
}
