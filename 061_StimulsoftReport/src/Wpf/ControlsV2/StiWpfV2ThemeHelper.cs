using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Loads each V2 control's theme dictionary ("Themes/V2/{mode}/{control}.xaml" in this assembly)
    /// at most once into one shared dictionary, merged into the application's resources. A control
    /// whose dictionary the assembly does not hold (none ships) takes the default WPF look.
    /// </summary>
    internal static class StiWpfV2ThemeHelper
    {
        #region Fields
        private static readonly HashSet<string> loaded = new HashSet<string>();
        private static ResourceDictionary sharedDictionary;
        #endregion

        #region Methods
        private static ResourceDictionary GetSharedDictionary()
        {
            if (sharedDictionary != null)
                return sharedDictionary;

            sharedDictionary = new ResourceDictionary();
            Application.Current?.Resources.MergedDictionaries.Add(sharedDictionary);
            return sharedDictionary;
        }

        public static void LoadControlTheme(IStiWpfV2Control control, StiWpfV2ThemeMode mode = StiWpfV2ThemeMode.Default)
        {
            var path = $"Themes/V2/{mode}/{control.GetV2ID()}.xaml";
            if (!loaded.Add(path))
                return;

            var uri = new Uri($"/Stimulsoft.Report.Wpf;component/{path}", UriKind.Relative);
            try
            {
                if (Application.GetResourceStream(uri) == null)
                    return;
            }
            catch (System.IO.IOException)
            {
                return;
            }

            GetSharedDictionary().MergedDictionaries.Add(new ResourceDictionary { Source = uri });
        }

        /// <summary>
        /// Without an application the shared dictionary goes into the control's own resources, so
        /// the themes loaded so far reach it.
        /// </summary>
        public static void InitTheme(Control control)
        {
            if (control != null && Application.Current == null)
                control.Resources.MergedDictionaries.Add(GetSharedDictionary());
        }
        #endregion
    }
}
